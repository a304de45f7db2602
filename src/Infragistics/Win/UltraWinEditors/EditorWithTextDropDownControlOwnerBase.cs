using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Default owner for drop-down editor controls; forwards appearance, focus and active-state
	/// questions to the owning control.
	/// </summary>
	public class EditorWithTextDropDownControlOwnerBase : TextEditorControlOwnerBase
	{
		private EditorWithTextDropDownControlBase control = null;
		private EditorWithText embeddableEditor = null;

        public EditorWithTextDropDownControlOwnerBase(EditorWithTextDropDownControlBase control):base(control)
		{
			if (control == null)
				throw new ArgumentException( Shared.SR.GetString("LE_V2_Exception_3") );

			this.control = control;

			// Cached once; a later replacement of the control's editor is not reflected here.
			this.embeddableEditor = control.ControlEditor;
		}

		#region  method overloads

		public override Type GetDataType(object ownerContext) 
		{ 
			return typeof( object );
		}

		public override bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			bool retVal = false;
			
			if ( area == EmbeddableEditorArea.NullText )
			{
				// When NullText is set, we need to use the NullTextAppearance
				// instead of the plain vanilla appearance.
				//
				this.control.ResolveAppearance( ref appearance, ref requestedProps, true );

				retVal = true;
			}
			else if ( area == EmbeddableEditorArea.Button )
			{
				this.control.ResolveButtonAppearance( ref appearance, ref requestedProps );
				retVal = true;
			}
			else if ( area == EmbeddableEditorArea.Default || area == EmbeddableEditorArea.Text )
			{
				this.control.ResolveAppearance( ref appearance, ref requestedProps );
				retVal = true;
			}

			// Areas not handled here return false so the editor falls back to its own defaults.
			return retVal;
		} 

		public override bool ShouldDrawFocus( object ownerContext )
		{
			// let the control determine if the focus rect should be drawn
			//
			return this.control.DropDownStyle == DropDownStyle.DropDownList &&
				!embeddableEditor.IsDroppedDown
				? control.Focused : false;
		}

        public override bool GetButtonStyle(object ownerContext, out UIElementButtonStyle buttonStyle)
        {
            buttonStyle = this.control.ButtonStyleResolved;

			return true;
		}

		public override DefaultableBoolean DrawAsActive( object ownerContext )
		{
			if( this.DesignMode )
				return DefaultableBoolean.True;

			if ( ! this.control.Enabled )
				return DefaultableBoolean.False;

			// When AlwaysInEditMode is true and DisplayStyle is not Standard, then
			// determine active state ourselves and make the call.
			//
			if ( this.control.AlwaysInEditMode && 
				this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard )
			{
				if ( this.control.ContainsFocus )
					return DefaultableBoolean.True;
				
				UltraComboEditorUIElement element = 
					this.control.GetControlUIElement() as UltraComboEditorUIElement;

				if ( null != element )
				{
					if ( element.IsMouseOverElement )
						return DefaultableBoolean.True;
					else
						return DefaultableBoolean.False;
				}

			}

			System.Windows.Forms.Form form = TextEditorControlBase.GetParentForm( this.control );

			// IsControlOnActiveForm handles the case when the form is null.
			//
			if ( this.control.DisplayStyleResolved != EmbeddableElementDisplayStyle.Standard &&
				! Infragistics.Win.Utilities.IsControlOnActiveForm( this.control ) )
			{
				return DefaultableBoolean.False;
			}

			return DefaultableBoolean.Default;
		}

		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			// Since the edit part of the control owns the text box we will not be
			// getting most character events. The ones we need to handle are going 
			// to be the Tab + Shift+Tab.                        
			//
			if (keyData == Keys.Tab ||
				keyData == (Keys.Tab | Keys.Shift) )
				return true;			

			return this.control.InternalIsInputKey(keyData);
		}

        #endregion
    }
}
