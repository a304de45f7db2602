namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Drawing;
    using Infragistics.Shared;
    using Infragistics.Win;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters;

    using System.Reflection;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Win.UltraWinToolbars.Design;

    /// <summary>
    /// Provides an in-place editor for a <see cref="ToolBase"/>.
    /// </summary>
    /// <remarks>
    /// <p class="body">An <see cref="EditorToolBase"/> lets the user edit a value directly on a toolbar, menu or ribbon group through an embeddable editor.</p>
    /// <p class="body">For information on setting appearance properties for a tool, see <a href="Infragistics.Win.UltraWinToolbars.ToolBase.html">ToolBase</a>.</p>
    /// </remarks>
    [System.ComponentModel.TypeConverter(typeof(EditorToolBaseConverter))]
    [Serializable()]
    public abstract class EditorToolBase : ToolBase, ISerializable
    {
        #region Private Members

        private AccessibleObject editorAccessibleObject = null;

        #endregion Private Members

        #region Abstract Properties

        #region CanEditorDisplayVertical

        /// <summary>
        /// Returns true if editor can display itself vertically (in vertical toolbars).
        /// </summary>
        protected abstract bool CanEditorDisplayVertical
        {
            get;
        }

        #endregion //CanEditorDisplayVertical	

        #region Editor

        /// <summary>
        /// Returns the <see cref="EmbeddableEditorBase"/> object associated with the tool.
        /// </summary>
        protected internal override abstract EmbeddableEditorBase Editor
        {
            get;
        }


        #endregion //Editor

        #region EditValue

        /// <summary>
        /// Returns or sets the value being editted by this tool.
        /// </summary>
        protected internal override abstract object EditValue
        {
            get;
            set;
        }

        #endregion //EditValue	

        #region MinimumEditorExtent

        /// <summary>
        /// Returns the minimum width of the editor.
        /// </summary>
        protected abstract int MinimumEditorExtent
        {
            get;
        }

        #endregion //MinimumEditorExtent	

        #endregion Abstract Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditorToolBase"/> class with specific instance key.
        /// </summary>
        /// <param name="key">The key of the tool</param>
        protected EditorToolBase(string key) : base(key)
        {
        }

        /// <summary>
        /// De-serializes tool preferences.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected EditorToolBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion Constructors

        #region Base Overrides

        #region IsInEditMode

        /// <summary>
        /// Indicates whether the tool is currently in edit mode. 
        /// </summary>
        /// <remarks>
        /// <p class="body">Setting this property will also activate the tool.</p>
        /// </remarks>
        /// <seealso cref="EditorToolBase.CanEnterEditMode"/>
        /// <seealso cref="IsInEditMode"/>
        /// <seealso cref="ToolbarsManager.IsInEditMode"/>
        /// <seealso cref="EditorToolBase.EditorContext"/>
        /// <seealso cref="EditorToolBase.EnterEditMode()"/>
        /// <seealso cref="EditorToolBase.ExitEditMode()"/>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInEditMode
        {
            get { return IsToolInEditMode; }
            set
            {
                // Setting the same value is a no-op, so the editor check below and the enter or
                // exit calls happen only on an actual change.
                if (this.IsInEditMode != value)
                {
                    // This check also runs when leaving edit mode. An editor that cannot edit
                    // EditType therefore throws on any change of this property, not only when
                    // entering.
                    if (!this.Editor.CanEditType(this.EditType))
                        throw new InvalidOperationException(
                            "The tool's editor does not support entering edit mode.");

                    // Entering passes Unspecified as the source. Exiting passes false as the first
                    // argument, and both pass true as the last.
                    if (value)
                        this.EnterEditMode(EnterEditModeSource.Unspecified, true, true);
                    else
                        this.ExitEditMode(false, true);
                }
            }
        }

        #endregion //IsInEditMode		

        #region CanRaiseToolDoubleClick

        /// <summary>
        /// Returns true if double click on the tool should cause a ToolClick on the parent toolbar. Overriden by EditorToolBase's.
        /// </summary>
        protected internal virtual bool CanRaiseToolDoubleClick
        {
            get
            {
                // A double click is raised as a tool click only for tools on a toolbar that cannot
                // enter edit mode. When the tool can edit, the double click belongs to the editor.
                // Menus never raise it here.
                if ( this.OwnerIsToolbarInternal && ! this.CanEnterEditMode )
                    return this.EnabledResolved;

                return false;
            }
        }


        #endregion //CanRaiseToolDoubleClick	

        #region EditorContext

        /// <summary>
        /// An arbitary value that would be passed to the editor.
        /// </summary>
        internal object EditorContext
        {
            get
            {
                return this.ExtraSharedProps.EditorContext;
            }
            set
            {
                this.ExtraSharedProps.EditorContext = value;
            }
        }

        #endregion //EditorContext	

        #region AccessibleChildCount

        /// <summary>
        /// Returns the number of children of the accessibility object that is associated with this tool.
        /// Derived classes should override this.
        /// </summary>
        protected internal override int AccessibleChildCount
        {
            get
            {
                return 1;
            }
        }

        #endregion // AccessibleChildCount

        #region AccessibleValue

        /// <summary>
        /// Overriden. Returns the value (text) of the tool/menu as presented to the user.
        /// </summary>
        protected internal override string AccessibleValue
        {
            get
            {
                bool success;
                // Reading converts the value in two steps, owner to editor and then editor to
                // display, so assistive tools see the same text the editor shows. The second step
                // runs only if the first succeeded.
                object ret2 = this.Editor.GetDataFilteredDestinationValue( this.EditValue, 
                    ConversionDirection.OwnerToEditor, out success,
                    // Pass in the extra params.
                    // 
                    this.ToolbarsManager.EmbeddableEditorOwner, this );

				if ( success )
					ret2 = this.Editor.GetDataFilteredDestinationValue( ret2,
						ConversionDirection.EditorToDisplay, out success,
						// Pass in the extra params.
						// 
						this.ToolbarsManager.EmbeddableEditorOwner, this);

                // A failed conversion yields an empty string, but a null or DBNull result yields
                // null. Callers can therefore tell "could not convert" apart from "no value".
                if ( ! success )
                    return string.Empty;

                if ( null == ret2 || DBNull.Value == ret2 )
                    return null;

                return ret2.ToString( );
            }
            set
            {
				bool success;
				// Writing reverses the read path: display to editor, then editor to owner.
				object ret2 = this.Editor.GetDataFilteredDestinationValue( value, 
					ConversionDirection.DisplayToEditor, out success,
					// Pass in the extra params.
					// 
					this.ToolbarsManager.EmbeddableEditorOwner, this);

				if (success)
					ret2 = this.Editor.GetDataFilteredDestinationValue( ret2,
						ConversionDirection.EditorToOwner, out success,
						// Pass in the extra params.
						// 
						this.ToolbarsManager.EmbeddableEditorOwner, this);

                // Any failed step throws rather than storing a partly converted value, so
                // EditValue is left unchanged.
                if (!success)
                    throw new ArgumentException();

                this.EditValue = ret2;
            }
        }

        #endregion // AccessibleValue

        #region BringIntoViewOnKeyTipActivate

        internal override bool BringIntoViewOnKeyTipActivate
        {
            get { return true; }
        }

        #endregion // BringIntoViewOnKeyTipActivate

        #region ButtonStyle

        internal override UIElementButtonStyle ButtonStyle
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                if ( null != manager )
                {
                    switch ( manager.StyleResolved )
                    {
                        case ToolbarStyle.Office2007:
                            return UIElementButtonStyle.Office2007RibbonButton;

                        case ToolbarStyle.WindowsVista:
                            return UIElementButtonStyle.WindowsVistaButton;

                        case ToolbarStyle.ScenicRibbon:
                            return UIElementButtonStyle.ScenicRibbonButton;

                        case ToolbarStyle.Office2010:
                            return UIElementButtonStyle.Office2010Button;

                        case ToolbarStyle.Office2013:
                            return UIElementButtonStyle.Office2013Button;
                    }
                }

                return base.ButtonStyle;
            }
        }

        #endregion //ButtonStyle

        #region CalculateLogicalSizeOfToolInstance

        /// <summary>
        /// Calculates the borders and contents area of the tool.
        /// </summary>
        /// <returns>The rect that has enough space to show the tool. Rect's Top and Left will
        /// provide border extents.</returns>
        protected internal override System.Drawing.Size CalculateLogicalSizeOfToolInstance()
        {
            // Display the button if we are in a vertical toolbar and the editor controls
            // can't display themselves vertically.
            //
            if (this.IsVertical && !this.CanEditorDisplayVertical)
                return this.CalculateLogicalSizeOfToolInstanceAsButton();

            // Get the resolved appearance.
            //
            AppearanceData apd = new AppearanceData();
            AppearancePropFlags propFlags = AppearancePropFlags.FontName
                                          | AppearancePropFlags.Image
                                          | AppearancePropFlags.FontBold
                                          | AppearancePropFlags.FontItalic
                                          | AppearancePropFlags.FontUnderline
                                          | AppearancePropFlags.FontStrikeout
                                          | AppearancePropFlags.FontSize;

            this.ResolveAppearance(false, ref apd, ref propFlags, this.DrawAsActive, false);

            // Get default size of a tool
            //
            Size size = this.DefaultSize;

            // Get the caption text
            //
            String caption = this.CaptionResolved;

            Size captionSize;
            if (caption != null && caption.Length > 0 && InstanceDisplaysText)
                captionSize = MeasureString(ref apd, null, caption);
            else
            {
                // With no caption shown, "Wy" is measured only for a line height covering ascent
                // and descent. Its width is then zeroed so no caption space is added.
                captionSize = MeasureString(ref apd, null, "Wy");
                captionSize.Width = 0;
            }

            UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

            if (this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea)
            {
                // Add in caption size plus padding.
                //
                size.Width += captionSize.Width + 2 /* Padding */;
                // On menus, height is at least one caption line. Images are not measured here
                // because the menu lays those out itself.
                size.Height = Math.Max(captionSize.Height, size.Height);
            }
            else
            {
                Size imageSize = Size.Empty;

                if (this.InstanceDisplaysImage)
                {
                    Image image = apd.GetImage(this.ImageList);

                    if (image == null)
                        image = this.DefaultImage;

                    if (image != null)
                    {
                        imageSize = this.ImageSizeResolved;

                        // In a vertical toolbar the image is turned, so its width and height are
                        // swapped before padding is added.
                        if (this.IsVertical)
                            imageSize = new Size(imageSize.Height, imageSize.Width);

                        // This adds 4 pixels of padding around the image, and ribbon groups get
                        // one more pixel of width. For example, a 16x16 image becomes 20x20, or
                        // 21x20 on a ribbon group.
                        imageSize.Width += 4;
                        imageSize.Height += 4;

                        if (this.OwnerIsRibbonGroup)
                            imageSize.Width += 1;
                    }
                }


                if (caption != null && caption.Length > 0 && InstanceDisplaysText)
                    size.Width += captionSize.Width + 2 /* Padding */;

                size.Width += imageSize.Width;
                // Height is 4 plus the tallest of caption, image and default height, plus a style
                // margin of 2 for non-Office2000 styles or 3 otherwise. For example, with a
                // tallest part of 20 the result is 26 or 27, before touch-mode scaling.
                size.Height = 4 + Math.Max(captionSize.Height, Math.Max(imageSize.Height, size.Height));

                if (toolbarsManager.IsNonOffice2000Style)
                    size.Height += 2;
                else
                    size.Height += 3;
            }

            // Touch-mode scaling is applied last, after all padding, so that the padding is scaled
            // too.
            size = toolbarsManager.AdjustSizeForTouchMode(size, false);
            return size;
        }

        #endregion //CalculateLogicalSizeOfToolInstance	
    
        #region CanActivate

        /// <summary>
        /// Indicates whether a tool can be activated.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool CanActivate
        {
            get
            {
                // A tool that cannot enter edit mode cannot be activated, even when the base would
                // allow it.
                if ( base.CanActivate )
                    return this.CanEnterEditMode;

                return false;
            }
        }

        #endregion //CanActivate	
    
        #region CanSetDisplayStyle

        /// <summary>
        /// Indicates whether the property is settable.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected internal override bool CanSetDisplayStyle
        {
            get { return this.IsDesignMode; }
        }

        #endregion //CanSetDisplayStyle	

        #region CanSetToolWidth

        /// <summary>
        /// Returns true if the tool width can be set in the current context.
        /// </summary>
        protected internal override bool CanSetToolWidth
        {
            get
            {
                // Not settable if vertical and the embeddable editor styling doesn't support
                // display vertically.
                //
                if (this.IsVertical && !this.CanEditorDisplayVertical)
                    return false;

                return true;
            }
        }

        #endregion //CanSetToolWidth	

        #region Clone

        /// <summary>
        /// Creates and returns a copy of the current instance.
        /// </summary>
		/// <param name="cloneNewInstance">If true, a new instance of the source will be created.</param>
        /// <returns>A copy of the instance.</returns>
		protected internal override ToolBase Clone( bool cloneNewInstance )
        {
            // Clones are built through the public constructor that takes only the key, the same
            // one the design-time converter emits. A derived tool without a public (string)
            // constructor makes Activator.CreateInstance throw. State beyond the key is carried
            // over only by InitializeFrom, not by the constructor.
            EditorToolBase newInstance = Activator.CreateInstance(this.GetType(), 
                                                  BindingFlags.Instance | BindingFlags.Public,
                                                  null,
                                                  new object[]{ this.Key },
                                                  null)
                                                  as EditorToolBase;

			// InitializeFrom copies the source's settings onto the new instance; cloneNewInstance
			// is passed through unchanged so the base decides what a new instance means.
			newInstance.InitializeFrom( this, cloneNewInstance );
            return newInstance;
        }

        #endregion //Clone

        #region DeactivateParentContainersOnKeyTipActivate

        internal override bool DeactivateParentContainersOnKeyTipActivate
        {
            get { return false; }
        }

        #endregion // DeactivateParentContainersOnKeyTipActivate

        #region DefaultImage

        /// <summary>
        /// Returns the default image is none specified.
        /// </summary>
        protected internal override System.Drawing.Image DefaultImage
        {
            get
            {
                return null;
            }
        }

        #endregion //DefaultImage

        #region DefaultInstanceDisplaysTextOnToolbars

        /// <summary>
        /// Returns whether instances will display text if InstanceDisplaysText is not set to Default.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysTextOnToolbars
        {
            get
            {
                // Display the button if we are in a vertical toolbar and the editor controls
                // can't display themselves vertically.
                //
                if (this.IsVertical && !this.CanEditorDisplayVertical)
                    return base.DefaultInstanceDisplaysTextOnToolbars;

                return false;
            }
        }

        #endregion //DefaultInstanceDisplaysTextOnToolbars	

		#region DefaultInstanceDisplaysImageOnToolbars

		/// <summary>
        /// Returns whether instances will display image if InstanceDisplaysImage is not set to Default.
        /// </summary>
        protected internal override bool DefaultInstanceDisplaysImageOnToolbars
        {
            get
            {
                // Display the button if we are in a vertical toolbar and the editor controls
                // can't display themselves vertically.
                //
                if (this.IsVertical && !this.CanEditorDisplayVertical)
                    return base.DefaultInstanceDisplaysImageOnToolbars;

                return false;
            }
        }

		#endregion // DefaultInstanceDisplaysImageOnToolbars

        #region GetAccessibleChild

        /// <summary>
        /// Returns the specified child object for accessibility purposes. Derived classes
        /// must override this.
        /// </summary>
        /// <param name="index">Index of the accessible object child that needs to be retrieved.</param>
        /// <returns>Child accessible object.</returns>
        protected internal override AccessibleObject GetAccessibleChild(int index)
        {
            // Index 0 is the editor, matching AccessibleChildCount of 1. Every other index returns
            // null.
            if ( 0 == index )
            {
                ToolBase tool = this.ToolBeingDisplayed;

                // The cached accessible object is rebuilt when the displayed tool's accessible
                // object is no longer its parent. This happens, for example, when a different
                // instance becomes the tool being displayed. Without this check, accessibility
                // clients would walk to a stale parent.
                if (this.editorAccessibleObject == null ||
                    (this.editorAccessibleObject.Parent != tool.AccessibilityObject))
                {
                   this.editorAccessibleObject = this.Editor.CreateAccessibilityInstance(
                        tool.AccessibilityObject,
                        this.ToolbarsManagerInControl.EmbeddableEditorOwner, tool);
                }

                return this.editorAccessibleObject;
            }

            return null;
        }

        #endregion // GetAccessibleChild

        #region GetImageRect

        /// <summary>
        /// Used for getting the rect of the tool's image.
        /// </summary>
        /// <returns></returns>
        protected internal override Rectangle GetImageRect()
        {
			// Since we are fetching the img rect from the editor tool in edit mode, there is
			// no need to display the image in edit mode. The image will be cut off in the
			// edit mode since editor element is bigger than the image element. Here we just
			// return the image element's rect.
			// 
			// ------------------------------------------------------------------------------
			EditorToolBaseUIElement editorToolBaseUIElement = this.ToolBeingDisplayed.UIElement as EditorToolBaseUIElement;
			if ( null != editorToolBaseUIElement )
			{
				Rectangle rectImage = Rectangle.Empty;
				UIElement imageUIElement = editorToolBaseUIElement.GetDescendant( typeof( EditorToolBaseUIElement.EditorToolImageUIElement ) );
				if ( null != imageUIElement )
					rectImage = imageUIElement.Control.RectangleToScreen( imageUIElement.Rect );

				return rectImage;
			}
			// ------------------------------------------------------------------------------
			
			return base.GetImageRect();
        }
        #endregion //GetImageRect


        #region GetRibbonToolUIElement

        /// <summary>
        /// Returns the element for the tool.
        /// </summary>
        protected internal override UIElement GetRibbonToolUIElement(ToolBase tool, UIElement parent, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {

            return GetToolUIElement(tool, parent, previousElement, drawAsActive, drawAsPressed);

        }

        #endregion // GetRibbonToolUIElement

        #region GetRibbonToolUIElementType

        /// <summary>
        /// Returns the element type the tool returns from GetLabelUIElement
        /// </summary>
        protected internal override Type GetRibbonToolUIElementType()
        {
            return typeof(EditorToolBaseUIElement);
        }

        #endregion // GetRibbonToolUIElementType

        #region GetToolbarUIElement

        /// <summary>
        /// Returns the UI element for the specified tool. Used when the owner of the tool is a toolbar (not menu/popup).
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="parentElement"></param>
        /// <param name="previousElement"></param>
        /// <param name="drawAsActive"></param>
        /// <param name="drawAsPressed"></param>
        /// <returns></returns>
        protected internal override UIElement GetToolbarUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            // If we are in a vertical toolbar and the editor doesn't display itself vertically, 
            // then display the tool as a button.  This is an issue because we cannot know
            // in advance whether our text (caption) will fit within the vertical toolbar, and
            // we have no way of repositioning the text within the editor.
            //
            if (this.IsVertical && !this.CanEditorDisplayVertical)
                return GetToolbarButtonUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);


            // Layout as an editor requires an owning toolbar. A missing one is treated as invalid
            // state rather than falling back to a button.
            UltraToolbarBase owningToolbar = this.OwningToolbarInternal;
            if (owningToolbar == null)
            {
                throw new InvalidOperationException(SR.GetString("LE_V2_Exception_1"));
            }

            return GetToolUIElement(tool, parentElement, previousElement, drawAsActive, drawAsPressed);
        }

        #endregion // GetToolbarUIElement

        #region GetToolUIElement

        private static UIElement GetToolUIElement(ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed)
        {
            EditorToolBaseUIElement editToolBaseElement = null;

            // The previous element is reused only when its exact type is EditorToolBaseUIElement,
            // so derived element types are always replaced.
            if (previousElement != null && previousElement.GetType() == typeof(EditorToolBaseUIElement))
                editToolBaseElement = previousElement as EditorToolBaseUIElement;

            // Reuse the previous element only if it belongs to the same parent.
            //
            if (editToolBaseElement == null || editToolBaseElement.Parent != parentElement)
                editToolBaseElement = new EditorToolBaseUIElement(parentElement, tool);
            else
                editToolBaseElement.InitializeElement(tool);

            return editToolBaseElement;
        }

        #endregion // GetToolUIElement

        #region GetToolbarUIElementType

        /// <summary>
        /// Returns the element type the tool returns from GetLabelUIElement
        /// </summary>
        protected internal override Type GetToolbarUIElementType()
        {
            if (this.IsVertical && !this.CanEditorDisplayVertical)
                return typeof(ButtonToolUIElement);

            return typeof(EditorToolBaseUIElement);
        }

        #endregion // GetToolbarUIElementType

        #region IsVisibleOnRibbonGroup

        /// <summary>
        /// Returns true if this instance is visible on ribbon's group according to its settings.
        /// </summary>
        protected internal override bool IsVisibleOnRibbonGroup
        {
            get { return true; }
        }

        #endregion // IsVisibleOnRibbonGroup

        #region MinimumSize

        /// <summary>
        /// Returns the minimum width and height of this tool.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Size MinimumSize
        {
            get
            {
                // Display the button if we are in a vertical toolbar and the editor controls
                // can't display themselves vertically.
                //
                if (this.IsVertical && !this.CanEditorDisplayVertical)
                    return this.CalculateLogicalSizeOfToolInstanceAsButton();

                // On a toolbar without text, the base minimum is used. The editor extent is not
                // added in that case.
                if (this.OwnerIsToolbarInternal &&
                    this.OwningToolbarInternal != null &&
                    !this.InstanceDisplaysText)
                    return base.MinimumSize;


                AppearanceData appearance = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.FontData;

                // Get the resolved appearance.
                //
                this.ResolveAppearance(true, ref appearance, ref flags, this.DrawAsActive, this.IsPressed);

                Size size = Size.Empty;

                // Get the caption text
                //
                string caption = this.CaptionResolved;
                Size captionSize;

                if (null != caption && caption.Length > 0)
                    captionSize = MeasureString(ref appearance, null, caption);
                else
                {
                    // Measured only for line height; the width is cleared so an empty caption adds
                    // nothing.
                    captionSize = MeasureString(ref appearance, null, "Wy");
                    captionSize.Width = 0;
                }

                // Menus and the application menu always reserve caption width even when text
                // display is off, because they show the caption beside the editor.
                if (this.InstanceDisplaysText || OwnerIsMenu || OwnerIsApplicationMenuArea)
                    size.Width += captionSize.Width + 2 /* Padding */;
                size.Height = captionSize.Height;
                // The editor's own minimum width is added after the caption. For example, a
                // 40-pixel caption plus 2 padding plus a 60-pixel minimum extent gives 102.
                size.Width += this.MinimumEditorExtent;

                return size;
            }
        }

        #endregion //MinimumSize

        #region OnShortcutKeyPressed

        /// <summary>
        /// <para>Overriden. Called when the shortcut key associated with the tool is pressed when the toolbar is not in edit mode.</para>
        /// </summary>
        protected internal override void OnShortcutKeyPressed()
        {
            if ( this.EnabledResolved && null != this.SharedProps && this.Editor.CanEditType( this.EditType ) )
            {
                ToolBase toolBeingDisplayed = this.ToolBeingDisplayed;

                // If the tool being displayed is not embedded, then activate it.
                if ( ! toolBeingDisplayed.IsRootTool && toolBeingDisplayed.VisibleResolved )
                {
                    toolBeingDisplayed.BringIntoView( );
                    this.IsInEditMode = true;
                    return;
                }

                // Get the first editted tool that is visible.
                EditorToolBase embeddableTool = this.GetFirstVisibleToolInstanceAndBringIntoView() as EditorToolBase;
                // If no visible instance exists, or edit mode is unavailable, the base shortcut
                // handling runs instead.
                if (null != embeddableTool )
                {
                    embeddableTool.IsInEditMode = true;
                    return;
                }
            }

            base.OnShortcutKeyPressed( );
        }

        #endregion //OnShortcutKeyPressed	
    
        #region ResolveAppearancePhase

        protected override void ResolveAppearancePhase( ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
        {
			// We need to allow the appearance for the background of the textbox to be resolved from the 
			// appearance resolver so that we can change the background color (applying the Active appearance
			// when appropriate).  We would do this by setting the Back2, etc. flags.  To do that we
			// first save the requested settings for the following flags so that we can restore them since
			// they will be removed by the base class.
			// pre-resolved requested props
			AppearancePropFlags old = 0;
			// Only edit-area passes past the first phase are adjusted. Phase 0 and non-edit-area
			// passes go through to the base with the requested flags untouched, so old stays 0 and
			// the restore below changes nothing.
			if (phaseInfo.EditArea && phaseInfo.Phase != 0)
			{
				// Captures only those back-color flags that the caller actually requested. Flags
				// that were not requested are never added back after the base call.
				old = (AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientAlignment) & requestedProps;

				// these are the ones we need to remove since otherwise the base class will assume its been
				// resolved and return prematurely since we don't actually set the value onto the param appearance
				// object (we set the actual value on the VisualElement.)
				requestedProps &= ~old;
			}

			base.ResolveAppearancePhase( ref phaseInfo, ref appearance, ref requestedProps );

			// Since we were hacking around the base class functionality, we now need to
			// put the old flags back so that the textbox element can resolve them properly.
			requestedProps |= old;
		}

		// We need to take the same hackaround that we do above in ResolveAppearancePhase even for the 
        // defaults pass.
		internal override void ResolveAppearancePhaseDefaults(ref ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			AppearancePropFlags old = 0;
			if (phaseInfo.EditArea && phaseInfo.Phase != 0)
			{
				// Here we need to save the items that the base class should not set, which are the same as
				// we use above in the ResolveAppearancePhase method.
				switch (phaseInfo.Manager.StyleResolved)
				{
					case ToolbarStyle.Office2007:
					case ToolbarStyle.ScenicRibbon:
					case ToolbarStyle.Office2010:
					case ToolbarStyle.Office2013:
						old = (AppearancePropFlags.BackColor | AppearancePropFlags.ForeColor | AppearancePropFlags.BorderColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle) & requestedProps;
						break;
					default:
						old = (AppearancePropFlags.BackColor | AppearancePropFlags.BackGradientAlignment) & requestedProps;
						break;
				}

				requestedProps &= ~old;
			}

			base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
			
			// Restores exactly the flags removed above, so the caller's requested set is unchanged
			// on return apart from what the base itself cleared.
			requestedProps |= old;
		}

        #endregion // ResolveAppearancePhase

        #region ShouldSerializeWidthProperties

        /// <summary>
        /// Returns false if tool can't be resized, true otherwise.
        /// </summary>
        protected internal override bool ShouldSerializeWidthProperties
        {
            get { return true; }
        }


        #endregion //ShouldSerializeWidthProperties	

		#region GetImageArea

		protected internal override Rectangle GetImageArea()
		{
			UIElement toolElement = this.ToolBeingDisplayed.UIElement;
			// With no element yet created, an empty rectangle is returned instead of asking the
			// base.
			if (toolElement == null)
				return Rectangle.Empty;

			UIElement imageUIElement = toolElement.GetDescendant(typeof(ImageUIElement));
			if (imageUIElement != null)
				return imageUIElement.Rect;

			return base.GetImageArea();
		}

		#endregion // GetImageArea

		#region GetTextArea

		protected internal override Rectangle GetTextArea()
		{
			UIElement toolElement = this.ToolBeingDisplayed.UIElement;
			if (toolElement == null)
				return Rectangle.Empty;

			UIElement textUIElement = toolElement.GetDescendant(typeof(TextUIElement));
			if (textUIElement != null)
				return textUIElement.Rect;

			return base.GetTextArea();
		}

		#endregion //GetTextArea

        #endregion //Base Overrides	
    
        #region Interfaces

        #region ISerializable


        // Implemented ISerializable interface.
        #region GetObjectData

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        void System.Runtime.Serialization.ISerializable.GetObjectData ( SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info,context);
        }
        #endregion  // GetObjectData

		#endregion //ISerializable
	
        #endregion Interfaces

        #region ExtraSharedPropsCount
        
        /// <summary>
        /// Returns the number of extra shared props.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override int ExtraSharedPropsCount
        {
            // This class claims one extra shared-props slot just past the base's slots. Derived
            // classes must add on top of this count so the slots do not overlap.
            get { return base.ExtraSharedPropsCount + 1; }
        }

        #endregion // ExtraSharedPropsCount	

        #region ExtraSharedProps

        private EditorToolBaseExtraSharedProps ExtraSharedProps
        {
            get
            {
                // The slot is created lazily on first access, so reading EditorContext on a fresh
                // tool allocates it.
                EditorToolBaseExtraSharedProps extraSharedProps = (EditorToolBaseExtraSharedProps)this.GetExtraSharedProps(base.ExtraSharedPropsCount);

                if (null == extraSharedProps)
                {
                    extraSharedProps = new EditorToolBaseExtraSharedProps();
                    this.SetExtraSharedProps(extraSharedProps, base.ExtraSharedPropsCount);
                }

                return extraSharedProps;
            }
        }

        #endregion // ExtraSharedProps

        #region EditorToolBaseConverter

        private class EditorToolBaseExtraSharedProps : Infragistics.Shared.SubObjectBase
        {
            #region Private Members

            private object editorContext;

            #endregion // Private Members

            #region Constructor

            internal EditorToolBaseExtraSharedProps( )
            {
            }

            #endregion // Constructor

            #region EditorContext

            internal object EditorContext
            {
                get
                {
                    return this.editorContext;
                }
                set
                {
                    this.editorContext = value;
                }
            }

            #endregion // EditorContext 
        }

        /// <summary>
        /// Converter that handles the serialization of UltraToolbar's tools.
        /// </summary>
        public class EditorToolBaseConverter : ExpandableObjectConverter
        {
            #region CanConvertTo

            public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    return true;
                }
                return base.CanConvertTo(context, destinationType);
            }

            #endregion // CanConvertTo

            #region ConvertTo

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
					// The designer recreates tools through the (string key) constructor, so every
					// derived type needs one. Without it, constructorInfo is null and the
					// InstanceDescriptor cannot be built.
					ConstructorInfo constructorInfo = value.GetType().GetConstructor(new Type[] { typeof(string) });
					EditorToolBase toolBase = (EditorToolBase)value;

                    return new InstanceDescriptor(constructorInfo,
						new object[] { toolBase.Key }, false);
                }
                return base.ConvertTo(context, culture, value, destinationType);

            }
        
            #endregion // ConvertTo
        }
        #endregion // EditorToolBaseConverter

        #region CreateUIAutomationStub

        protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
        {
            return new EditorToolBaseUiaProviderStub(this);
        }

        #endregion // CreateUIAutomationStub

        #region EditorToolBaseUiaProviderStub Class

        /// <summary>
        /// An object that creates UIAutomation providers for an <see cref="EditorToolBase"/>.
        /// </summary>
        public class EditorToolBaseUiaProviderStub : ToolBaseUiaProviderStub
        {
            #region Member Variables

            private EmbeddableEditorBase.EmbeddableEditorUIAProviderStub editorUIAProviderStub;

            #endregion Member Variables

            #region Constructor



            /// <summary>
            /// Initializes a new <see cref="EditorToolBaseUiaProviderStub"/>.
            /// </summary>
            /// <param name="tool">The tool for which the UIAutomation provider will be created.</param>
            internal EditorToolBaseUiaProviderStub(EditorToolBase tool)
                : base(tool)
            {
            }

            #endregion Constructor

            #region Base Class Overrides

            #region GetControlType

            /// <summary>
            /// Retrieves an identifier that indicates the type of control represented by this stub.
            /// </summary>
            /// <returns>Returns the control type reported by the editor's provider stub.</returns>
            public override System.Windows.Automation.ControlType GetControlType()
            {
                // This goes through the editor stub without a null check, unlike GetFirstChild, so
                // it depends on the editor creating a provider.
                return this.EditorUIAProviderStub.GetControlType();
            }

            #endregion // GetControlType

            #region GetFirstChild

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetFirstChild()
            {
                if (this.EditorUIAProviderStub != null)
                    return this.EditorUIAProviderStub.Provider;

                return null;
            }

            #endregion // GetFirstChild

            #region GetIsPassword

            /// <summary>
            /// This property indicates whether the editor is a password editor.
            /// </summary>
            /// <returns>Returns true if the tool is a password tool.</returns>
            public override bool GetIsPassword()
            {
                return this.EditorUIAProviderStub.GetIsPassword();
            }

            #endregion // GetIsPassword

            #region GetLastChild

            public override System.Windows.Automation.Provider.IRawElementProviderFragment GetLastChild()
            {
                // The editor provider is the only child, so the first and last child are the same.
                return this.GetFirstChild();
            }

            #endregion // GetLastChild

            #region GetProviderFromPoint

            internal override System.Windows.Automation.Provider.IRawElementProviderFragment GetProviderFromPoint(System.Drawing.Point clientPoint)
            {
                return this.EditorUIAProviderStub.ElementProviderFromPoint(clientPoint);
            }

            #endregion // GetProviderFromPoint

            #endregion // Base Class Overrides

            #region Properties

            #region EditorUIAProviderStub

            internal EmbeddableEditorBase.EmbeddableEditorUIAProviderStub EditorUIAProviderStub
            {
                get
                {
                    System.Windows.Automation.Provider.IRawElementProviderFragmentRoot fragmentRoot = this.GetFragmentRoot();

                    // The editor's provider is rebuilt whenever the fragment root changes, so it
                    // always belongs to the current automation tree.
                    if (editorUIAProviderStub == null ||
                        editorUIAProviderStub.GetFragmentRoot() != fragmentRoot)
                    {
                        EmbeddableEditorBase editor = this.EditorTool.Editor;
						Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub editorFragmentRootStub = Infragistics.Win.UIAutomation.Utilities.GetStub(fragmentRoot) as Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub;
                        EmbeddableEditorOwnerBase editorOwner = this.Tool.ToolbarsManager.EmbeddableEditorOwner;
                        object context = this;

						this.editorUIAProviderStub = editor.CreateUIAutomationProvider(this, editorFragmentRootStub, editorOwner, context);
                    }

                    return editorUIAProviderStub;
                }
            }

            #endregion EditorUIAProviderStub

            #region EditorTool

            private EditorToolBase EditorTool
            {
                get
                {
                    return this.Context as EditorToolBase;
                }
            }

            #endregion EditorTool

            #endregion Properties
        }
        #endregion // EditorToolBaseUiaProviderStub
    }
}
