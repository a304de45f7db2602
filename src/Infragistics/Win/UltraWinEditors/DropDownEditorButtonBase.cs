using System;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The base of the editor buttons that drop something down: they open and close it and say
	/// whether it is open.
	/// </summary>
	public abstract class DropDownEditorButtonBase : EditorButton
	{
		protected DropDownEditorButtonBase( )
		{
		}

		protected DropDownEditorButtonBase( string key ) : base( key )
		{
		}

		private DefaultableBoolean rightAlignDropDown = DefaultableBoolean.Default;

		/// <summary>
		/// Whether the drop down opens aligned with the right edge of the button; Default aligns it
		/// right when the button stands on the editor's right side.
		/// </summary>
		public DefaultableBoolean RightAlignDropDown
		{
			get { return this.rightAlignDropDown; }
			set { this.rightAlignDropDown = value; }
		}

		/// <summary>
		/// Raised before the drop down opens; it can be cancelled.
		/// </summary>
		public event BeforeEditorButtonDropDownEventHandler BeforeDropDown;

		/// <summary>
		/// Raised after the drop down closed.
		/// </summary>
		public event EditorButtonEventHandler AfterCloseUp;

		/// <summary>Raises <see cref="BeforeDropDown"/>.</summary>
		protected virtual void OnBeforeDropDown( BeforeEditorButtonDropDownEventArgs e )
		{
			BeforeEditorButtonDropDownEventHandler handler = this.BeforeDropDown;
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>Raises <see cref="AfterCloseUp"/>.</summary>
		protected virtual void OnAfterCloseUp( EditorButtonEventArgs e )
		{
			EditorButtonEventHandler handler = this.AfterCloseUp;
			if ( null != handler )
				handler( this, e );
		}

		/// <summary>
		/// True while the button's drop down is shown.
		/// </summary>
		public abstract bool IsDroppedDown { get; }

		/// <summary>
		/// Shows the button's drop down.
		/// </summary>
		public abstract void DropDown( );

		/// <summary>
		/// Closes the button's drop down.
		/// </summary>
		public abstract void CloseUp( );
	}
}
