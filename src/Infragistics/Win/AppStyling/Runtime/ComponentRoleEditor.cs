/*
 * Edits the style settings behind one tree selection in two property grids. The three
 * SetSelectedObject overloads all funnel into SetSelectedObjectHelper, which stores the style set
 * and object and calls UpdateDisplay only when either reference changed. UpdateDisplay picks grid
 * targets by the kind of selection. A component role fills both grids, a shared object fills only
 * the object-specific grid, and the all-components node key fills only the common grid. The grids
 * are built in InitializeUI after InitializeComponent has created the group panels, and every grid
 * edit is forwarded as RolePropertyChanged.
 */
namespace Infragistics.Win.AppStyling.Runtime {
    using System;
    using System.Text;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win.Misc;
    using Infragistics.Shared;

    /// <summary>
    /// Shows the selected object's common properties in one property grid and its object-specific
    /// properties in a second grid. A group with nothing to show is hidden, and edits are reported
    /// through RolePropertyChanged.
    /// </summary>
    internal class ComponentRoleEditor : AppStylerDialogDependentControlBase {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        internal ComponentRoleEditor() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The grids are created here, after InitializeComponent, inside the group panels built
            // there.
            this.InitializeUI();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The null checks cover a Dispose that happens before InitializeUI created the
                // grids.
                if (this.pgdBasicProps != null)
                    this.pgdBasicProps.PropertyValueChanged -= new System.Windows.Forms.PropertyValueChangedEventHandler(this.propGrid_PropertyValueChanged);

                if (this.pgdControlSpecificProps != null)
                    this.pgdControlSpecificProps.PropertyValueChanged -= new System.Windows.Forms.PropertyValueChangedEventHandler(this.propGrid_PropertyValueChanged);

                if (components != null)
                    components.Dispose();
            }

            // Runs after the grid handlers are detached, so tearing down child controls cannot
            // raise RolePropertyChanged into a disposed editor.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ComponentRoleEditor));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.grpBasicProps = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.grpControlSpecificProps = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel2 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			((System.ComponentModel.ISupportInitialize)(this.grpBasicProps)).BeginInit();
			this.grpBasicProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpControlSpecificProps)).BeginInit();
			this.grpControlSpecificProps.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBasicProps
			// 
			this.grpBasicProps.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
			appearance2.BackColor = System.Drawing.SystemColors.Control;
			this.grpBasicProps.ContentAreaAppearance = appearance2;
			this.grpBasicProps.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.grpBasicProps.Dock = System.Windows.Forms.DockStyle.Left;
			this.grpBasicProps.ExpandedSize = new System.Drawing.Size(304, 216);
			this.grpBasicProps.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
			appearance1.FontData.BoldAsString = "True";
			appearance1.FontData.Name = "Trebuchet MS";
			appearance1.FontData.SizeInPoints = 9F;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.ImageBackground")));
			appearance1.TextHAlignAsString = "Left";
			this.grpBasicProps.HeaderAppearance = appearance1;
			this.grpBasicProps.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.None;
			this.grpBasicProps.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
			this.grpBasicProps.Name = "grpBasicProps";
			this.grpBasicProps.Size = new System.Drawing.Size(312, 264);
			this.grpBasicProps.TabIndex = 2;
			this.grpBasicProps.Text = "Common Properties";
			this.grpBasicProps.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.grpBasicProps.WrapText = false;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 18);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(308, 244);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
			this.splitter1.Location = new System.Drawing.Point(312, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(2, 264);
			this.inboxControlStyler1.SetStyleSettings(this.splitter1, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this.splitter1.TabIndex = 3;
			this.splitter1.TabStop = false;
			// 
			// grpControlSpecificProps
			// 
			this.grpControlSpecificProps.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
			appearance4.BackColor = System.Drawing.SystemColors.Control;
			this.grpControlSpecificProps.ContentAreaAppearance = appearance4;
			this.grpControlSpecificProps.Controls.Add(this.ultraExpandableGroupBoxPanel2);
			this.grpControlSpecificProps.Dock = System.Windows.Forms.DockStyle.Left;
			this.grpControlSpecificProps.ExpandedSize = new System.Drawing.Size(304, 216);
			this.grpControlSpecificProps.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
			appearance3.FontData.BoldAsString = "True";
			appearance3.FontData.Name = "Trebuchet MS";
			appearance3.FontData.SizeInPoints = 9F;
			appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
			appearance3.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance4.ImageBackground")));
			this.grpControlSpecificProps.HeaderAppearance = appearance3;
			this.grpControlSpecificProps.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.None;
			this.grpControlSpecificProps.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
			this.grpControlSpecificProps.Location = new System.Drawing.Point(314, 0);
			this.grpControlSpecificProps.Name = "grpControlSpecificProps";
			this.grpControlSpecificProps.Size = new System.Drawing.Size(312, 264);
			this.grpControlSpecificProps.TabIndex = 4;
			this.grpControlSpecificProps.Text = "Object-Specific Properties";
			this.grpControlSpecificProps.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			this.grpControlSpecificProps.WrapText = false;
			// 
			// ultraExpandableGroupBoxPanel2
			// 
			this.ultraExpandableGroupBoxPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel2.Location = new System.Drawing.Point(2, 20);
			this.ultraExpandableGroupBoxPanel2.Name = "ultraExpandableGroupBoxPanel2";
			this.ultraExpandableGroupBoxPanel2.Size = new System.Drawing.Size(308, 242);
			this.ultraExpandableGroupBoxPanel2.TabIndex = 0;
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.FromArgb(197, 199, 203);
			this.splitter2.Location = new System.Drawing.Point(626, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(2, 264);
			this.inboxControlStyler1.SetStyleSettings(this.splitter2, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this.splitter2.TabIndex = 5;
			this.splitter2.TabStop = false;
			// 
			// ComponentRoleEditor
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.grpControlSpecificProps);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.grpBasicProps);
			this.Name = "ComponentRoleEditor";
			this.Size = new System.Drawing.Size(784, 264);
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			((System.ComponentModel.ISupportInitialize)(this.grpBasicProps)).EndInit();
			this.grpBasicProps.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpControlSpecificProps)).EndInit();
			this.grpControlSpecificProps.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion // Component Designer generated code

        /// <summary>
        /// The overloads limit callers to the three selection kinds that UpdateDisplay recognises.
        /// Each one passes its argument through unchanged to the same helper.
        /// </summary>
        internal void SetSelectedObject(StyleSetSettings styleSet, ComponentRoleInfo componentRoleInfo) {
            SetSelectedObjectHelper(styleSet, componentRoleInfo);
        }

        internal void SetSelectedObject(StyleSetSettings styleSet, SharedObjectInfo sharedObjectInfo) {
            SetSelectedObjectHelper(styleSet, sharedObjectInfo);
        }

        internal void SetSelectedObject(StyleSetSettings styleSet, string specialComponentRole) {
            SetSelectedObjectHelper(styleSet, specialComponentRole);
        }

        /// <summary>
        /// Example: the same ComponentRoleInfo instance selected under a different StyleSetSettings
        /// still counts as changed, because the style set reference differs, and the grids are
        /// rebuilt against the new set.
        /// </summary>
        internal void SetSelectedObjectHelper(StyleSetSettings styleSet, object editObject) {
            // Compared by reference. Selecting the same style set and object again does not
            // rebuild the grids, but an equal string held in a different instance does.
            bool changed = (this.selectedStyleSet != styleSet || this.selectedObject != editObject);

            // Both fields are stored before UpdateDisplay runs, because UpdateDisplay reads them
            // and not these arguments.
            this.selectedObject = editObject;
            this.selectedStyleSet = styleSet;

            if (changed)
                this.UpdateDisplay();
        }

        /// <summary>
        /// Any selection matching none of the branches below leaves both targets null. This
        /// includes a string other than the all-components key, and it hides both groups.
        /// </summary>
        private void UpdateDisplay() {
            object baseObject = null;
            object customObject = null;
            string baseHeader = null;
            string customHeader = null;

            // With no style set or no selected object, both grids are cleared and both groups
            // hidden.
            if (this.selectedStyleSet == null || this.selectedObject == null)
                baseObject = null;
            else if (this.selectedObject is ComponentRoleInfo) {
                ComponentRoleInfo componentRoleInfo = (ComponentRoleInfo)this.selectedObject;
                ComponentStyleSettings settings = this.selectedStyleSet.ComponentStyles.GetComponentStyle(componentRoleInfo.Name, true);

                baseHeader = LocalizedStrings.RoleEditor_CommonComponentProperties;
                // The role name is inserted into the localized caption, so each role's
                // object-specific group is titled with that role.
                customHeader = string.Format(LocalizedStrings.RoleEditor_ComponentSpecificProperties, componentRoleInfo.Name);

                // Common properties are shown through a type descriptor over the settings and role
                // info. Object-specific ones come from the settings' CustomProperties.
                baseObject = new ComponentRoleCustomTypeDescriptor(settings, componentRoleInfo);
                customObject = settings.CustomProperties;
            }
            else if (this.selectedObject is SharedObjectInfo) {
                SharedObjectInfo sharedObjectInfo = (SharedObjectInfo)this.selectedObject;
                // Shared objects fill only the object-specific grid, so the common group is
                // hidden.
                SharedObjectSettings settings = this.selectedStyleSet.SharedObjects.GetSharedObject(sharedObjectInfo.Name, true);

                // No baseHeader is set here, so the common group's caption is cleared while that
                // group is hidden.
                customObject = settings.CustomProperties;
                customHeader = string.Format(LocalizedStrings.RoleEditor_ComponentSpecificProperties, sharedObjectInfo.Name);
            }
            else if (this.selectedObject is string && (string)this.selectedObject == RoleTree.AllComponentsNodeKey) {
                // Only the common grid is filled for the all-components node. customObject stays
                // null, so the object-specific group and splitter2 are hidden.
                baseObject = new StyleSetCustomTypeDescriptor(this.SelectedStyleSet);
                baseHeader = string.Format(LocalizedStrings.RoleEditor_CommonComponentProperties);
            }

            // A null SelectedObject clears that grid.
            this.pgdBasicProps.SelectedObject = baseObject;
            // A null header always belongs to a group that is hidden a few lines below, so an
            // empty caption is never shown.
            this.grpBasicProps.Text = baseHeader;
            this.pgdControlSpecificProps.SelectedObject = customObject;
            this.grpControlSpecificProps.Text = customHeader;

            bool hasBaseObject = baseObject != null;
            bool hasCustomObject = customObject != null;
            // Each splitter follows its group's visibility, so no divider is left beside a hidden
            // group.
            this.grpBasicProps.Visible = hasBaseObject;
            this.splitter1.Visible = hasBaseObject;
            this.grpControlSpecificProps.Visible = hasCustomObject;
            this.splitter2.Visible = hasCustomObject;
        }

        private void InitializeUI() {
            this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

            // Each grid goes into the group's Panel and is docked to fill it, so it occupies the
            // content area under the group header.
            this.pgdBasicProps = CreateUltraPropertyGrid(this.grpBasicProps.Panel);
            this.pgdControlSpecificProps = CreateUltraPropertyGrid(this.grpControlSpecificProps.Panel);
        }

        private UltraPropPagePropertyGrid CreateUltraPropertyGrid(System.Windows.Forms.Control container) {
			// AppStylistSupport is read here, during construction, because InitializeUI is called
			// from the constructor.
			UltraPropPagePropertyGrid grid = new UltraPropPagePropertyGrid(this.AppStylistSupport);
			grid.Dock = DockStyle.Fill;
			// Alphabetical sorting is used, and the commands area below the grid is turned off.
			grid.PropertySort = PropertySort.Alphabetical;
		grid.CommandsVisibleIfAvailable = false;

            // listen for property changes so that we don't need to ensure property changes are detectable
            grid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propGrid_PropertyValueChanged);
            // Both grids share one PropertyValueChanged handler; Dispose detaches it from each.
            container.Controls.Add(grid);

            return grid;
        }
        /// <summary>
        /// Also used as the target passed with every RolePropertyChanged, so it reflects the most
        /// recent SetSelectedObject call.
        /// </summary>
        internal object SelectedObject { get { return this.selectedObject; } }

        private StyleSetSettings SelectedStyleSet { get { return this.selectedStyleSet; } }

        /// <summary>
        /// Make overriden and replaces strings that reside on this control -- for strings of child objects,override their own LocalizeStrings() method.
        /// </summary>
        internal override void LocalizeStrings() {
            // The base class localizes its own strings first, and the group captions set here then
            // override any default text.
            base.LocalizeStrings();
            // UpdateDisplay replaces these fixed captions on the next selection change. If this
            // runs after UpdateDisplay, the fixed captions overwrite the ones UpdateDisplay set.
            this.grpBasicProps.Text = SR.GetString("ComponentRoleEditor_CommonProperties");
            this.grpControlSpecificProps.Text = SR.GetString("ComponentRoleEditor_ObjectSpecificProperties");
        }

        #region RolePropertyChanged

        internal event RolePropertyChangedEventHandler RolePropertyChanged;
        /// <summary>
        /// Derived editors can override this to intercept edits before listeners see them. The args
        /// pair the target with the property descriptor's name.
        /// </summary>
        protected virtual void OnRolePropertyChanged(object target, string propertyName) {
            // With no subscribers, nothing is raised.
            if (this.RolePropertyChanged != null) {
                this.RolePropertyChanged(this, new RolePropertyChangedEventArgs(target, propertyName));
            }
        }

        #endregion // RolePropertyChanged

        private void propGrid_PropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e) {
            // Reports the editor's selected object (role info, shared object info or node key
            // string), not the grid's own target. Listeners therefore cannot tell which grid
            // changed.
            this.OnRolePropertyChanged(this.SelectedObject, e.ChangedItem.PropertyDescriptor.Name);
        }

        private Splitter splitter1;
        private InboxControlStyler inboxControlStyler1;
        private Splitter splitter2;
        /// <summary>
        /// Unlike the designer fields, these grids are assigned only in InitializeUI, which is why
        /// Dispose checks them for null.
        /// </summary>
        private UltraPropPagePropertyGrid pgdBasicProps;
        private UltraPropPagePropertyGrid pgdControlSpecificProps;
        private UltraExpandableGroupBox grpControlSpecificProps;
		private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel2;
		private UltraExpandableGroupBox grpBasicProps;

        /// <summary>
        /// Both start null. A first SetSelectedObject call that passes null for both is therefore
        /// not a change, and the grids keep their empty initial state with both groups still
        /// visible.
        /// </summary>
        private object selectedObject = null;
        private StyleSetSettings selectedStyleSet = null;
    }
}
