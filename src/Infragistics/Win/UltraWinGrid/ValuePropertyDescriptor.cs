using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The single "Value" property of a band whose list holds plain values (strings, numbers, dates, ...): the value
	/// is the list item itself, and setting it for a row replaces the row's item in the list of its rows.
	/// </summary>
	internal class ValuePropertyDescriptor : ValuePropertyDescriptorBase
	{
		private UltraGridBand band;

		internal ValuePropertyDescriptor( Type type, UltraGridBand band, string name )
			: base( type, name )
		{
			this.band = band;
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Puts the value in the list the row's collection is made from (the band's list for band zero, the parent
		/// row's list of the band's relation otherwise), at the row's list index.
		/// </summary>
		public override void SetValue( object component, object value )
		{
			UltraGridRow row = (UltraGridRow)component;
			System.Collections.IList list = null != row.ParentCollection ? row.ParentCollection.ResolvedDataList : this.band.List;

			list[ row.ListIndex ] = value;
		}
	}
}
