/*
 * Holds table-level settings: seven optional on/off flags stored as attributes, an extension list,
 * an untyped item, and two lazily created groups of fill and effect properties. Read parses the
 * flag attributes of the current XML element into out values, and Write emits them on a newly
 * started element; neither touches the non-attribute members. The flags are nullable, so an
 * attribute missing from the file stays distinct from one set to false, and Write leaves out null
 * flags instead of writing defaults.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Inner content class for CT_TableProperties.
	/// </summary>
	internal partial class CT_TableProperties : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{

        #region Private Member Variables

		/// <summary>
		/// Declared as object, so it accepts any value; code that reads it must test its runtime
		/// type.
		/// </summary>
		private object itemField;		

		private CT_OfficeArtExtensionList extLstField;		

		/// <summary>
		/// Null means the attribute was absent; true or false means it was present with that value.
		/// </summary>
		private Nullable<bool> rtlField;		

		private Nullable<bool> firstRowField;		

		private Nullable<bool> firstColField;		

		private Nullable<bool> lastRowField;		

		private Nullable<bool> lastColField;		

		private Nullable<bool> bandRowField;		

		private Nullable<bool> bandColField;

        #endregion //Private Member Variables

        #region Properties

		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}

		public CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		public Nullable<bool> Rtl
		{
			get
			{
				return this.rtlField;
			}
			set
			{
				this.rtlField = value;
			}
		}

		public Nullable<bool> FirstRow
		{
			get
			{
				return this.firstRowField;
			}
			set
			{
				this.firstRowField = value;
			}
		}

		public Nullable<bool> FirstCol
		{
			get
			{
				return this.firstColField;
			}
			set
			{
				this.firstColField = value;
			}
		}

		public Nullable<bool> LastRow
		{
			get
			{
				return this.lastRowField;
			}
			set
			{
				this.lastRowField = value;
			}
		}

		public Nullable<bool> LastCol
		{
			get
			{
				return this.lastColField;
			}
			set
			{
				this.lastColField = value;
			}
		}

		public Nullable<bool> BandRow
		{
			get
			{
				return this.bandRowField;
			}
			set
			{
				this.bandRowField = value;
			}
		}

		public Nullable<bool> BandCol
		{
			get
			{
				return this.bandColField;
			}
			set
			{
				this.bandColField = value;
			}
		}
        #endregion //Properties		


		
        #region Property Accessors

		/// <summary>
		/// Created on the first read and reused after that, so this getter never returns null and
		/// every read returns the same instance. There is no setter; callers change the contents of
		/// the returned object.
		/// </summary>
		public EG_FillProperties Group1
		{
			get
			{
				if ((this._group1 is null))
				{
					this._group1 = new EG_FillProperties();
				}
				return this._group1;
			}
		}
		
		
		/// <summary>
		/// Uses the same lazy pattern as Group1: the first get allocates an empty effect group and
		/// stores it in _group2.
		/// </summary>
		public EG_EffectProperties Group2
		{
			get
			{
				if ((this._group2 is null))
				{
					this._group2 = new EG_EffectProperties();
				}
				return this._group2;
			}
		}
        #endregion //Property Accessors
		



		/// <summary>
		/// Parses the on/off attributes of the element the read manager is positioned on. Every out
		/// value starts as null, so absent attributes come back null; an unknown name is skipped,
		/// and a repeated name keeps the last value seen. For example, an element with only
		/// firstRow and bandRow yields values for those two and null for the other five.
		/// </summary>
		internal static void Read(
			Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			out Nullable<bool> rtl, out Nullable<bool> firstRow, out Nullable<bool> firstCol, out Nullable<bool> lastRow, out Nullable<bool> lastCol, out Nullable<bool> bandRow, out Nullable<bool> bandCol)
		{			
			// Out parameters must be assigned before the method returns; null marks an attribute
			// that is not present.
			rtl = null;

			firstRow = null;

			firstCol = null;

			lastRow = null;

			lastCol = null;

			bandRow = null;

			bandCol = null;


			foreach (Infragistics.Documents.OfficeOpenXml.Core.AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
			{
				Infragistics.Documents.OfficeOpenXml.Core.QualifiedNameInfo qualifiedNameInfo = attr.AttributeName;
				String attributeName = qualifiedNameInfo.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case "bandCol":
						#region bandCol (attr)
						// ST_OnOff.ParseBool converts the attribute text to the flag value; all
						// seven cases use the same call.
						bandCol = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //bandCol (attr)
						break;
					case "bandRow":
						#region bandRow (attr)
						bandRow = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //bandRow (attr)
						break;
					case "firstCol":
						#region firstCol (attr)
						firstCol = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //firstCol (attr)
						break;
					case "firstRow":
						#region firstRow (attr)
						firstRow = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //firstRow (attr)
						break;
					case "lastRow":
						#region lastRow (attr)
						lastRow = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //lastRow (attr)
						break;
					case "lastCol":
						#region lastCol (attr)
						lastCol = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //lastCol (attr)
						break;
					case "rtl":
						#region rtl (attr)
						rtl = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ParseBool(attr.Value);
						#endregion //rtl (attr)
						break;
						
				}
			}

		}

		/// <summary>
		/// Starts an element with the "a" prefix and writes one attribute for each flag that has a
		/// value. Every flag parameter defaults to null, so a call that names only firstRow: true
		/// writes just firstRow. Nothing closes the element here, so it must be ended after this
		/// call. The parameters are alphabetical, unlike Read's out order.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager,
			String elementName,
			Nullable<bool> bandCol = default(Nullable<bool>),
			Nullable<bool> bandRow = default(Nullable<bool>),
			Nullable<bool> firstCol = default(Nullable<bool>),
			Nullable<bool> firstRow = default(Nullable<bool>),
			Nullable<bool> lastCol = default(Nullable<bool>),
			Nullable<bool> lastRow = default(Nullable<bool>),
			Nullable<bool> rtl = default(Nullable<bool>))
		{			
			// The caller supplies the element name; only the prefix is fixed.
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");

			String attVal = null;
			String attName = null;
			
			// Skipping null flags keeps absent attributes absent in the output, which matches how
			// Read reports them.
			if((bandCol.HasValue))
			{
				attName = "bandCol";
				// ST_OnOff.ToString turns the bool into attribute text; every flag below uses the
				// same conversion.
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(bandCol.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}

			if((bandRow.HasValue))
			{
				attName = "bandRow";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(bandRow.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}

			if((firstCol.HasValue))
			{
				attName = "firstCol";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(firstCol.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}
			
			if((firstRow.HasValue))
			{
				attName = "firstRow";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(firstRow.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}
			
			if((lastCol.HasValue))
			{
				attName = "lastCol";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(lastCol.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}
			
			if((lastRow.HasValue))
			{
				attName = "lastRow";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(lastRow.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}
			
			if((rtl.HasValue))
			{
				attName = "rtl";
				attVal = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(rtl.Value);
				partManager.XmlWriteManager.WriteAttribute(attName, attVal);
			}
		}


		
		
		
		
		/// <summary>
		/// Returns the short runtime type name, which for a subclass is the subclass's name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type is null ? base.ToString() : type.Name;
		}

	#region Constants	   
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.BandCol"/> attribute.
		/// </summary>
		internal const bool DefaultBandCol = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.BandRow"/> attribute.
		/// </summary>
		internal const bool DefaultBandRow = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.LastCol"/> attribute.
		/// </summary>
		internal const bool DefaultLastCol = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.LastRow"/> attribute.
		/// </summary>
		internal const bool DefaultLastRow = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.FirstCol"/> attribute.
		/// </summary>
		internal const bool DefaultFirstCol = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.FirstRow"/> attribute.
		/// </summary>
		internal const bool DefaultFirstRow = false;
		
		/// <summary>
		/// Default value for the <see cref="CT_TableProperties.Rtl"/> attribute.
		/// </summary>
		internal const bool DefaultRtl = false;
    #endregion Constants
    #region Private Members						

		/// <summary>
		/// Backing field for Group1. It stays null until the getter first runs, so code in this
		/// class that needs an instance should go through Group1.
		/// </summary>
		private EG_FillProperties _group1;
		
		private EG_EffectProperties _group2;
    #endregion //Private Members
    #region Constructor
	  /// <summary>
	  /// Leaves every member at its default: flags, Item and ExtLst are null, and both groups stay
	  /// unallocated until first accessed.
	  /// </summary>
	  public CT_TableProperties()
	  {
			
	  }
    #endregion //Constructor



	}
}
