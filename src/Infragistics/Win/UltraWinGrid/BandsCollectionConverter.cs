using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Shows a layout's bands in the property browser, one sub-property for each band, named by its index and key.
	/// </summary>
	public class BandsCollectionConverter : TypeConverter
	{
		/// <summary>
		/// The bands are shown as sub-properties.
		/// </summary>
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		/// <summary>
		/// A sub-property for each band.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, Attribute[] attributes )
		{
			BandsCollection bands = value as BandsCollection;
			if ( null == bands || 0 == bands.Count )
				return null;

			PropertyDescriptor[] descriptors = new PropertyDescriptor[bands.Count];
			for ( int i = 0; i < bands.Count; i++ )
				descriptors[i] = new BandPropertyDescriptor( bands[i], i.ToString( ) + " - " + bands[i].Key );

			return new PropertyDescriptorCollection( descriptors );
		}

		private sealed class BandPropertyDescriptor : PropertyDescriptor
		{
			private readonly UltraGridBand band;

			internal BandPropertyDescriptor( UltraGridBand band, string name )
				: base( name, null )
			{
				this.band = band;
			}

			public override Type ComponentType
			{
				get { return typeof( BandsCollection ); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override Type PropertyType
			{
				get { return typeof( UltraGridBand ); }
			}

			public override bool CanResetValue( object component )
			{
				return false;
			}

			public override object GetValue( object component )
			{
				return this.band;
			}

			public override void ResetValue( object component )
			{
			}

			public override void SetValue( object component, object value )
			{
			}

			public override bool ShouldSerializeValue( object component )
			{
				return false;
			}
		}
	}
}
