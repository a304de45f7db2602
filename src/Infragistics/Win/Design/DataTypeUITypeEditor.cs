/*
 * Offers a fixed list of common data types in a design-time drop-down. GetListItems hands out a
 * copy of the list and marks the current Type, and ValidateEditItem returns the picked Type or
 * keeps the old value.
 */
using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.Design
{
	/// <summary>
	/// The design time editor of a data type property: a drop-down list of the common value types.
	/// </summary>
	public class DataTypeUITypeEditor : UITypeEditorListBase
	{
		private static readonly Type[] dataTypes = new Type[]
			{
				typeof( string ), typeof( bool ), typeof( byte ), typeof( sbyte ), typeof( char ),
				typeof( short ), typeof( ushort ), typeof( int ), typeof( uint ), typeof( long ), typeof( ulong ),
				typeof( float ), typeof( double ), typeof( decimal ), typeof( DateTime ), typeof( TimeSpan ),
				typeof( Guid ), typeof( object ), typeof( byte[] ), typeof( System.Drawing.Image )
			};

		protected override object[] GetListItems( ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry )
		{
			currentEntry = value as Type;

			// The clone keeps a caller that changes the returned array from altering the shared
			// static list.
			return (object[])dataTypes.Clone( );
		}

		protected override object ValidateEditItem( ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry )
		{
			// A null or non-Type selection leaves the property's current value as it was.
			return selectedEntry as Type ?? value;
		}
	}
}
