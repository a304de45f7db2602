/*
 * Reads and writes the start and end positions of an audio CD clip in DrawingML markup.
 * CT_AudioCDTime.Read takes a track number and an optional time from the attributes of the
 * reader's current element. CT_AudioCDTime.Write puts them back as attributes on a newly started
 * element. Both methods are static and work on plain values, so the caller copies data into or out
 * of Track and Time. CT_AudioCD only stores parsed children: a reader hands it St, End and ExtLst
 * objects one at a time through SetProperty, keyed by element id.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>CT_AudioCDTime</summary>
    internal class CT_AudioCDTime
	{
        internal const uint DefaultTime = 0U;

        private byte trackField;

        /// <summary>
        /// Nullable so that an absent time attribute stays distinct from an explicit 0.
        /// </summary>
        private uint? timeField;

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_AudioCDTime()
		{
		}

        /// <summary>
        /// the Track property
        /// </summary>
        public byte Track
		{
			get { return this.trackField; }
			set { this.trackField = value; }
		}

        /// <summary>
        /// the Time property
        /// </summary>
        public uint? Time
		{
			get { return this.timeField; }
			set { this.timeField = value; }
		}

		/// <summary>
		/// Walks every attribute of the current element and skips those that match neither name. An
		/// element with no attributes yields track 0 and time null.
		/// </summary>
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out byte track, out uint? time)
		{
			track = 0;
			time = null;

			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue newAttributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo attributeName = newAttributeValue.AttributeName;
				string qualifiedName = attributeName.GetStrictQualifiedName(partManager.DocumentManager);
                // The two separate checks test each attribute against both names. If a name occurs
                // more than once, the last value read wins.
                if (qualifiedName == "track")
				{
					// Parsed with the invariant culture, so "12" gives 12. A value outside 0 to
					// 255, such as "300", makes byte.Parse throw OverflowException, and
					// non-numeric text throws FormatException.
					track = byte.Parse(newAttributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
				}
                if (qualifiedName == "time")
                {
                    time = uint.Parse(newAttributeValue.Value, System.Globalization.CultureInfo.InvariantCulture);
                }
			}
		}

		/// <summary>
		/// Starts elementName with "a" as its namespace argument and writes only attributes; no end
		/// element is written here. Note that the parameters take time before track, the reverse of
		/// Read's out parameters.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, uint? time, byte track)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			 // write element attributes:
            string attrValue = null;
            string localName = null;

            // A null time writes no attribute, which matches Read reporting null when time is
            // absent.
            if (time != null)
            {
                localName = "time";
                attrValue = time.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
            }

            // track is written unconditionally, even when it is 0, so reading the output back
            // gives the same value.
            localName = "track";
            attrValue = track.ToString(System.Globalization.CultureInfo.InvariantCulture);
            partManager.XmlWriteManager.WriteAttribute(localName, attrValue);
		}

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}

	/// <summary>
	/// CT_AudioCD
	/// </summary>
	internal class CT_AudioCD : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_AudioCD()
		{
		}
		#endregion Construction

		#region Private Vars

		private CT_AudioCDTime stField;

		private CT_AudioCDTime endField;

		private CT_OfficeArtExtensionList extLstField;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the St property
        /// </summary>
        public CT_AudioCDTime St 
		{
			get { return this.stField; }
			set { this.stField = value; }
		}

        /// <summary>
        /// the End property
        /// </summary>
        public CT_AudioCDTime End 
		{
			get { return this.endField; }
			set { this.endField = value; }
		}

        /// <summary>
        /// the Ext List property
        /// </summary>
        public CT_OfficeArtExtensionList ExtLst 
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}

		#endregion //Public Properties

		#region ISupportSetProperty Members

        /// <summary>
        /// Routes a parsed child to its slot by property id and ignores every other id. Because of
        /// the as casts, a value of the wrong type stores null, and a repeated id replaces the
        /// earlier object.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.End:
                    this.End = value as CT_AudioCDTime;
                    break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
				case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.St:
                    this.St = value as CT_AudioCDTime;
                    break;
                default:
                    break;
            }
        }

		#endregion

        /// <summary>
        /// returns a nlog-friendly string representation of this class instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Type type = this.GetType();
            return type != null ? type.Name : base.ToString();
        }
	}

} 
