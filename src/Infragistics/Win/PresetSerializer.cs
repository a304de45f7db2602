using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
    /// <summary>
    /// Used to serialize and re-apply a collection of property settings for objects
    /// that <see cref="ISupportPresets"/>.
    /// </summary>
	public class PresetSerializer
	{
		#region Private Members

		/// <summary>
		/// Holds one entry per saved property, keyed by property name, plus the four keys
		/// PresetName, PresetDescription, TargetTypeName and PresetType. A child object that
		/// implements ISupportPresets is stored as a nested ObjectStreamer under its property name.
		/// </summary>
		private Shared.Serialization.ObjectStreamer	presetStreamer;

		#endregion Private Members

		#region Public Methods

		#region ISupportPresets

        /// <summary>
        /// Persists the current settings of an object that supports Presets.
        /// </summary>
        /// <param name="stream">The <see cref="Stream"/> to use to save the settings.</param>
        /// <param name="target">The target whose preset settings are being persisted.</param>
        public void SaveAsXml( Stream stream, ISupportPresets target )
        {
            // Name, description and type come from this instance, but the property values are read
            // fresh from target, not taken from the stored data.
            Shared.Serialization.ObjectStreamer streamer = GetPresetData( target, this.PresetType
                , this.PresetName, this.PresetDescription );

            SaveAsXmlHelper( streamer, stream );
        }

        /// <summary>
        /// Persists the current settings of an object that supports Presets.
        /// </summary>
        /// <param name="filename">The path to the location the settings should be saved to.</param>
        /// <param name="target">The target whose preset settings are being persisted.</param>
        public void SaveAsXml( string filename, ISupportPresets target )
        {
            // FileMode.Create truncates an existing file before any data is gathered, so a failure
            // below still leaves the file replaced.
            System.IO.FileStream stream = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			
            try
            {
                Shared.Serialization.ObjectStreamer streamer = GetPresetData( target, this.PresetType
                    , this.PresetName, this.PresetDescription );

                SaveAsXmlHelper( streamer, stream );
            }
            finally
            {              
                stream.Close( );	
            }
        }

        private static void SaveAsXmlHelper( Shared.Serialization.ObjectStreamer streamer, Stream stream )
        {
            // AssemblyFormat Simple records assembly names without version details. The same
            // setting is used on load.
            SoapFormatter formatter = new SoapFormatter(null, 
                new StreamingContext(StreamingContextStates.Persistence));
            formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            try
            {
                formatter.Serialize( stream, streamer );
            }
            catch ( Exception e )
            {
                // Any serialization failure is rethrown as ApplicationException, with the original
                // exception kept as the inner exception.
                throw new ApplicationException(Shared.SR.GetString("LE_V2_Exception_43"), e);
            }
        }

        /// <summary>
        /// Returns an instance of a <see cref="PresetSerializer"/> initialized with data from a persisted xml stream
        /// </summary>
        /// <param name="stream">The stream with the serialized data.</param>
        public static PresetSerializer FromXml(Stream stream)
        {
            return new PresetSerializer(LoadFromXmlHelper( stream ));
        }

        /// <summary>
        /// Returns an instance of a <see cref="PresetSerializer"/> initialized with data from a persisted xml file
        /// </summary>
        /// <param name="filename">The path to the location the settings are stored in.</param>
        public static PresetSerializer FromXml(string filename)
        {			
            FileStream stream = new FileStream(filename, 
                FileMode.Open, FileAccess.Read);
			
            PresetSerializer presetSerializer;

            try
            {
                presetSerializer = new PresetSerializer(LoadFromXmlHelper( stream ));
            }
            finally
            {
                stream.Close( );
            }
			
            return presetSerializer;
        }

        private static Shared.Serialization.ObjectStreamer LoadFromXmlHelper( Stream stream )
        {
            Shared.Serialization.ObjectStreamer streamer = null;
            IFormatter formatter = null;

            SoapFormatter soapFormatter = new SoapFormatter( );
            soapFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            formatter = soapFormatter;
            
            // streamer starts as null so LoadHelper returns null when loading fails.
            return LoadHelper( stream, ref streamer, formatter );
        }

        /// <summary>
        /// Used by FromObject. The name and description start as null.
        /// </summary>
        private PresetSerializer( ISupportPresets target, PresetType presetType )
        {
            this.presetStreamer = GetPresetData( target, presetType );
        }

        #endregion ISupportPresets

        private PresetSerializer(Shared.Serialization.ObjectStreamer streamer)
        {
            presetStreamer = streamer;
        }

        #endregion Public Methods

        #region Properties

        #region ISupportPresets
		
        /// <summary>
        /// Returns the type of the object whose preset settings are stored with this instance of the <see cref="PresetSerializer"/>
        /// </summary>
        public string TargetTypeName
        {
            get
            {
                return (string)presetStreamer.GetValue("TargetTypeName");
            }
        }

        /// <summary>
        /// Returns the <see cref="PresetType"/> of the <see cref="PresetSerializer"/>
        /// </summary>
        public PresetType PresetType
        {
            get
            {
                return (PresetType)Shared.Serialization.Utils.ConvertEnum( presetStreamer.GetValue("PresetType"), PresetType.All );
            }
        }

        /// <summary>
        /// Returns the <b>PresetName</b> property of the <see cref="PresetSerializer"/>
        /// </summary>
        public string PresetName
        {
            get
            {
                return (string)presetStreamer.GetValue("PresetName");
            }
            set
            {
                // string != compares by value, so assigning an equal string leaves the dictionary
                // untouched.
                if ( value != (string)presetStreamer.GetValue("PresetName") )
                {
                    presetStreamer.Dictionary["PresetName"] = value;
                }
            }
        }

        /// <summary>
        /// Returns the <b>PresetDescription</b> property of the <see cref="PresetSerializer"/>
        /// </summary>
        public string PresetDescription
        {
            get
            {
                return (string)presetStreamer.GetValue("PresetDescription");
            }
            set
            {
                if ( value != (string)presetStreamer.GetValue("PresetDescription") )
                {
                    presetStreamer.Dictionary["PresetDescription"] = value;
                }
            }
        }

        #endregion ISupportPresets

        #endregion Properties

        #region Internal Methods

        #region ISupportPresets

		#region SaveAsBinary

		/// <summary>
		/// Persists the current settings of an object that supports Presets.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to use to save the settings.</param>
		/// <param name="target">The target whose preset settings are being persisted.</param>
		public void SaveAsBinary(Stream stream, ISupportPresets target)
		{
			// Same rules as SaveAsXml, written with BinaryFormatter instead.
			Shared.Serialization.ObjectStreamer streamer = GetPresetData( target, this.PresetType 
				, this.PresetName, this.PresetDescription );

			SaveAsBinaryHelper( streamer, stream );
		}

		/// <summary>
		/// Persists the current settings of an object that supports Presets.
		/// </summary>
		/// <param name="filename">The path to the location the settings should be saved to.</param>
		/// <param name="target">The target whose preset settings are being persisted.</param>
		public void SaveAsBinary(string filename, ISupportPresets target)
		{
			FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write);
			
			try
			{
				Shared.Serialization.ObjectStreamer streamer = GetPresetData( target, this.PresetType
					, this.PresetName, this.PresetDescription );

				SaveAsBinaryHelper( streamer, stream );
			}
			finally
			{              
				stream.Close( );
			}
		}

		private static void SaveAsBinaryHelper( Shared.Serialization.ObjectStreamer streamer, Stream stream )
		{
			BinaryFormatter formatter = 
				new BinaryFormatter( null, 
				new StreamingContext(StreamingContextStates.Persistence) );
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			try
			{
				formatter.Serialize( stream, streamer );
			}
			catch ( Exception e )
			{
				throw new ApplicationException(Shared.SR.GetString("LE_V2_Exception_43"), e);
			}
		}

		#endregion SaveAsBinary

		#region Apply

		/// <summary>
		/// With clear, the target's preset properties of the stored PresetType are reset first, so
		/// anything the preset does not mention ends at its default instead of keeping the old
		/// value.
		/// </summary>
		private void Apply( ISupportPresets target, Shared.Serialization.ObjectStreamer presetStreamer, bool clear )
		{
			if ( clear )
			{
				ClearPresets( target, PresetType );
			}
            
			ApplyHelper( target, presetStreamer, clear );
		}

		private void ApplyHelper( ISupportPresets target, Shared.Serialization.ObjectStreamer presetStreamer, bool clear )
		{
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties( target );

			// The metadata keys are walked here too. They are skipped only when the target has no
			// property with the same name.
			foreach ( object key in presetStreamer.Dictionary.Keys )
			{
				string name = key as string;
				PropertyDescriptor property = properties[name];

				if ( property != null )
				{
					object value = presetStreamer.GetValue( property.Name );
                    
					// A nested streamer is applied to the object the property currently returns,
					// and the property itself is not set. That object must implement
					// ISupportPresets or the cast throws.
					if ( value is Shared.Serialization.ObjectStreamer )
					{
						ApplyHelper( (ISupportPresets)property.GetValue( target ), 
							(Shared.Serialization.ObjectStreamer)value,	clear );
					}
					else
					{
						if ( property.PropertyType == typeof(Font) )
						{
							FontConverter converter = new FontConverter();
							value = converter.ConvertFromInvariantString( (string)value );
						}

						// Reference values are cloned so the target does not share an instance
						// with the stored preset, which lets the same preset be applied again.
						// Strings and value types need no copy.
						if ( value is ICloneable && !(value is string) && ( !property.PropertyType.IsValueType ) )
							value = ((ICloneable)value).Clone();

                        // Read-only properties are passed over without error.
                        if (!property.IsReadOnly)
                        {
					        value = Shared.Serialization.Utils.ConvertValue( value, property.PropertyType );
					        property.SetValue( target, value );
                        }
					}
				}
			}
		}

		/// <summary>
		/// Applies the persisted preset settings to an object that implements ISupportPresets.
		/// </summary>
		/// <param name="target">The target object to apply the settings to.</param>
		/// <param name="clear">If true, <see cref="ClearPresets(ISupportPresets, PresetType)"/> method is called before applying presets.</param>
		public void Apply(ISupportPresets target, bool clear)
		{
			// The target must report the same type name that was saved, otherwise an
			// ArgumentException is thrown and nothing is changed.
			if (target.GetPresetTargetTypeName() != TargetTypeName)
				throw new ArgumentException(Shared.SR.GetString("LE_ArgumentException_186", this.TargetTypeName), "target");

			Apply(target, this.presetStreamer, clear);
		}

		/// <summary>
		/// Applies the persisted preset settings to an object that implements ISupportPresets.
		/// </summary>
		/// <param name="target">The target object to apply the settings to.</param>
		public void Apply(ISupportPresets target)
		{
			Apply( target, true );
		}

		#endregion Apply

		#region Static members

		/// <summary>
		/// Return an instance of <see cref="PresetSerializer"/> created from the settings of an Object that implements <see cref="ISupportPresets"/>.
		/// </summary>
		public static PresetSerializer FromObject(ISupportPresets source, PresetType presetType)
		{
			return new PresetSerializer(source, presetType);
		}

		/// <summary>
		/// Return an instance of <see cref="PresetSerializer"/> initialized from a persisted stream
		/// </summary>
		/// <param name="stream">The stream containing the serialized data.</param>
		public static PresetSerializer FromBinary(Stream stream)
		{
			return new PresetSerializer( LoadFromBinaryHelper( stream ) );
		}

		/// <summary>
		/// Return an instance of <see cref="PresetSerializer"/> initialized from a persisted file
		/// </summary>
		/// <param name="filename">The path to the location the settings are stored in.</param>
		public static PresetSerializer FromBinary(string filename)
		{			
			FileStream stream = new FileStream(filename, 
				FileMode.Open, FileAccess.Read);
			
			PresetSerializer presetSerializer;

			try
			{
				presetSerializer = new PresetSerializer(LoadFromBinaryHelper( stream ));
			}
			finally
			{
				stream.Close( );
			}
			
			return presetSerializer;
		}

		/// <summary>
		/// Clear the persisted preset settings for the target object and any child objects that are also <see cref="ISupportPresets"/> .
		/// </summary>
		public static void ClearPresets( ISupportPresets target )
		{
			ClearPresets( target, PresetType.All );
		}

		/// <summary>
		/// Clear the persisted preset settings for the target object and any child objects that are also <see cref="ISupportPresets"/> .
		/// </summary>
		public static void ClearPresets( ISupportPresets target, PresetType presetType )
		{
			// Only properties listed for presetType are touched. A child that implements
			// ISupportPresets is cleared recursively rather than reset as a whole.
			string[] properties = target.GetPresetProperties( presetType );

			PropertyDescriptorCollection c = TypeDescriptor.GetProperties( target );

			foreach ( string name in properties )
			{
				PropertyDescriptor property = c[name];

				if ( property != null )
				{
					ISupportPresets propertyTarget = property.GetValue( target ) as ISupportPresets;
                    
					if ( property != null && propertyTarget == null )
					{
                        property.ResetValue( target );
					}

					if ( propertyTarget != null )
					{
						ClearPresets( propertyTarget, presetType );
					}
				}
			}
		}

		private static Shared.Serialization.ObjectStreamer LoadFromBinaryHelper( Stream stream )
		{
			Shared.Serialization.ObjectStreamer streamer = null;

			BinaryFormatter binaryFormatter = new BinaryFormatter( );
			binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

			IFormatter formatter = binaryFormatter;
			return LoadHelper( stream, ref streamer, formatter );
		}

		private static Shared.Serialization.ObjectStreamer LoadHelper( Stream stream, ref Shared.Serialization.ObjectStreamer streamer, IFormatter formatter )
		{
			// XML and binary loads both resolve types through this binder.
			formatter.Binder = new Infragistics.Win.Serialization.Binder();

			try
			{
				// A failed deserialize and a result that is not an ObjectStreamer both return
				// null. FromXml and FromBinary then wrap null, and the properties of that instance
				// throw when read.
				streamer = formatter.Deserialize( stream ) as Shared.Serialization.ObjectStreamer;
			}
			catch {}

			return streamer;
		}

		private static Shared.Serialization.ObjectStreamer GetPresetData( ISupportPresets target, PresetType presetType
			, string presetName, string presetDescription )
		{
			Shared.Serialization.ObjectStreamer streamer = 
				new Shared.Serialization.ObjectStreamer();

			// The metadata keys go in first, so the Contains check below skips any preset property
			// that shares one of these names.
			streamer.Dictionary.Add( "PresetName", presetName );
			streamer.Dictionary.Add( "PresetDescription", presetDescription );
			streamer.Dictionary.Add( "TargetTypeName", target.GetPresetTargetTypeName( ) );
			streamer.Dictionary.Add( "PresetType", presetType );

			string[] properties = target.GetPresetProperties( presetType );

			PropertyDescriptorCollection c = TypeDescriptor.GetProperties( target );

			foreach ( string name in properties )
			{
				// This also skips a name that GetPresetProperties lists twice, since the second
				// Dictionary.Add would throw.
				if ( !streamer.Dictionary.Contains( name ) )
				{
					PropertyDescriptor prop = c[name];

					// Only values that ShouldSerializeValue reports as changed are stored. When
					// Apply runs with clear, every property left out is reset to its default.
					if ( prop != null && prop.ShouldSerializeValue( target ) )
					{
						object propval = prop.GetValue( target );

						if ( propval is ISupportPresets )
						{
							// Nested data keeps the parent's presetType but has a null name and
							// description.
							Shared.Serialization.ObjectStreamer propStreamer = GetPresetData( (ISupportPresets)propval, presetType );
							streamer.Dictionary.Add( prop.Name, propStreamer );
						}
						else if ( propval is LinkedAppearance )
						{
							LinkedAppearance appearance = (LinkedAppearance)propval;
							// A LinkedAppearance is stored as a clone of its root Appearance, so
							// later edits to the live appearance do not change the saved preset.
							Appearance app = (Appearance)appearance.RootAppearance.Clone( );
							streamer.Dictionary.Add( prop.Name, app );
						}
						else
						{
							if ( propval is Font )
							{
								FontConverter converter = new FontConverter();
								// A Font is stored as an invariant string. ApplyHelper converts it
								// back when the target property's type is Font.
								propval = converter.ConvertToInvariantString((Font)propval);
							}

							streamer.Dictionary.Add( prop.Name, propval );
						}
					}
				}
			}

			return streamer;
		}

		private static Shared.Serialization.ObjectStreamer GetPresetData( ISupportPresets target, PresetType presetType )
		{
			return GetPresetData( target, presetType, null, null );
		}

		#endregion
		#endregion ISupportPresets
		#endregion Internal Methods
	}
}
