/*
 * Provides the pieces of a style-editing UI. Two type descriptors filter which properties of a
 * style set or component style settings are exposed, the second one asking a role which properties
 * it supports. EditorSegmentBase holds an edit object and rebuilds its UI whenever that object
 * changes. While it rebuilds, it stops property-change requests, and it raises RolePropertyChanged
 * when AppStylistSupport accepts a change. EnumDropDown pairs a drop-down button with a popup list
 * view filled from an enum's values. EnumDropDownDrawFilter paints a preview for each value
 * (gradient, hatch, cursor or generic enum image) after the placeholder image elements are drawn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.AppStyling;

using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars.Design;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Wraps a StyleSetSettings and drops five named properties from it; every other property
    /// passes through unchanged.
    /// </summary>
    internal class StyleSetCustomTypeDescriptor : Infragistics.Shared.CustomTypeDescriptorAdapter
    {
        internal StyleSetCustomTypeDescriptor(StyleSetSettings styleSet)
            : base(styleSet)
        {
        }

        protected override bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
        {
            string propDescName = propertyDescriptor.Name;
            // The string comparison is exact and case-sensitive, so a property whose name differs
            // only in case is still included.
            if (propDescName == "BasedOn" ||
                propDescName == "ComponentStyles" ||
                propDescName == "Key" ||
                propDescName == "RoleStyles" ||
                propDescName == "SharedObjects")
            {
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// Wraps a ComponentStyleSettings and lets the given role decide which of its
    /// supported-property members are shown.
    /// </summary>
    internal class ComponentRoleCustomTypeDescriptor : Infragistics.Shared.CustomTypeDescriptorAdapter
    {
        /// <summary>
        /// The role that is asked, once per matching property name, whether that property applies
        /// to it.
        /// </summary>
        private ComponentRoleInfo componentRoleInfo;
        internal ComponentRoleCustomTypeDescriptor(ComponentStyleSettings componentStyleSettings, ComponentRoleInfo componentRoleInfo)
            : base(componentStyleSettings)
        {
            this.componentRoleInfo = componentRoleInfo;
        }
        protected override bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
        {
            string propDescName = propertyDescriptor.Name;
            // The enum names are fetched again on each call; a property whose name matches one of
            // them is decided by the role alone.
            string[] supportedPropertyNames = Enum.GetNames(typeof(Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties));
            foreach (string supportedPropertyName in supportedPropertyNames)
            {
                if (propDescName == supportedPropertyName)
                {
                    Definitions.SupportedComponentProperties sup = (Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties)Enum.Parse(typeof(Infragistics.Win.AppStyling.Definitions.SupportedComponentProperties), propDescName);
                    // A match on None is not sent to the role; it falls through to the name checks
                    // below and is included unless it is one of those four names.
                    if (sup != Definitions.SupportedComponentProperties.None)
                    {
                        return componentRoleInfo.IsPropertySupported(sup);
                    }
                }
            }
            // Properties that are not named in the enum are included unless they are one of these
            // four.
            if (propDescName == "RelatedObjects" || propDescName == "SharedObjects" || propDescName == "CustomProperties" || propDescName == "Key")
            {
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// This component is the base class for all segments within the Editors
    /// control that are used to edit objects by editing their poperites.  This
    /// class simply syncs with a role to check for support of certain properties
    /// </summary>
    [Designer("Infragistics.Win.AppStyling.Runtime.StateEditorSegmentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    internal class EditorSegmentBase : AppStylerDialogDependentControlBase
    {
        /// <summary>
        /// Designer container; it is disposed with the control only when it is non-null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The object whose properties the segment edits; derived segments read it in PopulateUI.
        /// </summary>
        private object editObject = null;
        /// <summary>
        /// When false, RequestPropChange neither calls AppStylistSupport nor raises
        /// RolePropertyChanged, and it returns false.
        /// </summary>
        private bool sendPropChangeRequests = true;

        public EditorSegmentBase()
        {
            // Sets a bold pixel-sized font that LocalizeStrings may later replace with the
            // resource-defined font.
            this.InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != this.components)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Font = new Font("Trebuchet MS", 12, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            this.ForeColor = Color.FromArgb(68,73,119);

            // EditorSegmentBase
            // 
            this.Name = "EditorSegmentBase";
            this.Size = new System.Drawing.Size(336, 248);
        }

        internal object EditObject
        {
            get
            {
                return this.editObject;
            }
            set
            {
                // The comparison is by reference, so assigning the same instance does not
                // repopulate. Two separately boxed equal values do count as a change.
                if (this.editObject == value)
                    return;

                this.editObject = value;
                this.OnEditObjectChanged();
            }
        }

        protected bool SendPropChangeRequests
        {
            get
            {
                return this.sendPropChangeRequests;
            }
            set
            {
                this.sendPropChangeRequests = value;
            }
        }

        protected virtual string DefaultText
        {
            get
            {
                return "Editor Segment";
            }
        }

        /// <summary>
        /// Runs ResetUI and then PopulateUI with change requests turned off, so values loaded into
        /// controls are not sent back as edits.
        /// </summary>
        protected void OnEditObjectChanged()
        {
            bool sendPropChangeCache = this.SendPropChangeRequests;
            this.SendPropChangeRequests = false;
            try
            {
                this.ResetUI();
                this.PopulateUI();
            }
            finally
            {
                // Restored in finally so that an exception in derived ResetUI or PopulateUI code
                // does not leave requests turned off for good.
                this.sendPropChangeRequests = sendPropChangeCache;
            }
        }

        /// <summary>
        /// Override to clear controls left over from the previous edit object; it runs before
        /// PopulateUI.
        /// </summary>
        protected virtual void ResetUI()
        {
        }

        /// <summary>
        /// Override to load controls from EditObject; any RequestPropChange made here returns
        /// false.
        /// </summary>
        protected virtual void PopulateUI()
        {
        }

        protected bool RequestPropChange(string propertyName, object newValue)
        {
            // Uses the current EditObject as the target of the change.
            return RequestPropChange(this.EditObject, propertyName, newValue);
        }

        protected bool RequestPropChange(object target, string propertyName, object newValue)
        {
            bool result = false;
            // result stays false while requests are turned off, so the event below fires only for
            // changes the stylist support accepted.
            if (this.SendPropChangeRequests)
                result = this.AppStylistSupport.RequestPropChange(target, propertyName, newValue);

            if (result)
                this.OnRolePropertyChanged(target, propertyName);

            return result;
        }

        internal override void LocalizeStrings()
        {
            base.LocalizeStrings();

            
            #region Fonts

            // Any exception while reading or parsing the three resource strings is swallowed,
            // which leaves the current font in place.
            try
            {
                string defaultFontName = SR.GetString("RoleEditor_Font_Name");
                float defaultSize = float.Parse(SR.GetString("RoleEditor_Font_Size"));
                bool defaultBold = bool.Parse(SR.GetString("RoleEditor_Font_Bold"));

                System.Drawing.Font font = this.Font;

                // The font is rebuilt only when its name, size or boldness differs. font.Size is
                // in the font's own unit, which is pixels for fonts this class creates.
                if (string.Compare(defaultFontName, font.Name) != 0 ||
                    defaultSize != font.Size ||
                    defaultBold != font.Bold)
                {
                    FontStyle style = (defaultBold) ? FontStyle.Bold : FontStyle.Regular;
                    // The resource size is read as pixels, so a value of 12 gives the same
                    // 12-pixel font set in InitializeComponent.
                    this.Font = new Font(defaultFontName, defaultSize, style, GraphicsUnit.Pixel, 0);
                }
            }
            catch
            {
            }

            #endregion //Fonts

        }

        #region Text

        public override string Text
        {
            get
            {
                // A null or empty Text falls back to DefaultText, so setting "" makes the getter
                // return "Editor Segment" unless a derived class overrides DefaultText.
                if (base.Text == null || base.Text.Length == 0)
                    return this.DefaultText;
                else
                    return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        #endregion // Text

        #region Events

        #region RolePropertyChanged (Event)

        internal event RolePropertyChangedEventHandler RolePropertyChanged;

        /// <summary>
        /// Raised only from RequestPropChange after an accepted change, with this segment as the
        /// sender.
        /// </summary>
        protected virtual void OnRolePropertyChanged(object target, string propertyName)
        {
            if (null != this.RolePropertyChanged)
            {
                this.RolePropertyChanged(
                    this,
                    new RolePropertyChangedEventArgs(target, propertyName));
            }
        }

        #endregion  // RolePropertyChanged (Event)

        #endregion


    }

    /// <summary>
    /// Enum value picker: the button shows a preview of the current value, and the popup list shows
    /// every value of the enum.
    /// </summary>
    [Designer("Infragistics.Win.AppStyling.Runtime.EnumDropDownDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    internal class EnumDropDown : AppStylingControlBase
    {
        #region Member Variables

        private Infragistics.Win.Misc.UltraDropDownButton ultraDropDownButton1;

        private Infragistics.Win.UltraWinListView.UltraListView ultraListView;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The value passed to FillFromEnum; it fixes the enum type and is the fallback for Value.
        /// </summary>
        private System.Enum defaultValue;
        /// <summary>
        /// The current selection; it is null until set, and the Value getter then substitutes
        /// defaultValue.
        /// </summary>
        private System.Enum m_value;
        /// <summary>
        /// Optional ordering for the listed values; without it they keep Enum.GetValues order.
        /// </summary>
        private System.Collections.IComparer sortComparer;
        /// <summary>
        /// Cached transparent bitmap used only when a custom imageSize is set.
        /// </summary>
        private Image placeHolderImage;

        /// <summary>
        /// Tells the draw filter how to paint previews; FillFromEnum switches it for gradient and
        /// hatch enums.
        /// </summary>
        private EnumImageContext enumImageContext = EnumImageContext.Generic;
        /// <summary>
        /// Color1 and Color2 feed the gradient and hatch previews.
        /// </summary>
        private Color color1 = Color.Empty;
        private Color color2 = Color.Empty;

        /// <summary>
        /// Empty means the shared TabbedColorSelector placeholder image and its size are used.
        /// </summary>
        private Size imageSize = Size.Empty;

        #endregion //Member Variables

        internal EnumDropDown()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Runs after the designer code so the placeholder-based sizes replace the fixed sizes
            // set there.
            this.InitializeUI();
		}

        

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != this.components)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EnumDropDown));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.ultraDropDownButton1 = new Infragistics.Win.Misc.UltraDropDownButton();
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.ultraListView = new Infragistics.Win.UltraWinListView.UltraListView();
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraDropDownButton1
            // 
            appearance1.BorderColor = System.Drawing.Color.Transparent;
            appearance1.ForeColor = System.Drawing.Color.Black;
            appearance1.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance1.ImageBackground")));
            appearance1.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.Appearance = appearance1;
            this.ultraDropDownButton1.BackColorInternal = System.Drawing.Color.Transparent;
            this.ultraDropDownButton1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            appearance2.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance2.ImageBackground")));
            appearance2.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance2.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.HotTrackAppearance = appearance2;
            this.ultraDropDownButton1.ImageSize = new System.Drawing.Size(18, 18);
            this.ultraDropDownButton1.Name = "ultraDropDownButton1";
            this.ultraDropDownButton1.PopupItemKey = "ultraListView";
            this.ultraDropDownButton1.PopupItemProvider = this.ultraPopupControlContainer1;
            appearance3.ImageBackground = ((System.Drawing.Bitmap)(resources.GetObject("appearance3.ImageBackground")));
            appearance3.ImageBackgroundStretchMargins = new Infragistics.Win.ImageBackgroundStretchMargins(6, 3, 6, 3);
            appearance3.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.ultraDropDownButton1.PressedAppearance = appearance3;
            this.ultraDropDownButton1.ShowFocusRect = false;
            this.ultraDropDownButton1.ShowOutline = false;
            this.ultraDropDownButton1.Size = new System.Drawing.Size(88, 56);
            this.ultraDropDownButton1.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.ultraDropDownButton1.TabIndex = 1;
            this.ultraDropDownButton1.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.ultraDropDownButton1.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.ultraDropDownButton1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ultraPopupControlContainer1
            // 
            this.ultraPopupControlContainer1.PopupControl = this.ultraListView;
            this.ultraPopupControlContainer1.Opening += new System.ComponentModel.CancelEventHandler(this.ultraPopupControlContainer1_Opening);
            this.ultraPopupControlContainer1.Opened += new System.EventHandler(this.ultraPopupControlContainer1_Opened);
            // 
            // ultraListView
            // 
            this.ultraListView.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraListView.ItemSettings.Appearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            appearance5.ForeColor = System.Drawing.Color.FromArgb(21, 28, 85);
            this.ultraListView.ItemSettings.SelectedAppearance = appearance5;
            this.ultraListView.Location = new System.Drawing.Point(40, 80);
            this.ultraListView.Name = "ultraListView";
            this.ultraListView.Size = new System.Drawing.Size(160, 136);
            this.ultraListView.TabIndex = 2;
            this.ultraListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.ultraListView.ViewSettingsList.ImageSize = new System.Drawing.Size(20, 16);
            this.ultraListView.ViewSettingsList.MultiColumn = false;
            this.ultraListView.Visible = false;
            this.ultraListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
            this.ultraListView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
            this.ultraListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            // 
            // EnumDropDown
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ultraDropDownButton1,
            this.ultraListView});
            this.Name = "EnumDropDown";
            this.Size = new System.Drawing.Size(216, 232);
            ((System.ComponentModel.ISupportInitialize)(this.ultraListView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Places the placeholder image on the button and on every list item so that an image
        /// element exists for the draw filter to paint over. ImageSize reruns this method to apply
        /// a new size.
        /// </summary>
        private void InitializeUI()
        {
            this.ultraDropDownButton1.AutoSize = true;

            this.ultraDropDownButton1.Appearance.Image = this.PlaceHolderImage;
            this.ultraDropDownButton1.ImageSize = this.PlaceHolderImage.Size;
            this.ultraDropDownButton1.Size = this.ultraDropDownButton1.PreferredSize;

            this.ultraListView.ViewSettingsList.ImageSize = this.PlaceHolderImage.Size;
            this.ultraListView.ItemSettings.Appearance.Image = this.PlaceHolderImage;
            this.ultraListView.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            
            EnumDropDownDrawFilter df = new EnumDropDownDrawFilter(this);
            // One filter instance serves both the button and the list.
            this.ultraDropDownButton1.DrawFilter = df;
            this.ultraListView.DrawFilter = df;

            this.ultraPopupControlContainer1.DropDownResizeHandleStyle = DropDownResizeHandleStyle.None;
        }

        /// <summary>
        /// Dirties the element's that may be stale due to outside triggers
        /// </summary>
        private void DirtyChildElements()
        {
            // Without a handle there are no UI elements to dirty yet.
            if (this.IsHandleCreated == false)
                return;

            UIElement mainElement = ((IUltraControlElement)this.ultraDropDownButton1).MainUIElement;

            if (null != mainElement)
                mainElement.DirtyChildElements(true);
        }

        /// <summary>
        /// Rebuilds the list from the enum type of defaultValue and then selects defaultValue.
        /// Because Value is set, ValueChanged is raised.
        /// </summary>
        internal void FillFromEnum(System.Enum defaultValue)
        {
            this.ultraListView.Items.Clear();

            this.defaultValue = defaultValue;

            Type type = defaultValue.GetType();

            // For enums other than these two the context is not reset, so it keeps whatever value
            // it had before, Generic at first.
            if (defaultValue is GradientStyle)
                this.enumImageContext = EnumImageContext.Gradient;
            else if (defaultValue is BackHatchStyle)
                this.enumImageContext = EnumImageContext.Hatch;

            Array values = Enum.GetValues(type);

            // The array is sorted in place, so the list order follows the comparer.
            if (null != this.SortComparer)
                Array.Sort(values, this.SortComparer);

            foreach (System.Enum enumValue in values)
            {
                string valueName = GetValueName(enumValue);

                // Items are keyed by name. Enum aliases that share a value return the same name
                // from Enum.GetName, so only the first of them is added.
                if (this.ultraListView.Items.Exists(valueName) == false)
                    this.ultraListView.Items.Add(valueName, enumValue);
            }

            this.Value = defaultValue;
        }

        internal string GetValueName()
        {
            return GetValueName(this.Value);
        }

        internal static string GetValueName(System.Enum enumValue)
        {
            // A null value gives an empty name. An undefined numeric value makes Enum.GetName
            // return null.
            if (null == enumValue)
                return String.Empty;

            return Enum.GetName(enumValue.GetType(), enumValue);
        }

        internal System.Enum Value
        {
            get
            {
                // Falls back lazily to defaultValue and stores it, so later reads return the same
                // value.
                if (null == this.m_value)
                    this.m_value = this.defaultValue;

                return this.m_value;
            }
            set
            {
                // There is no equality check: each assignment dirties the button's elements and
                // raises ValueChanged, even for the same value.
                this.m_value = value;
                this.DirtyChildElements();

                this.OnValueChanged();
            }
        }

        internal System.Collections.IComparer SortComparer
        {
            get
            {
                return this.sortComparer;
            }
            set
            {
                if (this.sortComparer == value)
                    return;

                this.sortComparer = value;

                // Changing the comparer refills the list, which resets Value to the default and
                // raises ValueChanged.
                if (null != this.defaultValue)
                    this.FillFromEnum(this.defaultValue);
            }
        }

        internal EnumImageContext EnumImageContext
        {
            get
            {
                return this.enumImageContext;
            }
            set
            {
                this.enumImageContext = value;
            }
        }

        internal Color Color1
        {
            get
            {
                return this.color1;
            }
            set
            {
                this.color1 = value;
                // Repaints the button preview in the new color.
                this.ultraDropDownButton1.Refresh();
            }
        }

        internal Color Color2
        {
            get
            {
                return this.color2;
            }
            set
            {
                this.color2 = value;
                this.ultraDropDownButton1.Refresh();
            }
        }

        internal bool DrawSelectedImage
        {
            get
            {
                // True while the button still shows the placeholder image, compared by reference;
                // the draw filter then paints over its dependent image element too.
                return this.ultraDropDownButton1.Appearance.Image == this.PlaceHolderImage;
            }
        }

        internal Size ImageSize
        {
            get
            {
                // Reports the default placeholder size when no custom size is set.
                if (this.imageSize.IsEmpty)
                    return TabbedColorSelector.PlaceHolderImage.Size;
                else
                    return this.imageSize;
            }
            set
            {
                // Setting the default size clears the custom size and always reruns InitializeUI;
                // other sizes rerun it only when they change.
                if (value == TabbedColorSelector.PlaceHolderImage.Size)
                {
                    this.imageSize = Size.Empty;
                    this.InitializeUI();
                    return;
                }

                if (this.imageSize != value)
                {
                    this.imageSize = value;
                    this.InitializeUI();
                }
            }
        }

        internal bool IsDroppedDown
        {
            get
            {
                return this.ultraPopupControlContainer1.IsDisplayed;
            }
        }

        /// <summary>
        /// For a custom size, for example 24x24, a cached bitmap of any other size is dropped and a
        /// new 24x24 bitmap cleared to transparent is created and cached.
        /// </summary>
        private Image PlaceHolderImage
        {
            get
            {
                // if we don't have a custom image size then return the default image
                if (this.imageSize.IsEmpty)
                    return TabbedColorSelector.PlaceHolderImage;

                // ignore the cached placeholder image if it's not the right size
                if (null != this.placeHolderImage && this.placeHolderImage.Size != this.imageSize)
                    this.placeHolderImage = null;
                
                // create a fully transparent image of the corrent size
                if (null == this.placeHolderImage)
                {
                    this.placeHolderImage = new Bitmap(this.imageSize.Width, this.imageSize.Height);
                    Graphics graphics = Graphics.FromImage(this.placeHolderImage);
                    graphics.Clear(Color.Transparent);
                }

                return this.placeHolderImage;
            }
        }

        /// <summary>
        /// The requested width and height are ignored, so the control always takes the button's
        /// size while keeping the requested position.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Call the base class with the UltraDropDownButton's current dimensions to ensure proper alignment and size of the
            // UltraDropDownButton control
            base.SetBoundsCore(x, y, this.ultraDropDownButton1.Width, this.ultraDropDownButton1.Height, specified);
        }

        /// <summary>
        /// Hit-tests the click and commits the item under the cursor, then closes the popup. Clicks
        /// that land on no item are ignored.
        /// </summary>
        private void listView_MouseDown(object sender, MouseEventArgs e)
        {
            Infragistics.Win.UltraWinListView.UltraListView listView = sender as Infragistics.Win.UltraWinListView.UltraListView;

            UIElement elementUnderCursor = listView.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            if ( elementUnderCursor == null )
                return;

            Infragistics.Win.UltraWinListView.UltraListViewItem item = elementUnderCursor.GetContext( typeof( Infragistics.Win.UltraWinListView.UltraListViewItem) ) as Infragistics.Win.UltraWinListView.UltraListViewItem;

            if ( item == null )
                return;

            this.Value = (System.Enum)item.Value;

            this.ultraDropDownButton1.CloseUp();
        }

        private void listView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter commits the first selected item and closes the popup; with nothing selected it
            // does nothing.
            if (e.KeyChar == '\r')
            {
                UltraListView listView = sender as UltraListView;

                if (listView.SelectedItems.Count == 0)
                    return;

                UltraListViewItem item = listView.SelectedItems[0];

                this.Value = (System.Enum)item.Value;

                this.ultraDropDownButton1.CloseUp();
            }
        }

        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            UltraListView listView = sender as UltraListView;

            // With no selection, Down selects the first item and Up the last. Once something is
            // selected, this handler does nothing.
            if (listView.Items.Count > 0 && listView.SelectedItems.Count == 0)
            {
                UltraListViewItem itemToSelect = null;

                if (e.KeyCode == Keys.Down)
                    itemToSelect = listView.Items[0];
                else if (e.KeyCode == Keys.Up)
                    itemToSelect = listView.Items[listView.Items.Count - 1];

                if (itemToSelect != null)
                {
                    listView.ActiveItem = itemToSelect;
                    listView.PerformAction(UltraListViewAction.SelectItem, false, false);
                }
            }
        }

        private void ultraPopupControlContainer1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sizes the list to show every item with no scrolling: an item height of 20 with 5
            // items gives 20*5+2 = 102 pixels.
            int height = this.ultraListView.ItemSizeResolved.Height;

            int ultraListViewHeight = (height * this.ultraListView.Items.Count) + 2; //Take into account borders
            int ultraListViewWidth = this.ultraListView.ItemSizeResolved.Width + 2; //Take into account borders

            this.ultraListView.SetBounds(0, 0, ultraListViewWidth, ultraListViewHeight, BoundsSpecified.Size);

            // Looks up the current value by name, the same key FillFromEnum used, and makes it the
            // only selected item.
            UltraListViewItem activeItem = this.ultraListView.Items[this.GetValueName()];

            this.ultraListView.ActiveItem = activeItem;
            this.ultraListView.SelectedItems.Clear();
            this.ultraListView.SelectedItems.Add(activeItem);

            this.ultraListView.ActiveItem.BringIntoView();
        }

        private void ultraPopupControlContainer1_Opened(object sender, System.EventArgs e)
        {
            // Moves focus into the list so that its key handlers receive Enter and the arrow keys.
            if (this.ultraPopupControlContainer1.PopupControl != null)
                this.ultraPopupControlContainer1.PopupControl.Focus();
        }

        #region Events

        #region ValueChanged Event
        internal event EventHandler ValueChanged;

        /// <summary>
        /// Raised on every Value assignment, including those made by FillFromEnum and by the list
        /// handlers.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            if (this.ValueChanged != null)
                this.ValueChanged(this, EventArgs.Empty);
        }
        #endregion // ValueChanged Event
        #endregion // Events
    }

    #region EnumDropDownDrawFilter
    /// <summary>
    /// Draws the enum preview for the drop-down's button and its list items after their image
    /// elements have painted the placeholder.
    /// </summary>
    internal class EnumDropDownDrawFilter : IUIElementDrawFilter
    {
        private EnumDropDown enumDropDown;

        internal EnumDropDownDrawFilter(EnumDropDown enumDropDown)
        {
            this.enumDropDown = enumDropDown;
        }

        DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            // Every ImageUIElement is filtered; the button's dependent image element is filtered
            // only while DrawSelectedImage is true.
            if (drawParams.Element is ImageUIElement)
                return DrawPhase.AfterDrawElement;
            else if (
                drawParams.Element is ImageAndTextUIElement.ImageAndTextDependentImageUIElement &&
                this.enumDropDown.DrawSelectedImage)
            {
                return DrawPhase.AfterDrawElement;
            }

            return DrawPhase.None;
        }

        bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            // With no value there is nothing to preview, so normal drawing stands.
            if (this.enumDropDown.Value == null)
                return false;

            UltraListViewItem item = drawParams.Element.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;
            Enum enumValue = null;

            // List items preview their own value; elements without a list item context, such as
            // the button's, preview the current Value.
            if (item != null)
                enumValue = (Enum)item.Value;
            else
                enumValue = this.enumDropDown.Value;

            EnumImageContext enumImageContext = this.enumDropDown.EnumImageContext;

            // Gradient and Hatch cast the value to their enum types. Otherwise CursorType values
            // draw a cursor and any other enum draws a generic image.
            switch (enumImageContext)
            {
                case EnumImageContext.Gradient:
                    Utils.DrawGradientBox(drawParams, this.enumDropDown.Color1, this.enumDropDown.Color2, (GradientStyle)enumValue);
                    break;
                case EnumImageContext.Hatch:
                    Utils.DrawHatchBox(drawParams, this.enumDropDown.Color1, this.enumDropDown.Color2, (BackHatchStyle)enumValue);
                    break;
                default:
                    if (enumValue is CursorType)
                    {
                        Utils.DrawCursor(drawParams, (CursorType)enumValue);
                    }
                    else
                    {
                        Utils.DrawEnumImage(drawParams, enumValue, this.enumDropDown.EnumImageContext);
                    }
                    break;
            }

            return true;
        }
    }
    #endregion //EnumDropDownDrawFilter
}
