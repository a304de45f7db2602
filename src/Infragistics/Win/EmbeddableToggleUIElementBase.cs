using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Infragistics.Shared;
using System.Security.Permissions;
using System.Drawing.Imaging;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win
{
	#region EmbeddableToggleUIElementBase

	/// <summary>
	/// Abstract base class used to represent toggle editors (CheckBox and RadioButton) with additional implementation to ensure that 
	/// the subline CheckBox/RadioButton functionality is synchronized with the Owner.CurrentCheckState.
	/// </summary>
	public class EmbeddableToggleUIElementBase : EmbeddableUIElementBase
	{
		private CheckEditorCheckBoxUIElement checkElement                           = null;
		private CheckEditorImageAndTextButtonUIElement stateButtonElement           = null;
		private CustomToggleButton customButtonElement                              = null;

        // cache roles
		private UIRole cachedCheckEditorRole												= null;
		private UIRole cachedCheckEditorWithButtonRole										= null;

		private GlyphType glyphType = GlyphType.CheckBox;

		/// <summary>
		/// Initializes a new instance of the <see cref="EmbeddableToggleUIElementBase"/> class.
		/// </summary>
		/// <param name="parentElement">The parent Ui element.</param>
		/// <param name="owner">The embeddable editor object which uses this element.</param>
		/// <param name="editor">The editor which uses this element.</param>
		/// <param name="ownerContext">A context argument to be passed to the owner when requesting information about the instances being represented by this element.</param>
		/// <param name="includeEditElements">Set to true if edit elements should be included.</param>
		/// <param name="reserveSpaceForEditElements">Set to true if space should be reserved even if not included.</param>
		/// <param name="drawOuterBorders">Set to true if borders are to be drawn.</param>
		/// <param name="isToolTip">true if this element is representing a tooltip.</param>
		/// <param name="glyphType">Indicates the glyph type.</param>
		public EmbeddableToggleUIElementBase( UIElement parentElement, 
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, 
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip,
            GlyphType glyphType ) 
			: 
			base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
			this.glyphType = glyphType;		
		}

		#region Overrides

		/// <summary>
		/// Called to draw the focus rectangle.
		/// </summary>
		/// <param name="drawParams">The draw params to use when drawing the focus rect.</param>
		protected override void DrawFocus( ref UIElementDrawParams drawParams )
		{			
			Rectangle checkArea = new Rectangle();

			// For Check style the focus rectangle surrounds only the text area of the check
			// element. For Button style it is drawn 3 pixels inside the borders on every side, so
			// a 100x20 area becomes 94x14.
			switch ( this.ToggleEditorBase.Style )
			{
				case EditCheckStyle.Check:
				{
					checkArea = this.checkElement.TextArea;
					break;
				}

				case EditCheckStyle.Button:
				{
					checkArea = this.RectInsideBorders;
					checkArea.Inflate( -3, -3 );
					break;
				}

				default:
				{
					checkArea = this.RectInsideBorders;
					break;
				}
			}
			drawParams.DrawFocusRectangle( checkArea );
		}

		/// <summary>
		/// Returns a boolean determining if the element is focused.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get { return this.Editor.Focused; }
		}

		/// <summary>
		/// Called to initialize the appearance to be used when drawing.
		/// </summary>
		/// <param name="appearance">The appearance structure.</param>
		/// <param name="requestedProps">An enumeration of what the draw code requires</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.ResolveAppearance( ref appearance, ref requestedProps );
		}

		#endregion //Overrides
		#region UIRole
		
		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> for this element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			// The role depends on both the glyph type and the editor style. Button style uses the
			// "WithButton" role and every other style uses the plain role. Each role is cached in
			// its own field, so a change of style picks the other cached role instead of reusing a
			// stale one.
			get
			{
				ToggleEditorBase toggleEditor = this.ToggleEditorBase;

				switch ( this.glyphType )
				{
					case GlyphType.RadioButton:
					{
						ResolutionOrderInfo order;
						return toggleEditor.Style != EditCheckStyle.Button 
							? StyleUtilities.GetCachedRoleHelper(ref cachedCheckEditorRole, this.Owner, this.OwnerContext, "RadioButtonEditor", out order)
							: StyleUtilities.GetCachedRoleHelper(ref cachedCheckEditorWithButtonRole, this.Owner, this.OwnerContext, "RadioButtonEditorWithButton", out order);
					}
					default:
					{
            ResolutionOrderInfo order;
						return toggleEditor.Style != EditCheckStyle.Button 
							? StyleUtilities.GetCachedRoleHelper(ref cachedCheckEditorRole, this.Owner, this.OwnerContext, "CheckEditor", out order )
							: StyleUtilities.GetCachedRoleHelper(ref cachedCheckEditorWithButtonRole, this.Owner, this.OwnerContext, "CheckEditorWithButton", out order );
					}
				}
			}
		} 
		#endregion //UIRole

		#region ResolveAppearance
		
		/// <summary>
		/// Resolves the appearance for the current check state in layers. While in edit mode the
		/// editor's own check state is used, otherwise the owner's value. The resolution order
		/// decides whether the style role is applied before the control settings, after them, or
		/// both.
		/// </summary>
		internal void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ToggleEditorBase toggleEditor = this.ToggleEditorBase;

			CheckState checkState = this.IsInEditMode 
				? toggleEditor.CheckState
				: this.GetOwnerCheckState( );

			ResolutionOrderInfo order = StyleUtilities.GetResolutionOrder( this );
			RoleState roleState = StyleUtilities.GetRoleStateFromCheckState( checkState );

			UIRole role = this.UIRole;

			bool isHotTracking = this.IsHotTracking;

			// The hot-tracked role state is resolved first so that its values take priority over
			// the check-state values resolved after it.
			if ( isHotTracking )
			{
				if ( ( order.UseStyleBefore || order.UseStyleAfter ) &&
					role != null )
				{
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.HotTracked );
				}
			}

			if ( order.UseStyleBefore && 
				role != null )
			{
				role.ResolveAppearance( ref appearance, ref requestedProps, roleState );
			}

			if ( order.UseControlInfo )
			{
				if ( this.Owner != null )
				{
					// The owner receives the check state as its enum name, for example "Checked"
					// or "Indeterminate", so it can resolve state-specific appearances.
					this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Custom, isHotTracking, checkState.ToString( ) );
				}

				toggleEditor.ResolveAppearance( ref appearance, ref requestedProps, isHotTracking, checkState );
			}

			if ( order.UseStyleAfter && 
				role != null )
			{
				role.ResolveAppearance( ref appearance, ref requestedProps, roleState );
			}

			// The owner's general appearance is resolved last and without any check for the
			// resolution order, so it only fills properties that the earlier passes left
			// unresolved.
			if (this.Owner != null)
				this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps);
		}

		#endregion //ResolveAppearance

		#region PositionChildElements

		/// <summary>
		/// Called to position the child elements.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Clearing the child list does not dispose the cached child elements. They are added
			// back below and are released only in OnDispose.
			this.ChildElements.Clear( );

			bool vertical = false;

			if ( this.Owner != null )
				vertical = this.Owner.IsVertical( this.OwnerContext );

			// Any style not handled here leaves no children, and the text and image passes below
			// then find nothing to update.
			switch ( this.ToggleEditorBase.Style )
			{
				case EditCheckStyle.Check:
				{
					this.PositionCheckElements( vertical );
					break;
				}
				case EditCheckStyle.Button:
				{
					this.PositionStateButtonElements( vertical );
					break;
				}
				case EditCheckStyle.Custom:
				{
					this.PositionCustomElements( vertical );
					break;
				}

			}

			// Verify the child elements any time we create new elements and
			// position them to get the preferred size to refresh the cached values
			this.VerifyChildElements( true );

			// set the text to be the appropriate prefix type
			TextUIElementBase text = this.GetDescendant( typeof( TextUIElementBase ) ) as TextUIElementBase;

			// The dependent text element of an image-and-text element is skipped, so its prefix
			// setting is left as it is.
			if ( null != text && text.GetType( ) != typeof( ImageAndTextUIElement.ImageAndTextDependentTextUIElement ) )
			{
				// Keyboard cues control whether the hotkey underline is visible. When prefixes are
				// not shown at all, an ampersand is drawn as literal text.
				bool showPrefix = this.Owner.ShowHotkeyPrefix( this.OwnerContext );
				bool showCues = this.Owner.ShowKeyboardCues( this.OwnerContext );

				if ( showPrefix )
					text.HotkeyPrefix = showCues
						? HotkeyPrefix.Show
						: HotkeyPrefix.Hide;
				else
					text.HotkeyPrefix = HotkeyPrefix.None;
			}

			// Apply the transparent color
			ImageUIElementBase imageElement = this.GetDescendant( typeof( ImageUIElementBase ) ) as ImageUIElementBase;
			Color transparentColor = this.Owner.GetImageTransparentColor(this.OwnerContext);
			ApplyTransparentColor(transparentColor, ref imageElement);
		}

		#endregion // PositionChildElements

		#region OnBeforeDraw

		/// <summary>
		/// Called before this instance is drawn.
		/// </summary>
		protected override void OnBeforeDraw( )
		{
            // Children are dirtied when there is no button descendant, as with Check style, or
            // when the owner's state no longer matches the button's state. This keeps the drawn
            // state in step with external changes to the value.
            ButtonUIElementBase buttonElement = this.GetDescendant(typeof(ButtonUIElementBase)) as ButtonUIElementBase;
			// Position child elements if check states don't match
			if ( buttonElement == null ||
				(buttonElement != null && this.GetOwnerCheckState( ) != buttonElement.CheckState) )
				this.DirtyChildElements(false);
			// Also call the base method
			base.OnBeforeDraw();
		}

		#endregion // OnBeforeDraw

		#region OnMouseEnter

		/// <summary>
		/// Called when the mouse enters this element.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			base.OnMouseEnter();

			// Hover can change the resolved appearance through the hot-tracked role state, so the
			// children are re-laid out unless the owner suppresses this.
			if ( ! this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
			{
				this.DirtyChildElements();			
			}
		}
		

		#endregion // OnMouseEnter

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves this element.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			base.OnMouseLeave();

			if ( ! this.Owner.SuppressEnterLeaveInvalidation( this.OwnerContext ) )
			{
				this.DirtyChildElements();
			}			
		}

		#endregion // OnMouseLeave

		#region PositionCheckElements

		private void PositionCheckElements( bool vertical )
		{
			// If the check element already exists, reuse it; it is released in OnDispose.
            if (this.checkElement == null)
			    checkElement = new CheckEditorCheckBoxUIElement( this, glyphType );

			// The check element is refreshed with every current property on each layout pass,
			// because it is reused between passes.
			checkElement.Rect = RectInsideBorders; 
			checkElement.ReadOnly = Owner.IsReadOnly( OwnerContext );
			checkElement.DrawsBackColor = false;
			checkElement.ThreeState = ToggleEditorBase.IsThreeState;
			checkElement.CheckState = this.GetOwnerCheckState( );
			checkElement.CheckAlign = ToggleEditorBase.CheckAlign;
			checkElement.Text = ToggleEditorBase.Text;

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			InitAppearance( ref appearance, ref requestedProps );

			checkElement.Image = appearance.GetImage( Owner.GetImageList( this.OwnerContext ) );
			checkElement.ImageAlign = ResolveImageAlignment( appearance );
			
			ChildElements.Add( checkElement );
		}

		/// <summary>
		/// Maps the appearance's horizontal and vertical image alignment to a ContentAlignment. Any
		/// horizontal value other than Center or Right is treated as left, and any vertical value
		/// other than Top or Bottom is treated as middle.
		/// </summary>
		private static ContentAlignment ResolveImageAlignment( AppearanceData appearance )
		{
			switch ( appearance.ImageHAlign )
			{
				case HAlign.Center:
				{
					if ( appearance.ImageVAlign == VAlign.Top )
						return ContentAlignment.TopCenter;
					else if ( appearance.ImageVAlign == VAlign.Bottom )
						return ContentAlignment.BottomCenter;
					else
						return ContentAlignment.MiddleCenter;

				}
				case HAlign.Right:
				{
					if ( appearance.ImageVAlign == VAlign.Top )
						return ContentAlignment.TopRight;
					else if ( appearance.ImageVAlign == VAlign.Bottom )
						return ContentAlignment.BottomRight;
					else
						return ContentAlignment.MiddleRight;

				}
			}

			// Default is left
			if ( appearance.ImageVAlign == VAlign.Top )
				return ContentAlignment.TopLeft;
			else if ( appearance.ImageVAlign == VAlign.Bottom )
				return ContentAlignment.BottomLeft;
			else
				return ContentAlignment.MiddleLeft;
		}

		#endregion // PositionCheckElements

		#region GetOwnerCheckState

		internal CheckState GetOwnerCheckState()
		{
			return this.GetOwnerCheckState( false );
		}

		internal CheckState GetOwnerCheckState( bool forceGetFromOwner )
		{
			// The editor's live check state is used only while this element is the one being
			// edited and the owner is writable. In every other case the owner's stored value is
			// used.
			if ( ToggleEditorBase.ElementBeingEdited != this || Owner.IsReadOnly( OwnerContext ) || forceGetFromOwner )
				return ToggleEditorBase.GetOwnerCheckState( Owner, OwnerContext );

			return ToggleEditorBase.CheckState;
		}

		#endregion // GetOwnerCheckState
		
		#region PositionStateButtonElements

		private void PositionStateButtonElements( bool vertical )
		{
			// If the button element already exists, reuse it; it is released in OnDispose.
            if (this.stateButtonElement == null)
                stateButtonElement = new CheckEditorImageAndTextButtonUIElement(this, UIElementButtonType.Toggle);

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			InitAppearance( ref appearance, ref requestedProps );

			stateButtonElement.ThreeState = ToggleEditorBase.IsThreeState;
			// The check state is initialized after ThreeState is set, so that an indeterminate
			// state is accepted.
			stateButtonElement.InitializeCheckState( this.GetOwnerCheckState( ) );
			stateButtonElement.Image = appearance.GetImage( Owner.GetImageList( this.OwnerContext ) );
			stateButtonElement.Rect = RectInsideBorders;
			stateButtonElement.Text = ToggleEditorBase.Text;
			stateButtonElement.Vertical = vertical;
			stateButtonElement.ScaleImage = ScaleImage.Never;

			// Image/Text placement was designed for use when the CheckEditor is used in 
			// an Editor, such as the GridEditor. Since the checkbox/radiobutton element
			// is being rendered with its own ImageElement and TextElement, we don't
			// need the CheckEditorImageAndTextButtonUIElement to render its own. 
			stateButtonElement.UseTextPlacement = false;

			ChildElements.Add( stateButtonElement );
		}

		#endregion // PositionStateButtonElements

		#region PositionCustomElements

		private void PositionCustomElements( bool vertical )
		{
			// If the button element already exists, reuse it; it is released in OnDispose.
            if (this.customButtonElement == null)
			    customButtonElement = new CustomToggleButton( this, UIElementButtonType.Toggle );

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRender;
			InitAppearance( ref appearance, ref requestedProps );

			customButtonElement.ThreeState = ToggleEditorBase.IsThreeState;
			customButtonElement.UseDefaultAppearance = false;
			customButtonElement.Image = appearance.GetImage( Owner.GetImageList( this.OwnerContext ) );
			customButtonElement.Rect = RectInsideBorders;
			customButtonElement.Text = ToggleEditorBase.Text;
			customButtonElement.Vertical = vertical;

			// Image/Text placement was designed for use when the CheckEditor is used in 
			// an Editor, such as the GridEditor. Since the checkbox/radiobutton element
			// is being rendered with its own ImageElement and TextElement, we don't
			// need the CheckEditorImageAndTextButtonUIElement to render its own. 
			customButtonElement.UseTextPlacement = false;

			// The check state is set only after ThreeState and the other properties have been
			// applied to the custom button.
			customButtonElement.InitializeCheckState( this.GetOwnerCheckState( ) );

            customButtonElement.ScaleImage = ScaleImage.Never;
			ChildElements.Add( customButtonElement );
		}
		#endregion // PositionCustomElements
		
		#region ApplyTransparentColor
		internal static void ApplyTransparentColor(Color transparentColor, ref ImageUIElementBase imageElement)
		{
			if (null == imageElement)
				return;

			// Color.Transparent means no color should be mapped, so any previous color maps are
			// cleared. Without this, an earlier mapping would still apply.
			if (transparentColor == Color.Transparent)
			{
				imageElement.ColorMaps = null;
				return;
			}

			// Set a color mapping for a color transparency
			ColorMap[] colorMaps = new ColorMap[1];
			colorMaps[0] = new ColorMap();
			colorMaps[0].NewColor = Color.Transparent;
			colorMaps[0].OldColor = transparentColor;

			imageElement.ColorMaps = colorMaps;
		}
		#endregion //ApplyTransparentColor

        #region ToggleEditorBase

        internal ToggleEditorBase ToggleEditorBase
		{
			// This returns null when the editor is not a ToggleEditorBase, and most members of
			// this class then fail when they access it.
			get{ return this.Editor as ToggleEditorBase; }
		}

		#endregion // ToggleEditorBase

        #region OnDispose
        /// <summary>
        /// Releases the unmanaged resources used by the UIElement and optionally releases the managed resources.
        /// </summary>
        protected override void OnDispose()
        {
            if (this.checkElement != null)
            {
                this.checkElement.Dispose();
                this.checkElement = null;
            }

            if (stateButtonElement != null)
            {
                this.stateButtonElement.Dispose();
                this.stateButtonElement = null;
            }

            if (customButtonElement != null)
            {
                this.customButtonElement.Dispose();
                this.customButtonElement = null;
            }

            base.OnDispose();
        }
        #endregion //OnDispose
	} //class EmbeddableToggleUIElementBase
    #endregion // EmbeddableToggleUIElementBase
}
