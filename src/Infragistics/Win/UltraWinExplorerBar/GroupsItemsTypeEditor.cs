/*
 * Design-time type editor that opens the explorer bar's designer dialog instead of editing the
 * value itself. GetExplorerBar finds the control from the context instance, which may be the
 * control or one of its groups. GetEditStyle uses it to decide whether to offer a modal button.
 * EditValue uses it to open the dialog on the groups-and-items tab.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region GroupsItemsTypeEditor

    /// <summary>
    /// Type descriptor that handles bringing up the groups and items collection editor.
    /// </summary>
    public sealed class GroupsItemsTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Modal only in design mode while no designer dialog is showing, so a second dialog is
        /// never offered; otherwise None.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            UltraExplorerBar ebar = GetExplorerBar(context);
            if (ebar != null)
            {
                if (ebar.IsDesignMode && !ebar.IsDisplayingDesignerDialog)
                    return UITypeEditorEditStyle.Modal;

            }
            return UITypeEditorEditStyle.None;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // return value if EditValue function is called before a modeling dialog has been initialized
            if (context == null || context.Instance == null || provider == null)
                return value;

            UltraExplorerBar ebar = GetExplorerBar(context);
			if (ebar != null)
			{
				// Skipping the call while a dialog is already displayed keeps a second one from
				// opening.
				if (!ebar.IsDisplayingDesignerDialog)
				{
					ebar.DisplayDesignerDialog(DesignerDialogTab.GroupsAndItems);
				}
			}

            // Every path returns the incoming value untouched.
            return value;
        }

        private UltraExplorerBar GetExplorerBar(ITypeDescriptorContext context)
        {
            if (context == null)
                return null;

            UltraExplorerBar ebar = context.Instance as UltraExplorerBar;
            if (ebar == null)
            {
                // Any instance that is neither the control nor a group yields null.
                UltraExplorerBarGroup group = context.Instance as UltraExplorerBarGroup;
                if (group != null)
                {
                    ebar = group.ExplorerBar;
                }
                else return null;
            }
            return ebar;
        }
    }

    #endregion GroupsItemsTypeEditor
}
