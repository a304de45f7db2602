using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    // Summary:
    //     The main component of a Infragistics.Win.UltraWinToolbars.UltraToolbarsManager
    //     user interface. Controls the layout and behavior of a collection of toolbars
    //     and tools.
    public partial class UltraToolbarsManager : UltraComponentControlManagerBase, Infragistics.Shared.IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, IImageListProvider, IPopupItemProvider, IToolbarsManager, Infragistics.Shared.Serialization.ICodeDomSerializableEX, Infragistics.Shared.Serialization.ICodeDomSerializable, IValidatorClient, IPersistComponentSettings, IHandleUserPreferenceChanged, Infragistics.Win.Notifications.INotificationBadgeSettingsOwner
    {
        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterMiniToolbarShown")]
        public event AfterMiniToolbarShownEventHandler AfterMiniToolbarShown
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERMINITOOLBARSHOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERMINITOOLBARSHOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterNavigation")]
        public event AfterNavigationEventHandler AfterNavigation
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERNAVIGATION, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERNAVIGATION, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonGroupCloseUp")]
        public event RibbonGroupEventHandler AfterRibbonGroupCloseUp
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONGROUPCLOSEUP, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONGROUPCLOSEUP, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonGroupDropDown")]
        public event RibbonGroupEventHandler AfterRibbonGroupDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONGROUPDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONGROUPDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonTabCloseUp")]
        public event RibbonTabEventHandler AfterRibbonTabCloseUp
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONTABCLOSEUP, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONTABCLOSEUP, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonTabDropDown")]
        public event RibbonTabEventHandler AfterRibbonTabDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONTABDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONTABDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterRibbonTabSelected")]
        public event RibbonTabEventHandler AfterRibbonTabSelected
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONTABSELECTED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONTABSELECTED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterTaskPaneToolSelected")]
        public event TaskPaneToolbarEventHandler AfterTaskPaneToolSelected
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTASKPANETOOLSELECTED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTASKPANETOOLSELECTED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolActivate")]
        public event ToolEventHandler AfterToolActivate
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLACTIVATE, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLACTIVATE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolCloseup")]
        public event ToolDropdownEventHandler AfterToolCloseup
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLCLOSEUP, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLCLOSEUP, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDeactivate")]
        public event ToolEventHandler AfterToolDeactivate
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLDEACTIVATE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLDEACTIVATE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDragEnd")]
        public event AfterToolDragEventHandler AfterToolDragEnd
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLDRAGEND, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLDRAGEND, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDropdown")]
        public event ToolDropdownEventHandler AfterToolDropdown
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolEnterEditMode")]
        public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLENTEREDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLENTEREDITMODE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolExitEditMode")]
        public event AfterToolExitEditModeEventHandler AfterToolExitEditMode
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLEXITEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLEXITEDITMODE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolbarReset")]
        public event ToolbarEventHandler AfterToolbarReset
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERTOOLBARRESET, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERTOOLBARRESET, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeComponentReset")]
        public event CancelEventHandler BeforeComponentReset
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORECOMPONENTRESET, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORECOMPONENTRESET, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeDisplayCustomizeDialog")]
        public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeDisplayMoreItemsDialog")]
        public event CancelableToolEventHandler BeforeDisplayMoreItemsDialog
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREDISPLAYMOREITEMSDIALOG, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREDISPLAYMOREITEMSDIALOG, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_BeforeApplicationMenuDropDown")]
        public event CancelEventHandler BeforeApplicationMenuDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREFILEMENUDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREFILEMENUDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeMiniToolbarShown")]
        public event BeforeMiniToolbarShownEventHandler BeforeMiniToolbarShown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREMINITOOLBARSHOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREMINITOOLBARSHOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeNavigation")]
        public event BeforeNavigationEventHandler BeforeNavigation
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORENAVIGATION, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORENAVIGATION, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_BeforeRibbonGroupDropDown")]
        public event BeforeRibbonGroupDropDownEventHandler BeforeRibbonGroupDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORERIBBONGROUPDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORERIBBONGROUPDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_BeforeRibbonTabDropDown")]
        public event BeforeRibbonTabDropDownEventHandler BeforeRibbonTabDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORERIBBONTABDROPDOWN, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORERIBBONTABDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeRibbonTabSelected")]
        public event BeforeRibbonTabSelectedEventHandler BeforeRibbonTabSelected
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORERIBBONTABSELECTED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORERIBBONTABSELECTED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeShortcutKeyProcessed")]
        public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORESHORTCUTKEYPROCESSED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORESHORTCUTKEYPROCESSED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeTaskPaneToolSelected")]
        public event BeforeTaskPaneToolSelectedEventHandler BeforeTaskPaneToolSelected
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETASKPANETOOLSELECTED, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETASKPANETOOLSELECTED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolActivate")]
        public event CancelableToolEventHandler BeforeToolActivate
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLACTIVATE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLACTIVATE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolbarListDropdown")]
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLBARLISTDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLBARLISTDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolbarReset")]
        public event CancelableToolbarEventHandler BeforeToolbarReset
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLBARRESET, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLBARRESET, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDragBegin")]
        public event CancelableToolEventHandler BeforeToolDragBegin
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLDRAGBEGIN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLDRAGBEGIN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDropdown")]
        public event BeforeToolDropdownEventHandler BeforeToolDropdown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolEnterEditMode")]
        public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLENTEREDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLENTEREDITMODE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolExitEditMode")]
        public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORETOOLEXITEDITMODE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORETOOLEXITEDITMODE, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolActiveItemChange")]
        public event GalleryToolItemEventHandler GalleryToolActiveItemChange
        {
            add
            {
                this.Events.AddHandler(EVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolFilterChange")]
        public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange
        {
            add
            {
                this.Events.AddHandler(EVENT_GALLERYTOOLFILTERCHANGE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_GALLERYTOOLFILTERCHANGE, value);
            }
        }

        [LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolItemClick")]
        public event GalleryToolItemEventHandler GalleryToolItemClick
        {
            add
            {
                this.Events.AddHandler(EVENT_GALLERYTOOLITEMCLICK, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_GALLERYTOOLITEMCLICK, value);
            }
        }


        [LocalizedDescription("LD_UltraToolbarsManager_E_QuickAccessToolbarModified")]
        public event QuickAccessToolbarModifiedEventHandler QuickAccessToolbarModified
        {
            add
            {
                this.Events.AddHandler(EVENT_QUICKACCESSTOOLBARMODIFIED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_QUICKACCESSTOOLBARMODIFIED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_TaskPaneToolResize")]
        public event TaskPaneToolResizeEventHandler TaskPaneToolResize
        {
            add
            {
                this.Events.AddHandler(EVENT_TASKPANETOOLRESIZE, value);
            }

            remove
            {
                this.Events.RemoveHandler(EVENT_TASKPANETOOLRESIZE, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_TearawayToolbarCreated")]
        public event TearawayToolbarCreatedEventHandler TearawayToolbarCreated
        {
            add
            {
                this.Events.AddHandler(EVENT_TEARAWAYTOOLBARCREATED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TEARAWAYTOOLBARCREATED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolbarModified")]
        public event ToolbarModifiedEventHandler ToolbarModified
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLBARMODIFIED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLBARMODIFIED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolClick")]
        public event ToolClickEventHandler ToolClick
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLCLICK, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLCLICK, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolDoubleClick")]
        public event ToolEventHandler ToolDoubleClick
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLDOUBLECLICK, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLDOUBLECLICK, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolEditError")]
        public event ToolEditErrorEventHandler ToolEditError
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLEDITERROR, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLEDITERROR, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyDown")]
        public event ToolKeyEventHandler ToolKeyDown
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLKEYDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLKEYDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyPress")]
        public event ToolKeyPressEventHandler ToolKeyPress
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLKEYPRESS, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLKEYPRESS, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyUp")]
        public event ToolKeyEventHandler ToolKeyUp
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLKEYUP, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLKEYUP, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_ToolValueChanged")]
        public event ToolEventHandler ToolValueChanged
        {
            add
            {
                this.Events.AddHandler(EVENT_TOOLVALUECHANGED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_TOOLVALUECHANGED, value);
            }
        }


        [LocalizedDescription("LD_EventArgs_E_AfterApplicationMenu2010Displayed")]
        public event EventHandler AfterApplicationMenu2010Displayed
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERAPPLICATIONMENU2010DISPLAYED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERAPPLICATIONMENU2010DISPLAYED, value);
            }
        }

        [LocalizedDescription("LD_EventArgs_E_BeforeApplicationMenu2010Displayed")]
        public event BeforeApplicationMenu2010DisplayedEventHandler BeforeApplicationMenu2010Displayed
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREAPPLICATIONMENU2010DISPLAYED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREAPPLICATIONMENU2010DISPLAYED, value);
            }
        }

        [LocalizedDescription("LD_EventArgs_E_AfterApplicationMenu2010Closed")]
        public event EventHandler AfterApplicationMenu2010Closed
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERAPPLICATIONMENU2010CLOSED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERAPPLICATIONMENU2010CLOSED, value);
            }
        }

        [LocalizedDescription("LD_EventArgs_E_BeforeApplicationMenu2010Closed")]
        public event BeforeApplicationMenu2010ClosedEventHandler BeforeApplicationMenu2010Closed
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREAPPLICATIONMENU2010CLOSED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREAPPLICATIONMENU2010CLOSED, value);
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event ToolEventHandler ActiveContentToolOpened
        {
            add
            {
                this.Events.AddHandler(EVENT_ACTIVECONTENTTOOLOPENED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_ACTIVECONTENTTOOLOPENED, value);
            }
        }

        internal void RaiseActiveContentToolOpenedEvent(PopupToolBase tool)
        {
            ToolEventArgs e = new ToolEventArgs(tool);
            ToolEventHandler activeContentToolOpened = (ToolEventHandler)this.Events[EVENT_ACTIVECONTENTTOOLOPENED];
            if (activeContentToolOpened != null)
                activeContentToolOpened(this.Ribbon.ApplicationMenu2010, e);
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_BeforeRibbonCustomizationDialogDisplayed")]
        public event BeforeRibbonCustomizationDialogDisplayedEventHandler BeforeRibbonCustomizationDialogDisplayed
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFORERIBBONCUSTOMIZATIONDIALOGDISPLAYED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFORERIBBONCUSTOMIZATIONDIALOGDISPLAYED, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterRibbonCustomizationDialogClosed")]
        public event AfterRibbonCustomizationDialogClosedEventHandler AfterRibbonCustomizationDialogClosed
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERRIBBONCUSTOMIZATIONDIALOGCLOSED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERRIBBONCUSTOMIZATIONDIALOGCLOSED, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler Restored
        {
            add
            {
                this.Events.AddHandler(EVENT_RESTORED, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_RESTORED, value);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event EventHandler LoadHelperComplete
        {
            add
            {
                this.Events.AddHandler(EVENT_LOADHELPERCOMPLETE, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_LOADHELPERCOMPLETE, value);
            }
        }


        [LocalizedDescription("LD_EventArgs_E_AfterAutoHideRibbonDropDown")]
        public event EventHandler AfterAutoHideRibbonDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERAUTOHIDERIBBONDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERAUTOHIDERIBBONDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_EventArgs_E_BeforeAutoHideRibbonDropDown")]
        public event CancelEventHandler BeforeAutoHideRibbonDropDown
        {
            add
            {
                this.Events.AddHandler(EVENT_BEFOREAUTOHIDERIBBONDROPDOWN, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_BEFOREAUTOHIDERIBBONDROPDOWN, value);
            }
        }

        [LocalizedDescription("LD_UltraToolbarsManager_E_AfterAutoHideRibbonCloseUp")]
        public event EventHandler AfterAutoHideRibbonCloseUp
        {
            add
            {
                this.Events.AddHandler(EVENT_AFTERAUTOHIDERIBBONCLOSEUP, value);
            }
            remove
            {
                this.Events.RemoveHandler(EVENT_AFTERAUTOHIDERIBBONCLOSEUP, value);
            }
        }


        #region Properties

        /// <summary>
        /// Provides access to "About" dialog in the design time. Just set this property to anything (like About = 1)
        /// from the property grid.
        /// </summary>
        [DesignOnly(true)]
        [LocalizedCategory("LC_Design")]
        [LocalizedDescription("LD_UltraToolbarsManager_P_About")]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        public object About
        {
            get { return null; }
        }

        UltraLicense Infragistics.Shared.IUltraLicensedComponent.License { get { return this.license; } }





        #endregion Properties

        #region Methods

        #region Methods (public)

        #region BeginUpdate

        /// <summary>
        /// Supresses screen updates.
        /// </summary>
        public override void BeginUpdate()
        {
            base.BeginUpdate();

            if (null != this.dockAreas)
            {
                for (int i = 0; i < this.dockAreas.Length; i++)
                {
                    UltraToolbarsDockArea area = this.dockAreas[i];
                    if (null != area)
                        area.BeginUpdate();
                }
            }
        }
        #endregion BeginUpdate



        #endregion // Methods (public)

        #region Methods (protected)

        #region CreateComponentRole
        /// <summary>
        /// Used to create the component role
        /// </summary>
        /// <returns>An instance of the component role object</returns>
        protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
        {
            return new UltraToolbarsManagerRole(this);
        }
        #endregion //CreateComponentRole

        #region ChangeControlsEnabledState
        /// <summary>
        /// Called when the control is disabled or its parent has been disabled.
        /// </summary>
        protected override void ChangeControlsEnabledState()
        {
            this.SyncAssociatedObjectsEnabledState();
        }
        #endregion //ChangeControlsEnabledState

        #region ChangeControlsVisibleState
        /// <summary>
        /// Called when the control is hidden or its parent has been hidden.
        /// </summary>
        protected override void ChangeControlsVisibleState()
        {
            this.SyncAssociatedObjectsVisibleState();
        }
        #endregion //ChangeControlsVisibleState

        #region DirtyChildElements

        /// <summary>
        /// Invalidates the layout and graphically invalidates the child elements of the primary element.
        /// Invalidates the layout of this object.  This causes all child objects of this object to re-evaluate
        /// their own size and update their display.
        /// </summary>
        protected override void DirtyChildElements()
        {
            DirtyChildElements(true);
        }

        private void DirtyChildElements(bool delegateToMdiParent)
        {
            if (delegateToMdiParent && this.MdiParentManagerInternal != null && this.IsMdiMerged)
            {
                this.MdiParentManagerInternal.DirtyChildElements();
                return;
            }

            if (this.isInDirtyChildElements)
                return;

            this.isInDirtyChildElements = true;

            this.ResetCachedResolvedStyle();

            try
            {
                DrawUtility.BeginGraphicsCaching();

                if (null == this.dockWithinContainer || this.IsUpdating)
                    return;

                for (int i = 0; i < 4; i++)
                {
                    if (null != this.dockAreas[i])
                        this.dockAreas[i].DirtyChildElements();
                }

                if (this.HasRibbon)
                    this.Ribbon.ApplicationMenu2010.DirtyUIElement();

                if (null != this.floatingWindows)
                {
                    foreach (FloatingToolbarWindowBase win in this.floatingWindows)
                        win.DirtyChildElements();
                }

                if (null != this.miniToolbarDesigner)
                    this.miniToolbarDesigner.UpdateDesigner();

                foreach (PopupControlBase popup in this.PopupControls)
                {
                    if (null != popup && null != popup.ControlElement)
                    {
                        // The control element may not yet have a valid width/height. Recalculating the
                        // dropdown size forces the width/height to be calculated.
                        //
                        popup.MenuAgent.RecalculateDropdownSize();

                        popup.ControlElement.DirtyChildElements();

                        // If the popup contains dock areas (such as the attached area for the
                        // floating toolbar's drop down) we need to dirty that as well.
                        //
                        if (popup.Controls.Count > 0 && popup.Controls[0].GetType() == typeof(UltraToolbarsDockArea))
                            ((UltraToolbarsDockArea)popup.Controls[0]).DirtyChildElements();
                    }
                }
            }
            finally
            {
                DrawUtility.EndGraphicsCaching();

                this.isInDirtyChildElements = false;
            }
        }
        #endregion // DirtyChildElements
        #endregion // Methods (protected)

        #endregion // Methods
    }
}
