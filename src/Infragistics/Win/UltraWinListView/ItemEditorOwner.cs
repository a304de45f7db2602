using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// Editor owner used when editing the main column value of an item.
	/// </summary>
	internal class ItemEditorOwner : EmbeddableEditorOwnerBase
	{
		#region Private Variables

		/// <summary>
		/// Supplies the control, main column and resolved settings that every override reads.
		/// </summary>
		private UltraListViewItemSettings itemSettings;

		#endregion Private Variables

		#region Constructor

		internal ItemEditorOwner( UltraListViewItemSettings itemSettings )
		{
			this.itemSettings = itemSettings;
		}
		#endregion Constructor


		#region Base Overrides

		#region GetValueList

		/// <summary>
		/// Gets the valuelist associated with this editor. This will return null if the editor is not bound to a valuelist.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>Returns the current valuelist.</returns>
		/// <seealso cref="IValueList"/>
		public override IValueList GetValueList( object ownerContext )
		{
			IValueList valueList = this.itemSettings.Control.MainColumn.ValueList;
			// Falls back to the base owner's value list when the main column has none.
			if (valueList == null)
				return base.GetValueList(ownerContext);

			return valueList;
		}

		#endregion GetValueList

		#region GetEditorElement

		/// <summary>
		/// Gets the element associated with this editor. This returns the element that should contain the editorelement that was exposed before entering edit mode.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>Returns the element currently containing the editor element.</returns>
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;

			UltraListViewItemUIElement itemElement = item == null ? null : item.UIElement;

			// Returns null when the context is not an item or the item has no UI element yet.
			if (itemElement == null)
				return null;

			return itemElement.ItemEmbeddableElement;
		}

		#endregion GetEditorElement

		#region GetEditor

		/// <summary>
		/// Gets the editor used for the item.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>Returns the editor associated with this ownerContext.</returns>
		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return this.itemSettings.SettingsResolved.Editor;
		}
		#endregion GetEditor

		#region DesignMode

		/// <summary>
		/// Gets a value indicating whether the control is in design mode.
		/// </summary>
		/// <value>True if the control is currently in design mode, otherwise flase.</value>
		public override bool DesignMode 
		{ 
			get { return this.itemSettings.Control.IsDesignMode; }
		}
		#endregion DesignMode

		#region GetValue
		
		/// <summary>
		/// Returns the value of the data in the specified context that is to be edited.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>Value of the data to be edited.</returns>
		public override object GetValue( object ownerContext )
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;
			// Assumes the owner context is always an item; any other context throws here.
			return item.Value;
		}

		#endregion GetValue

		#region GetDataType

		/// <summary>
		/// Returns the datatype of the value in the specified OwnerContext.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>The Type of the value in the specified OwnerContext.</returns>
		public override Type GetDataType( object ownerContext )
		{
			UltraListView list = this.itemSettings.Control;
			UltraListViewStyle style = list.View;

			return list.MainColumn.DataType;
		}

		#endregion GetDataType

		#region GetFormatInfo

		/// <summary>
		/// Gets the format string and provider information, which the editor will use when editing and displaying the value, as well as for data input/output conversion.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="format">This is an out parameter that will be set to the Format of the main column, or the default format if none is set.</param>
		/// <param name="provider">This is an out parameter that will be set to the FormatProvider of the main column, or the default provider if none is set.</param>
		public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			UltraListViewMainColumn column = this.itemSettings.Control.MainColumn;

			string columnDisplayFormat = column.Format;
			IFormatProvider columnFormatProvider = column.FormatProvider;

			string defaultFormat = string.Empty;
			IFormatProvider defaultFormatProvider = null;

			// The base values are taken first so they act as fallbacks for an empty column format
			// or a null provider.
			base.GetFormatInfo(ownerContext, out defaultFormat, out defaultFormatProvider);

			// A null or empty column format both fall back to the base format.
			format = columnDisplayFormat != null && columnDisplayFormat.Length > 0 ? columnDisplayFormat : defaultFormat;
			provider = columnFormatProvider != null ? columnFormatProvider : defaultFormatProvider;
		}
		#endregion GetFormatInfo

		#region GetImageList

		/// <summary>
		/// Gets the image list that the editor should use to select images from.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)" /> method.</param>
		/// <returns>The image list of the control's view settings.</returns>
		public override System.Windows.Forms.ImageList GetImageList(object ownerContext)
		{
			UltraListView listView = this.itemSettings.Control;

			return listView.ViewSettings.ImageList;
		}
		#endregion GetImageList

		#region GetImageTransparentColor

		/// <summary>
		/// Gets the color that should be set to transparent for the image based on the specified ownerContext.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>The color in the image list that should use transparency when the image is drawn</returns>
		public override Color GetImageTransparentColor(object ownerContext)
		{
			UltraListView listView = this.itemSettings.Control;

			return listView.ImageTransparentColorResolved;
		}
		#endregion GetImageTransparentColor

		#region GetNullText

		/// <summary>
		/// Gets the string that should displayed for null values.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="nullText">This is an out parameter for the string value to display in the editor for null values.</param>
		/// <returns>True to use the nulltext in the editor.</returns>
		public override bool GetNullText( object ownerContext, out string nullText )
		{
			nullText = this.itemSettings.Control.MainColumn.SettingsResolved.NullText;
			// Always returns true, so the main column's null text is always used, even if it is
			// null.
			return true;
		}
		#endregion GetNullText

		#region IsEnabled

		/// <summary>
		/// Returns whether the editor should be enabled
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>True to enable the editor.</returns>
		public override bool IsEnabled(object ownerContext)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;

			return this.itemSettings.SettingsResolved.IsEnabled(item);
		}
		#endregion IsEnabled

		#region IsReadOnly

		/// <summary>
		/// Returns whether the editor is read only.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)" /> method.</param>
		/// <returns>True to make the editor read only.</returns>
		public override bool IsReadOnly(object ownerContext)
		{
			return false;
		}
		#endregion IsReadOnly

		#region IsMultiLine

		/// <summary>
		/// Returns whether the editor is multiline
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>True if the editor should be multiline.</returns>
		public override bool IsMultiLine(object ownerContext)
		{
			// Multiline, and with WrapText also wrapping, only when more than one line is allowed.
			return this.itemSettings.SettingsResolved.MaxLines > 1;
		}
		#endregion IsMultiLine

		#region WrapText

		/// <summary>
		/// Returns whether text should wrap to multiple lines in a Multiline editor
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>True to wrap the text to multiple lines in a Multiline editor.</returns>
		public override bool WrapText(object ownerContext)
		{
			return IsMultiLine (ownerContext);
		}
		#endregion WrapText

        #region ResolveAppearance

        /// <summary>
		/// Called when the editor needs an appearance for the content of the portion of the editor identified by the context. 
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="appearance">AppearanceData object which is used to resolve the Appearance</param>
		/// <param name="requestedProps">A flag set that is used to identify which properties to resolve.</param>
		/// <param name="area">An enumeration that is used to identify which context we are resolving an appearance for.</param>
		/// <param name="hotTracking">True if item is hot tracked.</param>
		/// <param name="customArea">Customer-defined area...</param>
		/// <returns>True if the appearance was resolved for the specified area.</returns>
		public override bool ResolveAppearance(
			object ownerContext,
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
			EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			UltraListViewItem item = ownerContext as UltraListViewItem;

			UltraListView list = this.itemSettings.Control;

			UltraListViewItemAppearanceManager itemAppHelper = list.ItemSettingsResolved.AppearanceManager;

			// Uses the default state when the owner context is not an item.
			ItemStates itemState = item == null ? default(ItemStates) : item.GetItemState( true );

			if ( area == EmbeddableEditorArea.Element || area == EmbeddableEditorArea.Text )
			{
				// handle background specifically, since we want the text to reverse out and not has any background behind it (not even the selection color)
				UltraListViewItemAppearanceManager.MakeBackColorTransparent( ref appearance, ref requestedProps );

				// While the item is being measured, resolve the font to its largest settings
				if ( item != null && item.IsMeasuring && 
					( requestedProps & AppearancePropFlags.FontData ) == AppearancePropFlags.FontData )
				{
					// While measuring, bold, italic and underline are forced on and their bits
					// cleared so the measured size fits the widest font.
					appearance.FontData.Bold = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontBold;
					appearance.FontData.Italic = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontItalic;
					appearance.FontData.Underline = DefaultableBoolean.True;
					requestedProps &= ~AppearancePropFlags.FontUnderline;
				}

				// Bits that do not apply to an embedded editor are removed before the item
				// appearance is resolved.
				UltraListViewItemAppearanceManager.RemoveNonApplicablePropertyBits( ItemAppearanceResolutionContext.EmbeddableEditor, ref requestedProps );

				itemAppHelper.ResolveItemAppearanceHelper( item, ref appearance, ref requestedProps, itemState, ItemAppearanceResolutionContext.EmbeddableEditor );

				return true;
			}

			// Areas other than the element and text are left for the editor to resolve.
			return false;
		}
		#endregion ResolveAppearance

		#region GetControl
		/// <summary>
		/// Returns the control that is displaying the editor.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>The control that is displaying the editor.</returns>
		public override System.Windows.Forms.Control GetControl(object ownerContext)
		{
			return this.itemSettings.Control;
		}

		#endregion GetControl

        #region EnterEditModeOnClick

        /// <summary>
        /// Returns whether the editor enters edit mode when clicked.
        /// </summary>
        public override bool EnterEditModeOnClick(object ownerContext)
        {
            // Clicking does not enter edit mode directly; OnEditorMouseDown decides instead.
            return false;
        }
        #endregion EnterEditModeOnClick

        #region OnEditorMouseDown

        /// <summary>
        /// Invoked when the mouse is pressed over the editor element.
        /// </summary>
        /// <param name="embeddableElem">The embeddable element that was clicked.</param>
        /// <param name="e">Event arguments of the mouse down.</param>
        public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
        {
            // Non-left buttons are passed on to the parent element and not consumed.
            if (e.MouseArgs.Button != MouseButtons.Left)
            {
                e.NotifyParentElement = true;
                e.EatMessage = false;
                return;
            }

            UltraListViewItem item = embeddableElem.OwnerContext as UltraListViewItem;

            // Clicking a link activates the item.
            if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Link)
            {
                // A link click only activates the item and consumes the message if activation
                // succeeds; no editing starts.
                e.EatMessage = item != null && item.Activate();
                return;
            }

            // Editing is not started for an item that cannot be edited or when any modifier key is
            // held, so modifier clicks stay with selection.
            if (item == null ||
                !this.itemSettings.SettingsResolved.CanEditItem(item, true) ||
                System.Windows.Forms.Control.ModifierKeys != Keys.None)
                return;

            // Clicking a button activates the item and begins editing right away.
            if (e.ElementType == EmbeddableClickEventArgs.EmbeddableElementType.Button)
            {
                // An item already active skips Activate; editing only starts if the item ends up
                // active.
                bool activated = item.IsActive || item.Activate();

                if (!activated)
                    return;

                this.itemSettings.Control.EmbeddableEditorManager.BeginEdit();
                e.EatMessage = false;
                return;
            }

            // A plain left click defers edit mode to the next mouse up, left to the editor
            // manager.
            this.itemSettings.Control.EmbeddableEditorManager.CanEnterEditModeOnNextMouseUp = true;
        }
        #endregion OnEditorMouseDown

        #region GetBorderStyle

		/// <summary>
		/// Gets the Border style of the editor.  
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="borderStyle">This is an out parameter that is set to the appropriate BorderStyle.</param>
		/// <returns>Should return true if BorderStyle was specified.</returns>
		public override bool GetBorderStyle(object ownerContext, out UIElementBorderStyle borderStyle)
		{
			borderStyle = UIElementBorderStyle.None;
			// Always reports None, so the editor draws no border of its own.
			return true;
		}
		#endregion GetBorderStyle

		#region GetMaskInfo

		/// <summary>
		/// Returns information about the mask being used by the current editor.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="mask">This is an out parameter that will be set to the mask if one exists.</param>
		/// <param name="dataMode">This will be set to the MaskMode that is used for data input/output conversion.</param>
		/// <param name="displayMode">This will be set to the MaskMode that is used to put the editor into edit mode and to display the value.</param>
		/// <param name="clipMode">This will be set to the MaskMode that is used to clip the data prior to data validation.</param>
		/// <returns>True if the masking information is valid for ownerContext.</returns>
		public override bool GetMaskInfo(object ownerContext, out string mask, out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode, out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode)
		{
			string maskTemp = null;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode dataModeTemp = MaskMode.Raw;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode displayModeTemp = MaskMode.Raw;
			Infragistics.Win.UltraWinMaskedEdit.MaskMode clipModeTemp = MaskMode.Raw;

			bool b = base.GetMaskInfo( ownerContext, out maskTemp, out dataModeTemp, out displayModeTemp, out clipModeTemp );

			if ( b )
			{
				mask = maskTemp;
				
				displayMode = displayModeTemp;
				dataMode = dataModeTemp;
				clipMode = clipModeTemp;

				return true;
			}
			else
			{
				// When the base has no mask, a null mask with literals shown in display is used;
				// true is returned in both branches.
				mask = null;
				displayMode = MaskMode.IncludeLiterals;
				dataMode = MaskMode.Raw;
				clipMode = MaskMode.Raw;

                return true;
			}
		}
		#endregion GetMaskInfo

		#region GetMaxLines

		/// <summary>
		/// Gets the maximum number of lines to display when a multiline editor is requesting the count.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <param name="maxLines">This is an out parameter that is set to the resolved maximum number of lines of the item.</param>
		/// <returns>True if more than one line is allowed.</returns>
		public override bool GetMaxLines(object ownerContext, out int maxLines)
		{
			maxLines = this.itemSettings.SettingsResolved.MaxLines;

			// One line or fewer reports no multiline count, while maxLines still holds the value.
			if (maxLines < 2)
				return false;

			return true;
		}
		#endregion GetMaxLines

		#region UseDefaultEditorCursor

		/// <summary>
		/// Returns whether the editor should use the default cursor or should remain unchanged.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>True to use the default cursor.</returns>
		public override bool UseDefaultEditorCursor( object ownerContext )
		{
			return false;
		}
		#endregion UseDefaultEditorCursor

        #region ShouldDrawFocus

		/// <summary>
		/// Returns whether the editor should draw the standard focus representation of the element if it is focused.
		/// </summary>
		/// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
		/// <returns>True to use the standard focus representation if the element has focus.</returns>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			return false;
		}
		#endregion ShouldDrawFocus

		#region OnBeforeEnterEditMode

		/// <summary>
		/// Invoked prior to entering edit mode.
		/// </summary>
		/// <param name="editor">Editor instance.</param>
		/// <param name="element">Element.</param>
		/// <returns>True if the item can be edited and the editor events were hooked; otherwise false.</returns>
		protected internal override bool OnEditorBeforeEnterEditMode ( EmbeddableEditorBase editor, EmbeddableUIElementBase element )
		{
			// Editing needs an item element above the editor element; here AllowEdit is not
			// observed, only type and enabled state.
			UltraListViewItemUIElement elem = element.GetAncestor(typeof(UltraListViewItemUIElement)) as UltraListViewItemUIElement;
			
			if (elem != null && this.itemSettings.SettingsResolved.CanEditItem(elem.Item, false))
			{
				UltraListView listView = itemSettings.Control;
				// Editor events are hooked only when edit mode will be entered, so a false return
				// leaves them unhooked.
				listView.EmbeddableEditorManager.HookEditorEvents(editor, true);

				return true;
			}

			return false;
		}
		#endregion OnBeforeEnterEditMode

		#region IsKeyMapped

		/// <summary>
		/// Returns true if the passed-in key is mapped to an action.
		/// </summary>
		/// <param name="keyData">Specified key.</param>
		/// <param name="element">Element.</param>
		/// <returns>True if the specified key is mapped.</returns>
		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			UltraListView listView = this.itemSettings.Control;

			// Key mappings are checked against the control's current state flags.
			return listView.KeyActionMappings.IsKeyMapped(keyData, (long)listView.CurrentState);
		}
		#endregion IsKeyMapped

        #region GetPadding

        /// <summary>
        /// Gets the additional padding used when rendering the element.
        /// </summary>
        /// <param name="ownerContext">OwnerContext that was passed into the <see cref="EmbeddableEditorBase.EnterEditMode(EmbeddableUIElementBase, object, Infragistics.Win.EmbeddableEditorBase.WantDoneCallback)"/> method.</param>
        /// <param name="padding">This is set to the resolved value of the padding</param>
        /// <returns>True if any padding is applied. False if a default padding should be used.</returns>
        public override bool GetPadding(object ownerContext, out Size padding)
        {
            padding = Size.Empty;

            // Only iconic views supply padding; other views let the editor use its default.
            if (this.itemSettings.Control.IsViewIconic)
            {
                padding = ItemMetrics.textAreaPaddingIconic;
                return true;
            }
            return false;
        }
        #endregion GetPadding

        /// <summary>
		/// Returns the ScrollBarLook associated with this editor
		/// </summary>
		public override Infragistics.Win.UltraWinScrollBar.ScrollBarLook GetScrollBarLook(object ownerContext)
		{
			UltraListView listView = this.itemSettings.Control;
			return listView == null ? null : listView.ScrollBarLook;
		}

            #region GetDisplayStyle

        /// <summary>
        /// Returns the style of the element to be used in display.
        /// </summary>
        /// <param name="ownerContext">OwnerContext that was passed into the element.</param>
        /// <returns>A <see cref="EmbeddableElementDisplayStyle"/> enumeration value.</returns>
        public override EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
        {
            return EmbeddableElementDisplayStyle.Standard;
        }

            #endregion //GetDisplayStyle
	
		#endregion Base Overrides
	}
}
