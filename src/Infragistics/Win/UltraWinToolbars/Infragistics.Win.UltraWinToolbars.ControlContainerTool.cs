namespace Infragistics.Win.UltraWinToolbars
{
    using Infragistics;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Windows.Automation;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// A ToolBase derived <see cref="ControlContainerTool"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">Tools of this type are used as placeholders for Windows Forms controls within the ToolbarsManager. Setting the Windows Forms control for a <b>ControlContainerTool</b> will include the control in the ToolbarsManager's Ribbon UI, Toolbar UI or Popup Menu UI.</p>
    /// </remarks>
    /// <seealso cref="ControlContainerTool.Control"/>
    /// <seealso cref="ControlContainerTool.CanSetWidth"/>
    /// <seealso cref="UltraToolbarsManager"/>
    /// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase"/>
    [Serializable]
    [TypeConverter(typeof(ControlContainerTool.ControlContainerToolConverter))]
    public class ControlContainerTool : ToolBase, ISerializable
    {
        #region Private Vars

        private int					resizeSequence;
        private string				controlName;

        private ControlContainerToolExtraSharedProps	serializedProps;

        private Control				controlEventHooked;
        private bool				isSettingSize;

        #endregion Private Vars

        #region Constants

        internal const int MINIMUM_CONTROL_CONTAINER_HEIGHT = 8;
        internal const int MINIMUM_CONTROL_CONTAINER_WIDTH = 8;
        internal const int CONTROL_CONTAINER_WIDTH_BUFFER = 0;

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Initializes a new instance of a <see cref="ControlContainerTool"/>.
        /// </summary>
        /// <param name="key">The unique key for the tool. See <see cref="ToolBase.Key"/> for additional information.</param>
        /// <remarks>
        /// <p class="body">The specified <paramref name="key"/> will be used to set the  <see cref="ToolBase.Key"/> property.</p>
        /// </remarks>
        public ControlContainerTool(string key)
            : base(key)
        {
        }

        /// <summary>
        /// Constructor used when deserializing this object.
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to serialize a <see cref="ControlContainerTool"/>.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source and destination of the serialized stream associated with the <see cref="ControlContainerTool"/>.</param>
        protected ControlContainerTool(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                string name = entry.Name;

                switch (name)
                {
                    case "CanSetWidth":
                        // A missing or unreadable entry is skipped, so CanSetWidth keeps its
                        // default of false rather than being overwritten.
                        bool canSetWidth = (bool)Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), false, out bool hasCanSetWidth);

                        if (hasCanSetWidth == false)
                            continue;

                        this.SerializedProps.canSetWidth = canSetWidth;
                        continue;

                    case "Control":
                        // Only the control's name is stored in the stream. The control itself is
                        // looked up by this name when the tool is initialized.
                        this.controlName = (string)Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), this.controlName);

                        continue;

                    case "VerticalDisplayStyle":
                        this.SerializedProps.verticalDisplayStyle = (VerticalDisplayStyle)Shared.Serialization.Utils.DeserializeProperty(entry, typeof(VerticalDisplayStyle), this.SerializedProps.verticalDisplayStyle);

                        continue;

                    // Unknown entry names are ignored, so streams with extra entries still load.
                    default:
                        continue;

                }
            }
        }

        /// <summary>
        /// During deserialization, values are read into a standalone holder because the tool is not
        /// yet in a collection. Initialize copies them into the real extra shared props and drops
        /// this holder.
        /// </summary>
        private ControlContainerToolExtraSharedProps SerializedProps
        {
            get
            {
                if (null == this.serializedProps)
                    this.serializedProps = new ControlContainerToolExtraSharedProps(this);

                return this.serializedProps;
            }
        }

        #endregion Constructor

        #region ISerializable

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion ISerializable

        #region Base Class Overrides

        #region HasControlWithFocus

        internal override bool HasControlWithFocus
        {
            get
            {
                Control control = this.Control;
                // Focus inside any child of the hosted control counts as the tool having focus.
                return control != null && control.ContainsFocus;
            }
        }

        #endregion HasControlWithFocus

        #region Reset

        /// <summary>
        /// Resets all the tool properties to their default values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // The control is cleared after the base reset, through the shared props. This notifies
            // listeners and unhooks the control's events.
            this.ResetControl();
            this.ResetCanSetWidth();
            this.ResetVerticalDisplayStyle();
        }

        #endregion // Reset

        #region OnControlSet

        internal void OnControlSet()
        {
            // The handlers are removed from the previously hooked control first, so a replaced
            // control no longer drives this tool. That matters most after it is disposed.
            if (this.controlEventHooked != null)
            {
                this.controlEventHooked.Resize -= new EventHandler(this.OnControlResized);
                this.controlEventHooked.Disposed -= new EventHandler(this.OnControlDisposed);
            }

            this.controlEventHooked = this.ExtraSharedProps.Control;
            // Metrics are dirtied so the tool's size is recalculated for the new control, or for
            // no control.
            this.DirtyMetrics();

            if (this.controlEventHooked != null)
            {
                this.controlEventHooked.Resize += new EventHandler(this.OnControlResized);
                this.controlEventHooked.Disposed += new EventHandler(this.OnControlDisposed);
            }
        }

        #endregion OnControlSet

        #region SetControlSize

        internal void SetControlSize(Size size)
        {
            Control control = this.Control;

            if (control == null)
                return;

            // The previous values are saved and restored rather than forced to false, so nested
            // calls leave an outer synchronization still in effect.
            bool savedSync = this.ExtraSharedProps.SynchronizingWidth;
            bool savedIsSettingSize = this.isSettingSize;
            try
            {
                // While true, the Resize event raised by the Size assignment below is ignored by
                // SynchronizeToolWidthFromControl. That stops the control's new size being pushed
                // back into the tool width.
                this.ExtraSharedProps.SynchronizingWidth = true;
                this.isSettingSize = true;

                control.Size = size;

                // The control may refuse or adjust the requested size, for example through its own
                // minimum or maximum size. Then no matching resize reached the tool, so ribbon
                // group metrics are dirtied by hand for every instance.
                if (control.Size != size)
                {
                    // Setting the size above failed, so the tool may
                    // not have had its metrics regenerated. Do so now
                    // for all instances.
                    //
                    foreach (ToolBase instance in this.SharedProps.ToolInstances)
                    {
                        RibbonGroup group = instance.OwningRibbonGroup;
                        if (group != null)
                        {
                            group.DirtyAllMetrics();
                            UIElement element = group.UIElement;

                            if (element != null)
                            {
                                // Dirtying the group alone does not re-arrange sibling groups. The
                                // enclosing tab page's child elements are dirtied so the whole
                                // page lays out again.
                                UIElement parentElement = element.GetAncestor(typeof(RibbonTabPageUIElement));
                                if (parentElement != null)
                                    parentElement.DirtyChildElements();
                            }
                        }
                    }
                }
            }
            finally
            {
                this.isSettingSize = savedIsSettingSize;
                this.ExtraSharedProps.SynchronizingWidth = savedSync;
            }
        }
        #endregion // SetControlSize

        #region ShouldSerializeControlReference

        /// <summary>
        /// Indicates whether the property should be serialized.
        /// </summary>
        /// <param name="tool">tool with control property to determine if it should be serialized</param>
        internal static bool ShouldSerializeControlReference(ToolBase tool)
        {
            if (tool != null)
            {
                Control control = tool.Control;
                string instanceControlName = ToolbarsManagerUtilities.GetName(control);

                if (instanceControlName != null)
                {
                    UltraToolbarsManager tbMgr = tool.ToolbarsManager;
                    // The control reference is written as an object only when the manager cannot
                    // find a control by that name. Name-findable controls are saved through
                    // ControlName instead.
                    if (tbMgr != null && null == tbMgr.GetControlFromName(instanceControlName))
                        return true;
                }
            }

            return false;
        }

        #endregion //ShouldSerializeControlReference

        #region SyncControlWithName

        internal void SyncControlWithName()
        {
            ControlContainerUtilities.SyncControlWithName(this, this.ExtraSharedProps);
        }

        #endregion SyncControlWithName

        #endregion Base Class Overrides

        #region Properties

        #region CanSetWidth Property

        /// <summary>
        /// Determines whether the <see cref="ToolBase.Width"/> value can be manipulated when the tool is on a toolbar.
        /// </summary>
        /// <value>True if the ToolBase can set its width; otherwise false.</value>
        /// <remarks>
        /// <p class="body">When <see cref="CanSetWidth"/> is <b>true</b>, the width of the <see cref="Control"/> will be synched with the tool <see cref="ToolBase.Width"/>. Tool width changes that occur through the Toolbars User Interface will set the <see cref="Control"/> Width.</p>
        /// </remarks>
        /// <seealso cref="Control"/>
        /// <seealso cref="ToolBase.Width"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Infragistics.Shared.LocalizedDescription("LD_ControlContainerTool_P_CanSetWidth")]
        [Infragistics.Shared.LocalizedCategory("LC_Behavior")]
        public bool CanSetWidth
        {
            get { return this.ExtraSharedProps.CanSetWidth; }
            set
            {
                this.ExtraSharedProps.CanSetWidth = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="CanSetWidth"/> property should be serialized.
        /// </summary>
        protected bool ShouldSerializeCanSetWidth()
        {
            // The default is false, so only a true value is serialized.
            return this.ExtraSharedProps.CanSetWidth;
        }

        /// <summary>
        /// Resets the <see cref="CanSetWidth"/> property to its default value (False).
        /// </summary>
        /// <seealso cref="CanSetWidth"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCanSetWidth()
        {
            this.ExtraSharedProps.CanSetWidth = false;
        }

        #endregion CanSetWidth Property

        #region Control Property

        /// <summary>
        /// Gets or sets the Windows Forms control that the <see cref="ControlContainerTool"/> displays on a toolbar or ribbon group within a <see cref="UltraToolbarsManager"/>.
        /// </summary>
        /// <value>A valid Windows Forms control.</value>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Infragistics.Shared.LocalizedDescription("LD_ControlContainerTool_P_Control")]
        [Infragistics.Shared.LocalizedCategory("LC_Data")]
        [TypeConverter("Infragistics.Win.UltraWinToolbars.Design.ContainerToolControlConverter, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
        public override Control Control
        {
            get 
            {
                // Reading the control also brings the tool's visible setting in line with its
                // toolbar.
                this.SynchronizeVisibleSetting();

                return this.ExtraSharedProps.Control;
            }
            set
            {
                // If the helper accepted the control, the cached deserialized name has done its
                // job and is cleared.
                if (ControlContainerUtilities.SetControl(this, this.ExtraSharedProps, value))
                    this.controlName = null;
                else
                {
                    // Retain the control name when there is no control and the
                    // toolbars manager calls for the control name to be kept
                    // on the shared props.
                    //
                    if (null == value && null != this.controlName &&
                        this.ToolbarsManager.ForceControlNameToExtraSharedProps)
                        this.ExtraSharedProps.ControlName = this.controlName;
                }
            }
        }

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected bool ShouldSerializeControl()
        {
            return ControlContainerTool.ShouldSerializeControlReference(this);
        }

        /// <summary>
        /// Resets the <see cref="Control">Control Property</see> to its default value (null).
        /// </summary>
        /// <seealso cref="Control"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetControl()
        {
            this.ExtraSharedProps.Control = null;
        }

        #endregion //Control Property

        #region ControlName Property

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ControlName
        {
            get
            {
                this.SynchronizeVisibleSetting();

                return this.ExtraSharedProps.ControlName;
            }
            set
            {
                this.ExtraSharedProps.ControlName = value;
            }
        }

        /// <summary>
        /// For internal use only. Indicates whether the property should be serialized.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeControlName()
        {
            // Exactly one of Control or ControlName is serialized. The name is written only when
            // the control reference itself is not.
            if (null != this.ExtraSharedProps.ControlName)
                return !this.ShouldSerializeControl();
            else
                return false;
        }

        #endregion ControlName Property

        #region VerticalDisplayStyle

        /// <summary>
        /// Determines the way the tool is displayed when located on a vertical toolbar.
        /// </summary>
        /// <value>A valid <see cref="VerticalDisplayStyle"/> value, the default value is VerticalDisplayStyle.ShowAsButton.</value>
        /// <seealso cref="ControlContainerTool.Control"/>
        [Infragistics.Shared.LocalizedDescription("LD_ControlContainerTool_P_VerticalDisplayStyle")]
        [Infragistics.Shared.LocalizedCategory("LC_Appearance")]
        public VerticalDisplayStyle VerticalDisplayStyle
        {
            get { return this.ExtraSharedProps.VerticalDisplayStyle; }
            set { this.ExtraSharedProps.VerticalDisplayStyle = value; }
        }

        /// <summary>
        /// For internal use only. 
        /// </summary>
        /// <remarks>
        /// Indicates whether the property should be serialized. It is only serialized
        /// for the root tool when it is not set to its default value.
        /// </remarks>
        protected internal bool ShouldSerializeVerticalDisplayStyle()
        {
            // Only the root tool writes this value, and only when it is not ShowAsButton, so
            // instances do not duplicate the shared setting.
            if (this.IsRootTool && this.ExtraSharedProps.VerticalDisplayStyle != Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.ShowAsButton)
                return true;

            return false;
        }

        /// <summary>
        /// Resets the <see cref="VerticalDisplayStyle">VerticalDisplayStyle Property</see> to its default value (Default Value: ShowAsButton).
        /// </summary>
        /// <seealso cref="VerticalDisplayStyle"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVerticalDisplayStyle()
        {
            this.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.ShowAsButton;
        }

        #endregion VerticalDisplayStyle

        #region Internal Properties

        #region IsSettingSize

        internal bool IsSettingSize
        {
            get { return this.isSettingSize; }
        }

        #endregion // IsSettingSize

        #region ResizePending

        internal bool ResizePending
        {
            get
            {
                // when the sequence counter isn't equal we need to
                // resize the tool. the sequence counter may be 0 due
                // to the property being set or due to the wraparound
                return this.resizeSequence != this.ToolbarsManager.SettingsSequence;
            }
            set
            {
                // When we need the tool to be resized
                // we can simply set the resize sequence to 0
                // because at some point the manager's settings
                // sequence will be updated.
                if (value)
                    this.resizeSequence = 0;
                else
                    this.resizeSequence = this.ToolbarsManager.SettingsSequence;

            }
        }

        #endregion ResizePending

        #region ToolForTextSize

        private ControlContainerTool ToolForTextSize
        {
            get
            {
                // The instance that displays text is used for sizing, so the caption's width is
                // subtracted correctly. If no instance shows text, this shared tool is used.
                ControlContainerTool ret = null;

                // we want to do the calcing based on the instance that displays text
                foreach (ToolBase instance in this.SharedProps.ToolInstances)
                {
                    if (instance.InstanceDisplaysText)
                    {
                        ret = instance.UnderlyingTool as ControlContainerTool;
                        break;
                    }
                }

                if (null == ret)
                    ret = this; // return the shared

                return ret;
            }
        }

        #endregion //ToolForTextSize

        #endregion //Internal Properties

        #endregion // Properties

        #region Methods

        #region Private Methods

        #region CalculateLogicalSizeHelper

        private Size CalculateLogicalSizeHelper(bool calcMinimumSize)
        {
            return this.CalculateLogicalSizeHelper(calcMinimumSize, this.Control == null ? Size.Empty : this.Control.Size);
        }
        #endregion // CalculateLogicalSizeHelper

        #region CalculateLogicalSizeHelper

        private Size CalculateLogicalSizeHelper(bool calcMinimumSize, Size controlSize)
        {
            // On a vertical toolbar the control is not shown, so the tool is measured as a button.
            if (this.IsVertical)
                return this.CalculateLogicalSizeOfToolInstanceAsButton();

            Size size = Size.Empty;

            bool drawAsActive = this.DrawAsActive;

            // The minimum size is a fixed 8 x 8 plus any text and image. It ignores the control
            // and the min/max width limits.
            if (calcMinimumSize)
            {
                size = new Size(ControlContainerTool.MINIMUM_CONTROL_CONTAINER_WIDTH, ControlContainerTool.MINIMUM_CONTROL_CONTAINER_HEIGHT);
            }
            else if (this.Control != null)
            {
                size = controlSize;
                // The buffer is currently 0, so this leaves the control's width unchanged.
                size.Width = size.Width + ControlContainerTool.CONTROL_CONTAINER_WIDTH_BUFFER;

                // The width never drops below 8. A zero-width control still leaves the tool
                // clickable.
                size.Width = Math.Max(ControlContainerTool.MINIMUM_CONTROL_CONTAINER_WIDTH, size.Width);
            }
            else
            {
                // With no control, the tool is sized to the "ControlNotSet" resource text. If that
                // text is empty it falls back to "Wy", which gives a usable height.
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                this.ResolveAppearance(false, ref appData, ref requestedProps, drawAsActive, false);

                string text = Infragistics.Shared.SR.GetString("ControlNotSet");
                if (text != null && text.Length > 0)
                    size = this.MeasureString(ref appData, null, text);
                else
                    size = this.MeasureString(ref appData, null, "Wy");
            }

            // include the embedded text
            Size textSize = this.CalculateTextSize();
            if (!textSize.IsEmpty)
            {
                // Text sits beside the control, so widths add and the height is the larger of the
                // two. For example, a control of 100 x 20 with text of 40 x 14 gives 140 x 20.
                size.Width = size.Width + textSize.Width;
                size.Height = Math.Max(size.Height, textSize.Height);
            }

            // include the embedded image
            if (this.InstanceDisplaysImage)
            {
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags requestedProps = AppearancePropFlags.Image;
                this.ResolveAppearance(false, ref appData, ref requestedProps, drawAsActive, false);

                Image image = appData.GetImage(this.ImageList);

                if (image == null)
                    image = this.DefaultImage;

                if (image != null)
                {
                    UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

                    Size imageSize;

                    // if we have a toolbars control, use the painting to calc based on
                    // the current settings of the tbmgr.
                    if (tbMgr != null)
                    {
                        // This padding is not used by the calculation below.
                        Size padding = new Size(2, 2);

                        bool isOfficeXP = tbMgr.StyleResolved == ToolbarStyle.OfficeXP;
                        Size imageSizeResolved = this.ImageSizeResolved;

                        ScaleImage scaleImage = tbMgr.ShouldScaleImage(image.Size, imageSizeResolved) ? ScaleImage.Yes : ScaleImage.No;

                        imageSize = ImageAndTextUIElement.CalculateImageSize(image, scaleImage, imageSizeResolved, isOfficeXP);
                    }
                    else
                    {
                        imageSize = this.ImageSizeResolved;
                    }

                    // 4 px is added per axis around the image. For example, a 16 x 16 image takes
                    // 20 x 20, so a 100 x 20 control becomes 120 x 20.
                    imageSize.Width = imageSize.Width + 4;
                    imageSize.Height = imageSize.Height + 4;

                    size.Width = size.Width + imageSize.Width;
                    size.Height = Math.Max(size.Height, imageSize.Height);
                }
            }

            // Max width applies only when positive; zero or less means no limit. Min width is
            // applied afterwards, so it wins when the two conflict.
            if (!calcMinimumSize)
            {
                if (this.InstanceProps != null)
                {
                    int maxWidth = this.MaxWidthResolved;
                    if (maxWidth > 0)
                        size.Width = Math.Min(size.Width, maxWidth);

                    size.Width = Math.Max(size.Width, this.MinWidthResolved);
                }
            }

            return size;
        }

        #endregion CalculateLogicalSizeHelper

        #region CalculateTextSize

        private Size CalculateTextSize()
        {
            Size textSize = Size.Empty;
            UltraToolbarsManager tbMgr = this.ToolbarsManager;

            // we only display text if the instance is setup to
            if (this.InstanceDisplaysText && tbMgr != null)
            {
                string caption = this.CaptionResolved;

                if (caption != null && caption.Length > 0)
                {
                    AppearanceData appData = new AppearanceData();
                    AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
                    this.ResolveAppearance(false, ref appData, ref requestedProps, this.DrawAsActive, false);

                    textSize = this.MeasureString(ref appData, null, caption);

                    // add a bit of buffer at the end
                    textSize.Width = textSize.Width + 2;
                }
            }

            return textSize;
        }

        #endregion CalculateTextSize

        #region OnControlDisposed

        private void OnControlDisposed(object sender, EventArgs e)
        {
            // only null out the control if it is the control for the instance
            if (sender == this.ExtraSharedProps.Control)
                this.Control = null;
        }

        #endregion OnControlDisposed

        #region OnControlEnter

        private void OnControlEnter(object sender, EventArgs args)
        {
            // do not activate if we are in edit mode. The enter may fire
            // as the embedded editor is taken, however the activation
            // would force it off edit mode.
            //
            UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

            // Activating here would pull the tool out of the edit mode it is entering.
            if (tbMgr != null && tbMgr.ToolEnteringEditMode != null)
                return;

            // We need to make sure the tool is visible.
            //
            if (this.UIElement == null)
                return;

            // Only ribbon groups and the toolbar of bumped tools make the tool active on control
            // focus. Ordinary toolbars leave the active tool unchanged.
            if (this.OwnerIsRibbonGroup)
            {
                this.ToolbarsManager.ActiveTool = this;
            }
            else if (this.OwnerIsToolbar && this.OwningToolbar.IsBumpedToolsToolbar)
            {
                this.ToolbarsManager.ActiveTool = this;
            }
        }

        #endregion OnControlEnter

        #region OnControlResized

        private void OnControlResized(object sender, EventArgs e)
        {
            try
            {
                // only sync the width if the control being resized
                // is associated with the instance
                if (sender == this.ExtraSharedProps.Control)
                    this.SynchronizeToolWidthFromControl();
            }
            catch
            {
                // We should not throw from an event handler.
            }
        }

        #endregion OnControlResized

        #region GetControlContainerToolUIElement

        private UIElement GetControlContainerToolUIElement(ToolBase tool,
            UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            ControlContainerToolUIElement ctrlContainerToolElem = null;

            // An existing element is reused only when it is exactly this type, not a derived one.
            // Otherwise a new element is built for the current control.
            if (previousElement != null &&
                previousElement.GetType() == typeof(ControlContainerToolUIElement))
            {
                ctrlContainerToolElem = previousElement as ControlContainerToolUIElement;
            }

            if (ctrlContainerToolElem == null)
                ctrlContainerToolElem = new ControlContainerToolUIElement(
                    parentElement, tool, this.Control);
            else
                ctrlContainerToolElem.InitializeElement(tool, this.Control);

            return ctrlContainerToolElem;
        }

        #endregion GetControlContainerToolUIElement

        #region SetToolWidthHelper

        private void SetToolWidthHelper(int width)
        {
            // The shared width is set first, then each non-root instance's own width. Otherwise an
            // instance-level width would keep showing the old value.
            this.SharedProps.Width = width;

            // update all the instance values as well
            foreach (ToolBase instance in this.SharedProps.ToolInstances)
            {
                if (instance.IsRootTool == false && instance.InstanceProps != null)
                    instance.InstanceProps.Width = width;
            }

            // A docked toolbar's elements are cached, so its dock area must re-arrange to show the
            // new width.
            if (this.OwnerIsToolbarInternal)
            {
                UltraToolbarsDockArea dockArea = this.ToolbarsManagerInControl.GetToolbarDockArea(this.OwningToolbarInternal);
                if (dockArea != null)
                    dockArea.DirtyChildElements();
            }
        }

        #endregion SetToolWidthHelper

        #region SynchronizeControlWidthFromTool

        private void SynchronizeControlWidthFromTool()
        {
            // Returns early while another width synchronization is in progress, in either
            // direction or from SetControlSize.
            if (this.ExtraSharedProps.SynchronizingWidth)
                return;

            UltraToolbarsManager tbMgr = this.ToolbarsManager;

            // The control size is not touched before the manager is initialized or while it is
            // loading. Loaded widths and control names may not be matched up yet.
            if (tbMgr == null || !tbMgr.Initialized || tbMgr.Loading)
                return;

            Control control = this.ExtraSharedProps.Control;

            if (control == null)
                return;

            // Vertical toolbars show the tool as a button, and dragging changes the layout
            // temporarily. In both cases the control width must not follow the tool width.
            if (this.IsVertical || this.IsToolbarBeingDragged)
                return;

            // use it to prevent reentrance
            this.ExtraSharedProps.SynchronizingWidth = true;

            // Worked example: the tool width is 150 and the caption needs 40 px (text 38 plus the
            // 2 px buffer). The control is set to 110 wide.
            int controlWidth = this.WidthResolved;

            // Passing Size.Empty as the control size means only the text, image and min/max
            // adjustments count. The result is the non-control part of the tool width.
            Size textSize = this.ToolForTextSize.CalculateLogicalSizeHelper(
                false, Size.Empty);

            controlWidth = controlWidth - textSize.Width;

            if (controlWidth !=
                control.Size.Width)
            {
                // The control may not accept the exact width, so the tool width is rebuilt from
                // the width the control actually took. Tool and control then stay consistent.
                control.Size = new Size(controlWidth, control.Size.Height);
                this.SetToolWidthHelper(control.Size.Width + textSize.Width);
            }

            this.ExtraSharedProps.SynchronizingWidth = false;
        }

        #endregion SynchronizeControlWidthFromTool

        #region SynchronizeToolWidthFromControl

        private void SynchronizeToolWidthFromControl()
        {
            // Skipped while a width synchronization is already running. This is what breaks the
            // Resize → tool width → control size loop.
            if (this.ExtraSharedProps.SynchronizingWidth)
                return;

            UltraToolbarsManager tbMgr = this.ToolbarsManager;

            if (tbMgr == null || !tbMgr.Initialized || tbMgr.Loading)
                return;

            Control control = this.ExtraSharedProps.Control;

            if (control == null)
                return;

            if (this.IsVertical || this.IsToolbarBeingDragged)
                return;

            // use it to prevent reentrance
            this.ExtraSharedProps.SynchronizingWidth = true;
            try
            {
                // We need to check our embedded text to see how big it is
                ControlContainerTool cctForTextSize = this.ToolForTextSize;

                // The width currently in effect is compared with the width the control's size now
                // implies. The tool width is written only when they differ, which avoids
                // property-change churn.
                int logicalWidth = cctForTextSize.CalculateWidthResolved(false);

                Size calcControlSize = cctForTextSize.CalculateLogicalSizeHelper(false);

                if (logicalWidth != calcControlSize.Width)
                {
                    this.SetToolWidthHelper(calcControlSize.Width);
                }
            }

            catch
            {
                // We should not throw from an event handler.
            }
            finally
            {
                this.ExtraSharedProps.SynchronizingWidth = false;
            }
        }

        #endregion SynchronizeToolWidthFromControl

        #region SynchronizeVisibleSetting
        /// <summary>
        /// Synchronizes the tool's visible setting based on the toolbar that
        /// it's associated with
        /// </summary>
        private void SynchronizeVisibleSetting()
        { 
            ControlContainerUtilities.SynchronizeVisibleSetting(this, this.ExtraSharedProps, typeof(UltraToolbarsDockArea), true);
        }
        #endregion //SynchronizeVisibleSetting

        #endregion Private Methods

        #region ToolBase Overrides

        #region AddMenuItems

        internal override void AddMenuItems(ToolBase tool, MenuItemsCollection menuItems, MenuItemBase[] oldMenuItems)
        {
            menuItems.Add(new ControlContainerToolMenuItem(tool));
        }

        #endregion // AddMenuItems

        #region CalculateLogicalSizeOfToolInstance

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override Size CalculateLogicalSizeOfToolInstance()
        {
            return this.CalculateLogicalSizeHelper(false);
        }

        #endregion CalculateLogicalSizeOfToolInstance

        #region CanSetDisplayStyle

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool CanSetDisplayStyle
        {
            get
            {
                return this.IsDesignMode;
            }
        }
        #endregion CanSetDisplayStyle

        #region CanSetToolWidth

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool CanSetToolWidth
        {
            get 
            {
                // Vertical toolbars never allow width changes, even in design mode, because the
                // tool is drawn as a button there.
                if (this.IsVertical)
                    return false;

                // if the toolbarsmanager is in design mode, allow the width setting
                UltraToolbarsManager toolbarsManager = this.ToolbarsManager;
                
                // Design mode always allows resizing. At run time it depends on CanSetWidth.
                if (toolbarsManager != null && toolbarsManager.IsDesignMode)
                    return true;
                
                return this.CanSetWidth;            
            }
        }
        #endregion CanSetToolWidth

        #region Clone

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override ToolBase Clone(bool cloneNewInstance)
        {
            ControlContainerTool tool = new ControlContainerTool(this.Key);
            tool.InitializeFrom(this, cloneNewInstance);
            return tool;
        }

        #endregion Clone

        #region DefaultAccessibleRole

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected override AccessibleRole DefaultAccessibleRole
        {
            get
            {
                // Since the control container tool wouldn't contain anything
                // with its focus rectangle, if its accessible role was set to
                // anything other than none it would get the focus rect.
                //
                return AccessibleRole.None;
            }
        }

        #endregion DefaultAccessibleRole

        #region DefaultAction

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected override string DefaultAction
        {
            get
            {
                return null;
            }
        }

        #endregion DefaultAction

        #region DefaultAllowMultipleInstances

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool DefaultAllowMultipleInstances
        {
            get { return false; }
        }

        #endregion DefaultAllowMultipleInstances

        #region DefaultImage

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override System.Drawing.Image DefaultImage
        {
            get
            {
                return null;
            }
        }

        #endregion DefaultImage

        #region DefaultInstanceDisplaysTextOnToolbars

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysTextOnToolbars
        {
            get { return false; }
        }

        #endregion DefaultInstanceDisplaysTextOnToolbars

        #region DefaultInstanceDisplaysImageOnToolbars

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysImageOnToolbars
        {
            get { return false; }
        }

        #endregion DefaultInstanceDisplaysImageOnToolbars

        #region DefaultMinimumSizeOnRibbon

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override RibbonToolSize DefaultMinimumSizeOnRibbon
        {
            get
            {
                return RibbonToolSize.Large;
            }
        }
        #endregion DefaultMinimumSizeOnRibbon

        #region DefaultPreferredSizeOnRibbon

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override RibbonToolSize DefaultPreferredSizeOnRibbon
        {
            get
            {
                return RibbonToolSize.Large;
            }
        }
        #endregion DefaultPreferredSizeOnRibbon

        #region GetImageRect

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override Rectangle GetImageRect()
        {
            ControlContainerToolUIElement uiElement = this.ToolBeingDisplayed.UIElement as ControlContainerToolUIElement;

            if (uiElement != null)
            {
                Rectangle imgRect = Rectangle.Empty;
                UIElement imgElem = uiElement.GetDescendant(typeof(ControlContainerToolUIElement.ToolImageUIElement));

                // The image rectangle is returned in screen coordinates. It stays empty when the
                // element has no image child.
                if (imgElem != null)
                    imgRect = imgElem.Control.RectangleToScreen(imgElem.Rect);

                return imgRect;
            }

            return base.GetImageRect();
        } 
        
        #endregion // GetImageRect

        #region GetMenuUIElement

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override UIElement GetMenuUIElement(ToolBase tool, UIElement parentElement, object menuItemContext)
        {
            return new ControlContainerToolMenuItemUIElement(parentElement, (MenuItemBase)menuItemContext);
        }

        #endregion GetMenuUIElement

        #region GetMenuUIElementType

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override Type GetMenuUIElementType()
        {
            return typeof(ControlContainerToolUIElement);
        }
        #endregion GetMenuUIElementType

        #region GetObjectData

        /// <summary>
        /// ISerializable override
        /// </summary>
        /// <param name="info">A <see cref="SerializationInfo"/> object containing the information required to serialize the <see cref="ControlContainerTool"/>.</param>
        /// <param name="context">A <see cref="StreamingContext"/> object containing the source and destination of the serialized stream associated with the <see cref="ControlContainerTool"/></param>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // save off the embedded control's width setting
            if (this.ShouldSerializeCanSetWidth())
                Shared.Serialization.Utils.SerializeProperty(info, "CanSetWidth", this.CanSetWidth);

            // Both branches write under the single "Control" key as a name string. The
            // deserializing constructor reads that key back into controlName.
            if (this.ShouldSerializeControl())
                Shared.Serialization.Utils.SerializeProperty(info, "Control", ToolbarsManagerUtilities.GetName(this.Control));
            else if (this.ShouldSerializeControlName())
                Shared.Serialization.Utils.SerializeProperty(info, "Control", this.ControlName);

            // Save off vertical display style if it is not the default value
            if (this.ShouldSerializeVerticalDisplayStyle())
                Shared.Serialization.Utils.SerializeProperty(info, "VerticalDisplayStyle", this.ExtraSharedProps.VerticalDisplayStyle);
        }

        #endregion GetObjectData

        #region GetRibbonToolUIElement

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            return this.GetControlContainerToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }

        #endregion GetRibbonToolUIElement

        #region GetRibbonToolUIElementType

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override Type GetRibbonToolUIElementType()
        {
            return typeof(ControlContainerToolUIElement);
        }
        #endregion GetRibbonToolUIElementType

        #region GetToolbarUIElement

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            // When vertical, the tool is drawn as a plain button with no control.
            // GetToolbarUIElementType below must return the matching element type.
            if (this.IsVertical)
                return this.GetToolbarButtonUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);

            return this.GetControlContainerToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }

        #endregion GetToolbarUIElement

        #region GetToolbarUIElementType

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override Type GetToolbarUIElementType()
        {
            if (this.IsVertical)
                return typeof(ButtonToolUIElement);

            return typeof(ControlContainerToolUIElement);
        }

        #endregion GetToolbarUIElementType

        #region Initialize

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void Initialize(ToolsCollectionBase parentCollection)
        {
            base.Initialize(parentCollection);

            // Deserialized values are copied into the shared props with the fields set directly.
            // That bypasses the property setters, so no modification check or property-change
            // notification fires during load.
            if (this.serializedProps != null)
            {
                this.ExtraSharedProps.canSetWidth = this.serializedProps.canSetWidth;
                this.ExtraSharedProps.verticalDisplayStyle = this.serializedProps.verticalDisplayStyle;

                // The holder is cleared so a later Initialize does not copy stale deserialized
                // values again.
                serializedProps = null;
            }

            // Width is synchronized only when a control was actually found for the cached name.
            // With no control there is nothing to size.
            if (ControlContainerUtilities.InitializeControl(this, this.controlName))
            {
                this.SynchronizeControlWidthFromTool();
            }
        }

        #endregion Initialize

        #region InitializeFrom

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            base.InitializeFrom(sourceTool, cloneNewInstance);

            ControlContainerTool srcControlContainer = sourceTool as ControlContainerTool;
            if (srcControlContainer == null)
                return;

            // A new instance cloned from an existing tool shares the same extra shared props, so
            // the values are copied only for a full copy of the tool.
            if (cloneNewInstance == false)
            {
                this.ExtraSharedProps.canSetWidth = srcControlContainer.ExtraSharedProps.CanSetWidth;
                this.ExtraSharedProps.verticalDisplayStyle = srcControlContainer.ExtraSharedProps.VerticalDisplayStyle;
                // The cached name is copied as well, so the copy can find the same control when it
                // is initialized.
                this.controlName = srcControlContainer.controlName;
            }
        }

        #endregion InitializeFrom

        #region InternalSetToolWithContainedControl

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void InternalSetToolWithContainedControl(ToolBase tool)
        {
            this.ExtraSharedProps.ToolWithControl = tool;
        }

        #endregion InternalSetToolWithContainedControl

        #region IsControlContainer

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        public override bool IsControlContainer
        {
            get { return true; }
        }

        #endregion IsControlContainer

        #region IsContainedControlShared

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool IsContainedControlShared
        {
            get { return true; }
        }

        #endregion IsContainedControlShared

        #region IsVisibleOnMenus

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool IsVisibleOnMenus
        {
            get { return false; }
        }

        #endregion IsVisibleOnMenus

        #region IsVisibleOnRibbonGroup

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool IsVisibleOnRibbonGroup
        {
            get { return true; }
        }

        #endregion IsVisibleOnRibbonGroup

        #region IsVisibleOnToolbar

        internal override bool IsVisibleOnToolbar(UltraToolbarBase toolbar)
        {
            // The tool is shown only on toolbars of type UltraToolbar, not on other
            // UltraToolbarBase kinds.
            return base.IsVisibleOnToolbar(toolbar) && toolbar is UltraToolbar;
        }
        #endregion //IsVisibleOnToolbar

        #region IsVisibleOnToolbars

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool IsVisibleOnToolbars
        {
            get
            {
                UltraToolbarsManager tbMgr = this.ToolbarsManager;

                // Without a manager, or in design mode, the tool is visible without a control. At
                // run time it is visible on toolbars only when a control is set.
                if (tbMgr == null || tbMgr.IsDesignMode || this.ExtraSharedProps.Control != null)
                    return true;

                return false;
            }
        }

        #endregion IsVisibleOnToolbars

        #region IsVisibleOnVerticalToolbars

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool IsVisibleOnVerticalToolbars
        {
            get
            {
                // Hide removes the tool from vertical toolbars. Any other style falls back to the
                // horizontal visibility rule.
                if (this.ExtraSharedProps.VerticalDisplayStyle == Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.Hide)
                    return false;

                return this.IsVisibleOnToolbars;
            }
        }

        #endregion IsVisibleOnVerticalToolbars

        #region MinimumSize

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get { return this.CalculateLogicalSizeHelper(true); }
        }

        #endregion MinimumSize

        #region OnActivate

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void OnActivate()
        {
            // Focus is moved only from the instance that actually hosts the control, and only when
            // focus is not already inside the control. That avoids stealing focus from a child
            // control.
            if (this.ExtraSharedProps.ToolWithControl == this.ToolBeingDisplayed &&
                this.Control != null && !this.Control.ContainsFocus)
            {
                // take focus onto this embedded control as long as
                // the focus is not already within this control
                Control parentControl = ToolbarsManagerUtilities.GetParent(this.Control);
                if (parentControl != null)
                {
                    IContainerControl containerControl = ToolbarsManagerUtilities.GetContainerControl(parentControl);
                    if (containerControl != null)
                        ToolbarsManagerUtilities.SetActiveControl(containerControl, this.Control);
                }
            }

            base.OnActivate();
        }

        #endregion OnActivate

        #region OnCustomizeModeBegin

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void OnCustomizeModeBegin()
        {
            this.ExtraSharedProps.OnCustomizeModeBegin();
        }

        #endregion OnCustomizeModeBegin

        #region OnCustomizeModeEnd

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void OnCustomizeModeEnd()
        {
            this.ExtraSharedProps.OnCustomizeModeEnd();
        }

        #endregion OnCustomizeModeEnd

        #region OnDeactivate

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void OnDeactivate()
        {
            // We need to force focus back to the popup container
            //
            Control control = this.Control;
            // When the control holds focus as the tool deactivates, focus goes back to the nearest
            // popup among its parents. Otherwise focus would stay on a control whose tool is no
            // longer active.
            if (control != null && control.Focused == true)
            {
                UIElement element = this.UIElement;
                if (element != null)
                {
                    Control parentControl = element.Control;

                    // The parent chain is walked upward and stops at the first popup. If none is
                    // found, focus is left alone.
                    while (parentControl != null)
                    {
                        PopupControlBase popup = parentControl as PopupControlBase;

                        if (popup != null)
                        {
                            popup.TakeFocus();
                            break;
                        }

                        parentControl = ToolbarsManagerUtilities.GetParent(parentControl);
                    }
                }
            }

            base.OnDeactivate();
        }

        #endregion OnDeactivate

        #region OnSubObjectPropChanged

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // When a property changes we need to resize the item.
            this.ResizePending = true;

            base.OnSubObjectPropChanged(propChange);

            this.SynchronizeVisibleSetting();

            // We may need to update our width in the 
            // control.
            //
            if (propChange.PropId is PropertyIds)
            {
                PropertyIds propId = (PropertyIds)propChange.PropId;

                switch (propId)
                {
                    // Only a width change pushes the tool's width into the control.
                    case PropertyIds.Width:
                        SynchronizeControlWidthFromTool();
                        break;
                }
            }
        }

        #endregion OnSubObjectPropChanged

        #region OnToolbarManagerDisposing

        internal override void OnToolbarManagerDisposing()
        {
            ControlContainerUtilities.OnToolbarManagerDisposing(this);

            base.OnToolbarManagerDisposing();
        }
        #endregion //OnToolbarManagerDisposing

        #region SyncControlAfterLoad

        internal override void SyncControlAfterLoad()
        {
            // Passing true lets the current control's name be adopted when none was cached. When
            // no control could be matched, only the base sync runs.
            if (!this.ExtraSharedProps.SyncControlWithName(true))
            {
                base.SyncControlAfterLoad();
                return;
            }

            // We need to sync the tool with the control
            // when we sync with the control
            //
            if (this.ToolWithContainedControl == null)
                this.ToolbarsManager.InternalSetToolWithControlHelper(null, this, null);

            base.SyncControlAfterLoad();
        }

        #endregion SyncControlAfterLoad

        #region OnVisibleChanged

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override void OnVisibleChanged()
        {
            this.SynchronizeVisibleSetting();
        }

        #endregion OnVisibleChanged

        #region ShouldSerializeWidthProperties

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override bool ShouldSerializeWidthProperties
        {
            get { return true; }
        }

        #endregion ShouldSerializeWidthProperties

        #region ToolWithContainedControl

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected internal override ToolBase ToolWithContainedControl
        {
            get { return this.ExtraSharedProps.ToolWithControl; }
        }

        #endregion ToolWithContainedControl

        #region UIRoleOnMenus

        /// <summary>
        /// Gets the UI role that is used during layout and rendering when the tool is displayed on a menu.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns the UI Role that is being used by the current tool as the structural role for the menu command in the current context. This value can be the following:
        /// <ul>
        /// <li><see cref="StyleUtils.Role.RibbonGroupItemControlContainer"/></li>
        /// </ul>
        /// </p>
        /// </remarks>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
        {
            get
            {
                // IsVisibleOnMenus is always false, so this getter always returns null.
                if (this.IsVisibleOnMenus)
                {
                    UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

                    if (tbMgr != null)
                        return StyleUtils.GetRole(tbMgr, StyleUtils.Role.RibbonGroupItemControlContainer);
                }

                return null;
            }
        }

        #endregion //UIRoleOnMenus

        #region UIRoleOnRibbonGroups

        /// <summary>
        /// Gets the <see cref="Infragistics.Win.AppStyling.UIRole"/> which defines how the tool should be drawn by the <see cref="UltraToolbarsManager"/> when it is on a RibbonGroup.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns the UI Role that is being used by the current tool as the structural role for the ribbon command in the current context. This value can be the following:
        /// <ul>
        /// <li><see cref="StyleUtils.Role.RibbonGroupItemControlContainer"/></li>
        /// </ul>
        /// </p>
        /// </remarks>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
        {
            get 
            {
                UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

                if (tbMgr != null)
                    return StyleUtils.GetRole(tbMgr, StyleUtils.Role.RibbonGroupItemControlContainer);

                return null;
            }
        }        

        #endregion //UIRoleOnRibbonGroups

        #region UIRoleOnToolbars

        /// <summary>
        /// Gets the <see cref="Infragistics.Win.AppStyling.UIRole"/> which defines how the tool should be drawn by the <see cref="UltraToolbarsManager"/> when it is on a standard UltraToolbar.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property returns the UI Role that is being used by the current tool as the structural role for the toolbar command in the current context. This value can be the following:
        /// <ul>
        /// <li><see cref="StyleUtils.Role.ToolbarItemVerticalControlContainer"/></li>
        /// <li><see cref="StyleUtils.Role.ToolbarItemControlContainer"/></li>
        /// </ul>
        /// </p>
        /// </remarks>
        public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
        {
            get 
            {
                UltraToolbarsManager tbMgr = this.ToolbarsManagerInControl;

                // Unlike the other role getters, this one passes the manager even when it is null.
                return StyleUtils.GetRole(tbMgr, this.IsVertical ? StyleUtils.Role.ToolbarItemControlContainer : StyleUtils.Role.ToolbarItemControlContainer);
            }
        }        

        #endregion //UIRoleOnToolbars

        #region ExtraSharedPropsCount

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int ExtraSharedPropsCount
        {
            // One extra slot is reserved for ControlContainerToolExtraSharedProps. It is looked up
            // at index base.ExtraSharedPropsCount.
            get { return base.ExtraSharedPropsCount + 1; }
        }

        #endregion // ExtraSharedPropsCount

        #region ExtraSharedProps

        private ControlContainerToolExtraSharedProps ExtraSharedProps
        {
            get
            {
                // The slot for this class's extra shared props comes right after the base class's
                // slots. ExtraSharedPropsCount reports one more slot to match.
                ControlContainerToolExtraSharedProps extraProps = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as ControlContainerToolExtraSharedProps;

                if (extraProps == null)
                {
                    // The props are created lazily and always owned by the root tool when there is
                    // one. Modification checks and property-change notifications then go through
                    // the root, for every instance.
                    if (this.SharedProps.RootTool != null)
                        extraProps = new ControlContainerToolExtraSharedProps(this.SharedProps.RootTool as ControlContainerTool);
                    else
                        extraProps = new ControlContainerToolExtraSharedProps(this);

                    this.SetExtraSharedProps(extraProps, base.ExtraSharedPropsCount);
                }

                return extraProps;
            }
        }

        #endregion //ExtraSharedProps

        #endregion ToolBase Overrides

        #endregion Methods

        #region UI Automation

        /// <summary>
        /// For Infragistics use only.
        /// </summary>
        protected override ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new ControlContainerToolUiaProviderStub(this);
        }

        /// <summary>
        /// Provides a type-safe UI Automation provider that represents an <see cref="ControlContainerTool"/> object. This class supports Infragistics infrastructure and is not intended to be used by client code.
        /// </summary>
        /// <threadsafety static="true" instance="false" />
        public class ControlContainerToolUiaProviderStub :
            ToolBaseUiaProviderStub
        {
            #region Constructor

            internal ControlContainerToolUiaProviderStub(ControlContainerTool tool)
                : base(tool)
            {
            }

            #endregion // Constructor

            #region Base Overrides

            /// <summary>
            /// Returns the control type of the tool.
            /// </summary>
            /// <returns>
            /// The <see cref="ControlType"/>.
            /// </returns>
            public override ControlType GetControlType()
            {
                return ControlType.Group;
            }

            #endregion // Base Overrides
        }

        #endregion // UI Automation

        #region ControlContainerToolConverter

        /// <summary>
        /// Type converter for the <see cref="ControlContainerTool"/> that supports creating an <see cref="InstanceDescriptor"/>.
        /// </summary>
        public class ControlContainerToolConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// Initializes a new <see cref="ControlContainerToolConverter"/>.
            /// </summary>
            public ControlContainerToolConverter()
            {
            }

            /// <summary>
            /// Returns whether the converter can convert to the specified type.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts the tool to the specified type.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The designer recreates the tool through the one-argument key constructor.
                    // The descriptor is marked incomplete, so the other properties are serialized
                    // separately.
                    ConstructorInfo constructor = typeof(ControlContainerTool).GetConstructor(new Type[] { typeof(string) });
                    ControlContainerTool tool = (ControlContainerTool)value;

                    return new InstanceDescriptor(constructor, new object[] { tool.Key }, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion ControlContainerToolConverter

        #region ControlContainerToolExtraSharedProps

        private class ControlContainerToolExtraSharedProps : SubObjectBase, IControlContainerExtraSharedProps
        {
            #region Constructor

            internal ControlContainerToolExtraSharedProps(ControlContainerTool owningTool) : base()
            {
                this.owningTool = owningTool;
            }

            #endregion Constructor

            #region Private Vars

            private ControlContainerTool owningTool;
            private Control control;
            private string controlName;
            private ToolBase toolWithControl;
            internal bool canSetWidth;

            private Point locationPreCustomize = new Point();
            private bool customizing = false;

            internal VerticalDisplayStyle verticalDisplayStyle;

            // use to prevent reentrance
            private bool synchronizingWidth;

            #endregion Private Vars

            #region Properties

            #region CanSetWidth

            internal bool CanSetWidth
            {
                get { return this.canSetWidth; }
                set
                {
                    // Setting the same value skips the modification check and the change
                    // notification.
                    if (value != this.canSetWidth)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.canSetWidth = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.CanSetWidth);
                    }
                }
            }
            #endregion CanSetWidth

            #region Control

            /// <summary>
            /// Gets or sets the Windows Forms control that the <see cref="ControlContainerTool"/> displays.
            /// </summary>
            public Control Control
            {
                get { return this.control; }
                set
                {
                    // Reassigning the same control is ignored. That avoids extra notifications and
                    // unhooking and re-hooking its events.
                    if (value != this.control)
                    {
                        this.owningTool.VerifyCanBeModified();

                        // clear the tool that references this container
                        if (this.owningTool.ToolWithContainedControl != null)
                            this.owningTool.ToolWithContainedControl.SetToolWithContainedControl(false, null);

                        this.control = value;
                        // The name is cached at the moment the control is set. Later name syncs
                        // compare against this value.
                        this.controlName = ToolbarsManagerUtilities.GetName(this.control);

                        // Get the associated tool
                        //
                        UltraToolbarsManager tbMgr = this.owningTool.ToolbarsManager;

                        // The control is linked to a tool only once the manager is initialized.
                        // During load this happens later, in SyncControlAfterLoad.
                        if (this.control != null && tbMgr != null && tbMgr.Initialized)
                            tbMgr.InternalSetToolWithControlHelper(this.owningTool.ToolWithContainedControl, this.owningTool.SharedProps.RootTool, null);

                        this.owningTool.CallNotifyPropChange(PropertyIds.Control);

                        // The Resize and Disposed handlers are moved to the new control after the
                        // change notification.
                        this.owningTool.OnControlSet();
                    }
                }
            }
            #endregion Control

            #region ControlName

            internal string ControlName
            {
                get
                {
                    // A live control's current name takes priority over the cached one, since the
                    // control may have been renamed after it was set.
                    if (this.control != null)
                        return ToolbarsManagerUtilities.GetName(this.control);

                    return this.controlName;
                }

                set
                {
                    // turn the empty string into null or we may not resync
                    // the control later on.
                    //
                    if (value != null && value.Length == 0)
                        value = null;

                    if (value != this.controlName)
                    {
                        this.owningTool.VerifyCanBeModified();

                        this.controlName = value;

                        // We can not trust Control.Name when the control has
                        // not been sited, therefore we cache the name ourselves
                        // and use it to find the control.
                        //
                        this.SyncControlWithName(false);
                    }
                }
            }
            #endregion ControlName

            #region SynchronizingWidth
            // use to prevent reentrance
            internal bool SynchronizingWidth
            {
                get
                {
                    return this.synchronizingWidth;
                }

                set
                {
                    this.synchronizingWidth = value;
                }
            }
            #endregion SynchronizingWidth

            #region VerticalDisplayStyle
            internal VerticalDisplayStyle VerticalDisplayStyle
            {
                get
                {
                    return this.verticalDisplayStyle;
                }

                set
                {
                    if (value != this.verticalDisplayStyle)
                    {
                        this.owningTool.VerifyCanBeModified();

                        // The value is checked only when it differs from the current one, and
                        // after the modification check. An undefined value throws without changing
                        // anything.
                        if (Enum.IsDefined(typeof(VerticalDisplayStyle), value) == false)
                            throw new System.ComponentModel.InvalidEnumArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_51"));

                        this.verticalDisplayStyle = value;

                        this.owningTool.CallNotifyPropChange(PropertyIds.VerticalDisplayStyle);
                    }
                }
            }

            #endregion VerticalDisplayStyle

            #region ToolWithControl

            internal ToolBase ToolWithControl
            {
                get
                {
                    if (null != this.toolWithControl)
                    {
                        // The tool with control is not returned when the
                        // control is not parented.
                        //
                        try
                        {
                            // A control that is not parented is treated as having no tool, even
                            // though the field is still set. Any exception while checking is
                            // ignored and the stored tool is returned.
                            if (this.Control.Parent == null)
                                return null;
                        }
                        catch
                        {
                        }
                    }

                    return this.toolWithControl;
                }

                set
                {
                    if (value != this.toolWithControl)
                    {
                        // The Enter handler belongs to the previous tool's underlying tool, so it
                        // is removed from that tool before the new one is stored.
                        if (null != toolWithControl)
                        {
                            ControlContainerTool controlContainerTool = this.toolWithControl.UnderlyingTool as ControlContainerTool;

                            if (null != controlContainerTool && null != this.control)
                                this.control.Enter -= new EventHandler(controlContainerTool.OnControlEnter);
                        }

                        this.toolWithControl = value;
                        if (null != toolWithControl)
                        {
                            ControlContainerTool controlContainerTool = this.toolWithControl.UnderlyingTool as ControlContainerTool;

                            // Only the tool that currently shows the control receives Enter, so
                            // focusing the control activates that tool.
                            if (null != controlContainerTool && null != this.control)
                                this.control.Enter += new EventHandler(controlContainerTool.OnControlEnter);
                        }
                    }
                }
            }
            #endregion ToolWithControl

            #endregion Properties

            #region Methods

            #region OnCustomizeModeBegin

            internal void OnCustomizeModeBegin()
            {
                // Repeated Begin calls are ignored. A second call would otherwise overwrite
                // locationPreCustomize with the parked location and lose the real one.
                if (this.customizing == true)
                    return;

                if (this.control != null)
                {
                    // The flag is set before the design-mode check. This keeps Begin and End
                    // paired even in design mode, where the control is left in place and no
                    // location is saved.
                    this.customizing = true;

                    if (this.owningTool.ToolbarsManager.IsDesignMode)
                        return;

                    this.locationPreCustomize = this.control.Location;
                    // Customize mode moves the control aside by parking it at a far negative
                    // location. The earlier location is kept in locationPreCustomize, so
                    // OnCustomizeModeEnd can put it back.
                    this.control.Location = new Point(-10000, -10000);
                }
            }
            #endregion //OnCustomizeModeBegin

            #region OnCustomizeModeEnd

            internal void OnCustomizeModeEnd()
            {
                // End does nothing unless Begin actually flagged customizing. That happens only
                // when a control was present, so an End with no matching Begin never moves the
                // control to a default Point.
                if (this.customizing == false)
                    return;

                // Set the flag
                this.customizing = false;

                // In design mode the control was never moved, so there is nothing to restore. The
                // flag is still cleared above so the next Begin runs.
                if (this.owningTool.ToolbarsManager.IsDesignMode)
                    return;

                if (this.control != null)
                    this.control.Location = this.locationPreCustomize;
            }
            #endregion //OnCustomizeModeEnd

            #region SyncControlWithName

            /// <summary>
            /// Verifies the control name and control instance are kept in sync. This is usually called
            /// after the control has been deserialized or if the control name has been specified when
            /// controls are sited).
            /// </summary>
            public bool SyncControlWithName(bool allowUpdateControlName)
            {
                // With no cached name, a call that allows name updates adopts the current
                // control's name. A strict call drops the control instead. Both cases report
                // success.
                if (this.controlName == null)
                {
                    if (allowUpdateControlName)
                    {
                        // if the container currently has a control then cache off
                        // its name so subsequent calls will be forced to find a
                        // control with that name
                        //
                        if (this.Control != null)
                            this.controlName = ToolbarsManagerUtilities.GetName(this.Control);
                    }
                    else
                        this.Control = null;

                    return true;
                }
                else
                {
                    // when the involved name hasn't changed, we can bail
                    if (null != this.control &&
                        ToolbarsManagerUtilities.GetName(this.control) == this.controlName)
                        return true;

                    UltraToolbarsManager tbMgr = this.owningTool.ToolbarsManager;

                    // The lookup runs only after the manager is initialized. Before that, the
                    // control is cleared and false is returned, so SyncControlAfterLoad falls
                    // through to the base behaviour.
                    if (null != tbMgr && tbMgr.Initialized)
                    {
                        Control control = tbMgr.GetControlFromName(this.controlName);

                        if (control != null)
                        {
                            this.Control = control;
                            return true;
                        }
                    }

                    // we were unable to find a control so null out the reference
                    //
                    this.Control = null;

                    return false;
                }
            }
            #endregion SyncControlWithName
            #endregion Methods
        }

        #endregion ControlContainerToolExtraSharedProps
    }
}
