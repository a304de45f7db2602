/*
 * Supplies the key tip for a ribbon group's dialog box launcher. Activating it first moves the
 * ribbon's nested focus to the launcher item, then leaves the result to the button tool's own key
 * tip handling. Caption, enabled state and key tip text come from the tool. Visibility and screen
 * position come from the launcher UI element, which is reached through the group's UI element. The
 * tip is centred horizontally on the launcher and sits on the group's key tip centre line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	#region DialogBoxLauncherKeyTipProvider class

    internal class DialogBoxLauncherKeyTipProvider : IKeyTipProvider
    {
        /// <summary>
        /// The button tool drawn as the launcher; the caption, enabled state and key tip text all
        /// come from it.
        /// </summary>
        private ButtonTool dialogBoxLauncherTool;
        private RibbonGroup group;

        /// <summary>
        /// Initializes a new instance of the <b>DialogBoxLauncherKeyTipProvider</b> class.
        /// </summary>
        public DialogBoxLauncherKeyTipProvider(ButtonTool dialogBoxLauncherTool, RibbonGroup group)
        {
            this.dialogBoxLauncherTool = dialogBoxLauncherTool;
            this.group = group;
        }

        #region IKeyTipProvider Members

        bool IKeyTipProvider.Activate()
        {
            // Nested focus moves to the launcher item before the tool runs, so the ribbon's
            // keyboard state points at the launcher whatever the tool then does.
            group.Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, group), false);

            return this.dialogBoxLauncherTool.OnKeyTipActivate();
        }

        ContentAlignment IKeyTipProvider.Alignment
        {
            get { return ContentAlignment.MiddleCenter; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return null; }
        }

        string IKeyTipProvider.Caption
        {
            get { return this.dialogBoxLauncherTool.CaptionResolved; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            // Compares identity only, so two providers built for the same tool and group still
            // count as different.
            return object.ReferenceEquals(this, provider);
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            // No container is returned, so activating this tip opens no further level of key tips.
            return null;
        }

        bool IKeyTipProvider.IsEnabled
        {
            get { return this.dialogBoxLauncherTool.EnabledResolved; }
        }

        bool IKeyTipProvider.IsVisible
        {
            // The caption area creates its launcher element on demand, so this is false only when
            // the group has no RibbonGroupUIElement.
            get { return DialogLauncherUIElement != null; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.dialogBoxLauncherTool.KeyTipResolvedInternal; }
        }

        Point IKeyTipProvider.Location
        {
            get
            {
                UIElement element = DialogLauncherUIElement;

                if (null == element)
                    return Point.Empty;

                // The element's Rect is in the owning control's client coordinates and is
                // converted to screen coordinates here. Example: screen bounds from 100 to 116
                // give an X of (100 + 116) / 2 = 108.
                Rectangle bounds = element.Control.RectangleToScreen(element.Rect);

                return new Point( (bounds.Left + bounds.Right) / 2, 
                    group.GetKeyTipCenterLine(3));
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            // Taken from the resolved caption through the interface, so it follows any change to
            // the tool's caption.
            get { return Utilities.GetFirstMnemonicChar(((IKeyTipProvider)this).Caption); }
        }

        Control IKeyTipProvider.OwningControl
        {
            get 
            {
                Ribbon ribbon = group.Ribbon;

                if (null == ribbon)
                    return null;

                // While an auto-hidden ribbon is shown in its popup, the tip belongs to the
                // popup's dock area. Otherwise it belongs to the ribbon container.
                if (ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide &&
                    ribbon.IsAutoHidePopupOpen)
                {
                    return ribbon.AutoHideMenuAgent.DockArea;
                }

                return ribbon.RibbonContainer;
            }
        }

        #endregion //IKeyTipProvider Members			

        #region Private Properties

        private RibbonGroupDialogBoxLauncherUIElement DialogLauncherUIElement
        {
            get
            {
                RibbonGroupUIElement element = this.group.UIElement as RibbonGroupUIElement;

                if (null == element)
                    return null;

                // Child elements are verified first so that the caption area and its launcher
                // element exist and have current bounds before they are read.
                element.VerifyChildElements();

                return element.CaptionAreaElement.DialogBoxLauncherElement;
            }
        }

        #endregion //Private Properties
    }

    #endregion //DialogBoxLauncherKeyTipProvider class
}
