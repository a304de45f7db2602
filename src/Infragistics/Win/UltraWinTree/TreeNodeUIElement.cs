using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation.Provider;

using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;

namespace Infragistics.Win.UltraWinTree
{
	#region TreeNodeUIElement

	/// <summary>
	/// UI element that represents a node.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	///		<see cref="TreeNodeUIElement"/> represents the area of an <see cref="UltraTreeNode"/> that
	///		is being rendered. An <see cref="UltraTreeNode"/> does not have an owning
	///		<see cref="UIElement"/> per se, but rather an array of them.
	/// </para>
	/// </remarks>
	public class TreeNodeUIElement : UIElement
	{
		#region CreateUIAutomationProvider Overrides

		/// <summary>
		/// Method that creates a new <see cref="IRawElementProviderFragment"/> for the element.
		/// </summary>
		/// <returns>A new <see cref="NodeUiaProviderStub"/></returns>
		protected override IRawElementProviderFragment CreateUIAutomationProvider()
		{
			UltraTreeNode node = this.Node;

			// The provider comes from the node, so every element drawn for the same node gives the
			// same automation provider.
			return node.GetUiaProviderStub().Provider;
		}

		/// <summary>
		/// Returns the <see cref="IRawElementProviderFragment"/> for the element.
		/// </summary>
		public override IRawElementProviderFragment UIAutomationProvider
		{
			get
			{
				// This calls the create method on every get and keeps nothing in the element, so
				// the node decides which provider is returned.
				return this.CreateUIAutomationProvider();
			}
		}

		#endregion //CreateUIAutomationProvider Overrides

		#region IsUiaElement Overrides

		/// <summary>
		/// Specifies whether this type un UI element returns UIA child elements.
		/// </summary>
		public override bool IsUiaElement
		{
			get
			{
				return true;
			}
		}

		#endregion //IsUiaElement Overrides

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">The parent element (UIElement | None).</param>
		public TreeNodeUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Methods

		internal void InitializeNode( UltraTreeNode node )
		{
			this.PrimaryContext = node;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Returns the <see cref="UltraTreeNode"/> that this element was created for.
		/// </summary>
		public UltraTreeNode Node
		{
			get { return this.PrimaryContext as UltraTreeNode; }
		}

		#endregion // Properties

		#region InitAppearance

		/// <summary>
		/// Initializes appearance properties on this element (not descendants).
		/// </summary>
		/// <param name="appearance">The appearance reference to be initialized, with preset property values overriding default values.</param>
		/// <param name="requestedProps">The request flags that determine which properties need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, 
														ref AppearancePropFlags requestedProps )
		{
			this.Node.ResolveAppearance( ref appearance, ref requestedProps );
		}

		#endregion // InitAppearance

		#region DrawBackColor

		/// <summary>
		/// Draws the back color of the element.
		/// </summary>
		/// <param name="drawParams">The parameters to use while drawing.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// No back color is painted while the node is in edit mode, so the editor's own
			// background shows.
			if ( this.Node.IsEditing )
				return;

			UltraTree tree = this.Control as UltraTree;

			// Background color and image are painted only in full row select mode; otherwise the
			// selectable area inside draws them.
			if ( null != tree && tree.IsInFullRowSelectMode )
				base.DrawBackColor (ref drawParams);
		}

		/// <summary>
		/// Draws the background image.
		/// </summary>
		/// <param name="drawParams">The parameters to use while drawing.</param>
		protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			UltraTree tree = this.Control as UltraTree;
			if ( null != tree && tree.IsInFullRowSelectMode )
				base.DrawImageBackground (ref drawParams);
		}

		#endregion // DrawBackColor

		#region PositionChildElements

		/// <summary>
		/// Positions the child elements of this element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old children are kept so their elements can be reused through
			// ExtractExistingElement; any that are not taken are dropped.
			UIElementsCollection oldElements	= this.ChildElements;
			this.childElementsCollection = null;

			UltraTreeNode node					= this.Node;

			// we need to reposition this element's child elements

			int indentCount						= 0;

			// first determine how much indentation is going to be required
			// for this node, based on its level
			//
			indentCount = node.Control == null ? 0 : node.Control.IndentResolved;

			// Root level nodes do not need to be indented.
			//
			if ( node.Control == null || ( node.IsRootLevelNode && ! node.Control.ShouldIndentRootLevel ) )
				indentCount = 0;

			// Steps below work on a copy of the node rectangle, each taking space from the left in
			// order: indent, check box and padding, then the selectable area.
			Rectangle nodeRect = this.Rect;
			
			// If we are in the fullrowselect mode, then we want to include the prenodearea
			// width into the node area too so the selection rectangle shows up. Only apply
			// the following off set when in the fullrowselect mode.
			//
			if ( node.Control != null && node.Control.IsInFullRowSelectMode )
			{
				// Prenode area of root level nodes doesn't get selected. 
				int offset = 0;
				// Levels 0 and 1 get no offset. For example, with indent 20 at level 3 and
				// HScrollPosition 5, the offset is 20 * 2 - 5 = 35, and the rectangle moves right
				// by 35 and shrinks by 35.
				if ( node.Level > 1 )
					offset = node.Control.IndentResolved * (node.Level - 1);

				// Subtract the horizontal scroll position from the offset because the nodes get
				// scrolled to the left based on the horizontal scroll position.
				//
				offset -= node.Control.ScrollbarControl.HScrollPosition;

				nodeRect.Offset( offset, 0 );
				nodeRect.Width -= offset;
			}

			// In the ViewStyle.OutlookExpress do not render indentations at all because there
			// isn't a need for it either.
			//
			UltraTree tree = node.Control;
			// The OutlookExpress view style never indents, even after the full row offset above.
			if (tree != null && tree.IsViewStyleOutlookExpress)
				indentCount = 0;

			if ( indentCount > 0 )
			{
				// create node with specified indent size
				//
				Rectangle indentRect = new Rectangle( );

				indentRect				= nodeRect;
				indentRect.Width		= indentCount;

				nodeRect.Width			-= indentCount;
				nodeRect.Offset(indentCount, 0);

				// A child element is created only when its rectangle overlaps the parent, so parts
				// that are scrolled out are not built at all.
				if ( indentRect.IntersectsWith( this.Parent.Rect ) )
				{
					PreNodeAreaUIElement preNodeElement = 
						(PreNodeAreaUIElement)UIElement.ExtractExistingElement( oldElements, typeof( PreNodeAreaUIElement ), true );

					if ( preNodeElement == null )
						preNodeElement = new PreNodeAreaUIElement( this );

					preNodeElement.Rect = indentRect;

					this.ChildElements.Add( preNodeElement );
				}
			}
			
			GlyphType glyphType = node.IsStyleOptionButton ? GlyphType.OptionButton : GlyphType.CheckBox;
			// The glyph size follows the node style and touch mode, and it is used for the check
			// box and for reserved space alike.
			Size glyphSize = UIElementDrawParams.GetGlyphSize( glyphType, this );

			if ( tree != null )
			{
				glyphSize = tree.AdjustForTouchMode( glyphSize );
			}

			if ( node.IsStyleCheckBox || node.IsStyleOptionButton	)
			{
				// Create the box rect for the node's CheckBox.
				//
				Rectangle checkBoxRect = new Rectangle( );
				
				checkBoxRect = nodeRect;
				// The box is inset 2 pixels from the left edge of the node content.
				checkBoxRect.X = checkBoxRect.X + 2;
				
				checkBoxRect.Size = glyphSize;

				// Only posit the CheckBox if it is within the
				// client window's bounds.
				// 
				if ( checkBoxRect.IntersectsWith( this.Parent.Rect ) )
				{
					// add the Checkbox element as well
					//
					if ( node.IsStyleOptionButton )
					{
						NodeOptionButtonUIElement optionButtonElement = (NodeOptionButtonUIElement)
							UIElement.ExtractExistingElement( oldElements, typeof( NodeOptionButtonUIElement ), true );
						
						if ( optionButtonElement == null )
							optionButtonElement = new NodeOptionButtonUIElement( this );

						// We need to make sure checkbox element's ypos is some what close to text,
						// so center it vertically within the node.
						checkBoxRect.Y += ( nodeRect.Height - checkBoxRect.Height ) / 2 + 1;

						optionButtonElement.Rect = checkBoxRect;
						optionButtonElement.CheckState = node.CheckedState;

						this.ChildElements.Add( optionButtonElement );
					}
					else
					{
						NodeCheckBoxUIElement checkBoxElement = (NodeCheckBoxUIElement)
							UIElement.ExtractExistingElement( oldElements, typeof( NodeCheckBoxUIElement ), true );

						if ( checkBoxElement == null )
							checkBoxElement = new NodeCheckBoxUIElement( this );

						// We need to make sure checkbox element's ypos is some what close to text,
						// so center it vertically within the node.
						checkBoxRect.Y += ( nodeRect.Height - checkBoxRect.Height ) / 2 + 1;

						checkBoxElement.Rect = checkBoxRect;
						
						// ThreeState is only ever turned on here, never off, so a reused element
						// keeps true from an earlier tri-state layout.
						if (node.IsTriStateCheckBox)
							checkBoxElement.ThreeState = true;

						checkBoxElement.CheckState = node.CheckedState;

						this.ChildElements.Add( checkBoxElement );
					}
				}
			}

			// The space is taken off even when no box is drawn, either because
			// ReserveCheckBoxSpace keeps text aligned or because the box is scrolled out.
			if ( node.IsStyleCheckBox || node.ReserveCheckBoxSpaceResolved || node.IsStyleOptionButton )
			{
				// Width of the check box is equal to the size of the glyph image.
				// Also subtract 3 from the width of the CheckBox rect so we have
				// some space between the checkbox and the rest of the node.
				nodeRect.Width			-= ( glyphSize.Width + 3 );
				nodeRect.X				+= ( glyphSize.Width + 3 );

				// Leave space after check box so there is some space between the node glyph and
				// the text of the node.
				//
				int glyphPadding = node.GlyphPaddingResolved;
				nodeRect.X += glyphPadding;
				nodeRect.Width -= glyphPadding;
			}

			if (nodeRect.IntersectsWith( this.Parent.Rect ) )
			{
				
				NodeSelectableAreaUIElement nodeAreaElement 
					= (NodeSelectableAreaUIElement)UIElement.ExtractExistingElement( oldElements, typeof( NodeSelectableAreaUIElement ), true );

				if ( nodeAreaElement == null )
					nodeAreaElement = new NodeSelectableAreaUIElement( this );

				// The node is set on every layout because the reused element may have belonged to
				// another node.
				nodeAreaElement.InitializeNode( node );

				nodeAreaElement.Rect = nodeRect;

				this.ChildElements.Add( nodeAreaElement );			
			}
		}

		#endregion // PositionChildElements
		#region DrawsFocusRect

		/// <summary>
		/// Determines whether this element is required to draw the focus rect if it has focus.
		/// </summary>
		protected override bool DrawsFocusRect
		{
			get
			{
				if (this.Control == null)
					return false;

				UltraTree tree = this.Control as UltraTree;

				// This cast assumes the control is an UltraTree; another control type would cause
				// a null dereference here.
				if ( ! tree.DrawsFocusRectResolved )
					return false;

				if ( this.Node.IsActive )
				{
					// The focus rectangle is drawn here only in full row select mode; otherwise
					// the inner area handles it.
					return tree.IsInFullRowSelectMode;					
				}

				return false;
			}
		}
		#endregion // DrawsFocusRect

		#region OnDoubleClick
		/// <summary>
		/// Method invoked when a double click action is detected.
		/// </summary>
		/// <param name="adjustableArea">True if the element clicked on was an AdjustableDividerUIElement</param>
		protected internal override void OnDoubleClick(bool adjustableArea)
		{
			UltraTreeNode node = this.Node;
			// On a disabled node the base handling is used and the node's double click processing
			// is skipped.
			if (node.EnabledResolved == false)
			{
				base.OnDoubleClick(adjustableArea);
				return;
			}

			node.ProcessDoubleClick(adjustableArea);
		}
		#endregion // OnDoubleClick
		#region Enabled

		/// <summary>
		/// Specifies whether this element is enabled. If the element or any of its
		/// parents are disabled will return false, otherwise returns true and has no effect.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return null != this.Node && this.Node.EnabledResolved;
			}
		}
		#endregion // Enabled

		#region ContinueDescendantSearch
		/// <summary>
		/// Provides a hook for controlling whether a descendant search (contextual, spatial)
		/// should descend into a subtree.
		/// </summary>
		/// <param name="type">The type of the elements being searched for.</param>
		/// <param name="contexts">The context(s) of the elements being searched for.</param>
		/// <returns>False if the node is not the desired one.</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// If the contexts are not null, check to see if they contain any nodes and then
			// only search in elements of the this node only.
			// 
			if ( null == contexts )
				return true;
			
			for ( int i = 0; i < contexts.Length; i++ )
			{
				// The first node found among the contexts decides the result: only this node's
				// subtree is searched. Contexts without a node do not limit the search.
				if ( contexts[i] is UltraTreeNode )
					return this.Node == (UltraTreeNode)contexts[i];
			}
            
			return true;

			
		}
		#endregion // ContinueDescendantSearch

		#region IsAccessibleElement

		/// <summary>
		/// Specifies whether the element should be exposed to accessibility aids.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		#endregion IsAccessibleElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an accessibility wrapper for the element if one exists.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get { return this.Node.AccessibilityObject; }
		}

		#endregion AccessibilityInstance 

		#region UIRole

		/// <summary>
		/// No override by default. Derived classes may override.
		/// </summary> 
		public override UIRole UIRole
		{
			get
			{
				UltraTree tree = this.Control as UltraTree;

				UltraTreeRole role = null != tree ? tree.ComponentRole as UltraTreeRole : null;

				// Without an UltraTreeRole on the control, no application styling role is applied.
				if (role == null)
					return null;

				return role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeNode));

			}
		}

		#endregion //UIRole
   
	} 

	#endregion // TreeNodeUIElement

}
