using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An editor owner that hands the editor one value, whatever the owner context, as when a group-by row draws
	/// the image of its first row's cell.
	/// </summary>
	internal class ValueEmbeddableEditorOwner : EmbeddableEditorOwnerBase
	{
		private object value;

		internal ValueEmbeddableEditorOwner( object value )
		{
			this.value = value;
		}

		/// <summary>The value.</summary>
		public override object GetValue( object ownerContext )
		{
			return this.value;
		}

		/// <summary>The type of the value; object when there is none.</summary>
		public override Type GetDataType( object ownerContext )
		{
			return null != this.value && !( this.value is DBNull ) ? this.value.GetType( ) : typeof( object );
		}
	}
}
