using System.Drawing;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Owner for UltraColorPicker; narrows the data type to Color and resolves the custom
	/// "SelectedText" area from the picker's own appearance.
	/// </summary>
	public class ColorPickerControlOwnerInfo : EditorWithTextDropDownControlOwnerBase
	{
		private System.Drawing.Color lastKnownGoodDisplayColor = SystemColors.Control;

		public ColorPickerControlOwnerInfo(EditorWithTextDropDownControlBase control)
            : base(control)
        {
		}

        
        #region LastKnownGoodDisplayColor
        private System.Drawing.Color LastKnownGoodDisplayColor
        {
            get
            {
                return this.lastKnownGoodDisplayColor;
            }
            // Writes are ignored unless the picker's editor is in edit mode, so the cached color
            // only changes during an edit session.
            set
            {
                if (this.UltraColorPicker.ControlEditor.IsInEditMode)
                {
                    this.lastKnownGoodDisplayColor = value;
                }
            }
        }
        #endregion //LastKnownGoodDisplayColor

		#region UltraColorPicker

		private UltraColorPicker UltraColorPicker
		{
			get
			{
				// Yields null if the owned control is not an UltraColorPicker, and every member
				// below then throws on dereference.
				return this.GetControl(this) as UltraColorPicker;
			}
		}
        #endregion UltraColorPicker

        #region GetDataType

        // The ColorPicker works with Color so it would be incorrect to support any
        // other arbitrary types.
        // 
        public override System.Type GetDataType(object ownerContext)
        {
            return typeof(System.Drawing.Color);
        }
        #endregion //GetDataType

        #region GetValue

        /// <summary>
        /// Reads the picker's Color rather than its text, so the editor always sees a Color value
        /// whatever text is shown.
        /// </summary>
        public override object GetValue(object ownerContext)
        {
            return this.UltraColorPicker.Color;
        }
        #endregion //GetValue

        #region MustSelectFromList

        // We need to override this to have the editor act properly when the DropDownStyle
        // is DropDownList. This changes the behavior to only allow the user to choose
        // a color from the list and not to be able to type a color in anyway.
        //
        public override bool MustSelectFromList(object ownerContext)
        {
			
            return this.UltraColorPicker.DropDownStyle == DropDownStyle.DropDownList;
        }
        #endregion //MustSelectFromList

        #region ResolveAppearance

		// Since the color picker has the notion of the picked text (SelectedText)
		// that is independently settable we need to resolve this appearance in the event
		// it is required by the editor. In all other cases we hand this off to the base
		// implementation and let the editor work normally.
		//
		public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			bool retVal = false;

			// customArea is only examined for the Custom area; with a null customArea in that
			// area, Equals throws.
			if (area == EmbeddableEditorArea.Custom &&
				customArea.Equals("SelectedText"))
			{
				retVal = this.UltraColorPicker.ResolveSelectedTextAppearance(ref appearance, ref requestedProps);
			}
			else
			{
				retVal = base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
			}

			return retVal;
		}
		#endregion //ResolveAppearance
	}
}
