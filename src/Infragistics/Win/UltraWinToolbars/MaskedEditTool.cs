using System;
using System.Runtime.Serialization;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars {
    /// <summary>
    /// Concrete masked-edit tool for toolbars, menus and ribbon groups. It supplies no default
    /// mask, so an empty MaskInput leaves the mask resolved to null.
    /// </summary>
    [Serializable]
    public class MaskedEditTool : MaskedEditToolBase {

        public MaskedEditTool( string key )
            : base( key ) {
        }

        /// <summary>
        /// Used to deserialize the tool.
        /// </summary>
        protected MaskedEditTool( SerializationInfo info, StreamingContext context )
            : base( info, context ) {
        }

        /// <summary>
        /// The mask used when no MaskInput is set.
        /// </summary>
        protected internal override string DefaultMask => null;


        #region Extra Props

        /// <summary>
        /// The type of edit tool.
        /// </summary>
        public override UIRole UIRoleForEditArea => StyleUtils.GetRole(ToolbarsManagerInControl, IsVertical ? StyleUtils.Role.ToolbarEditAreaMaskedEdit : StyleUtils.Role.ToolbarEditAreaMaskedEdit);

        /// <summary>
        /// The context of the tool.
        /// </summary>
        public override UIRole UIRoleOnToolbars => StyleUtils.GetRole(ToolbarsManagerInControl, IsVertical ? StyleUtils.Role.ToolbarItemMaskedEdit : StyleUtils.Role.ToolbarItemMaskedEdit);
        /// <summary>
        /// The context of the tool.
        /// </summary>
        public override UIRole UIRoleOnMenus => StyleUtils.GetRole(ToolbarsManagerInControl, StyleUtils.Role.MenuItemMaskedEdit);
        /// <summary>
        /// The context of the tool.
        /// </summary>
        public override UIRole UIRoleOnRibbonGroups {
            get {
                UltraToolbarsManager manager = ToolbarsManagerInControl;
                if (manager == null)
                    return null;
                // Unlike the other role getters, this one checks for a missing manager and returns
                // null before asking StyleUtils for the role.
                return StyleUtils.GetRole(manager, StyleUtils.Role.RibbonGroupItemMaskedEdit);
            }
        }

        #endregion Extra Props
    }
}
