using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    #region LabelEditNodeBase
	/// <summary>
    /// This class is used as a base class for LabelEditNode. It inherits from TextBox
	/// </summary>
	internal class LabelEditNodeBase : System.Windows.Forms.TextBox
	{
		private bool			hasBeenSetup;
		private int				originalWidth;
		private int				originalHeight;
		private UltraTreeNode	node;
        /// <summary>
        /// The owner gets key events in place of the TextBox's own handling; see the OnKey
        /// overrides.
        /// </summary>
        protected ISilentTextBoxOwner owner;
		private bool			active;

        /// <summary>
        /// Initializes a new instance of the <see cref="LabelEditNodeBase"/> class.
        /// </summary>
        /// <param name="control">The UltraTree whose LabelEditNode this is.</param>
		internal LabelEditNodeBase( UltraTree control ) : base()
		{
			this.owner = control;

			// Make sure we're the right size
			this.Bounds = new Rectangle(0,0,0,0);
			// Starts with zero size so nothing shows until SetupEdit places it; AcceptsTab keeps
			// Tab inside the edit box.
			this.AcceptsTab = true;
		}

        /// <summary>
        /// Setups up the entry into label edit mode for the specified node.
        /// </summary>
        /// <param name="node">The node label edit mode has been entered for.</param>
		internal void SetupEdit(UltraTreeNode node)
		{
			// A null node leaves the previous setup untouched, so Show(true) depends on an earlier
			// successful setup.
			if ( node == null )
				return;

			this.node = node;

            // The node's multiline setting is applied before the size is measured, since it
            // affects the height the TextBox reports.
            this.Multiline = node.MultilineCached;
            this.WordWrap = node.MultilineCached;

			// Parent to tree control
			this.Parent = node.Control;

			// Set-up font
			this.Font = node.Control.Font;

			// Set initial Text
			this.Text = node.Text;

			// Get initial size
            if (this.node.MultilineResolved)
            {
                this.Location = node.TextRectangle.Location;
                this.Size = this.GetAdjustedSize(node.TextRectangle.Size);
            }
            else
            {
                // Adjust the top to be half the text height above or below the center
                // of the rectangle in which the text is contained.
                //
                Point p = node.TextRectangle.Location;
                // For a single line, the box keeps its own font-based height and is vertically
                // centred on the text rectangle.
                int textBoxHeight = this.Height;

                // Make sure y doesn't go below zero.
                //
                p.Y = Math.Max( 0, p.Y + node.TextRectangle.Height / 2 - textBoxHeight / 2 );

                this.Location = p;

                this.Size = this.GetAdjustedSize(new Size(node.TextRectangle.Width, textBoxHeight));
            }

            // Record size
			this.originalWidth = this.Width;
			// The size after clipping is the minimum size; UpdateNodeElementDimensions only grows
			// the box from here.
			this.originalHeight = this.Height;

			this.HideSelection = false;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			// Make sure we don't repeat the setup process
			this.hasBeenSetup = true;
			// hasBeenSetup lets Show(true) display the box; Show(false) clears it so each edit
			// needs a new SetupEdit.
			this.active = true;

			this.UpdateNodeElementDimensions();
		}

        /// <summary>
        /// The node that currently being edited.
        /// </summary>
		internal UltraTreeNode Node
		{
			get
			{
				return this.node;
			}
		}

		/// <summary>
		/// Shows and hides the edit control
		/// </summary>
		/// <param name="show">True will cause the edit to be shown, False will cause it to be hidden.</param>
		internal void Show( bool show )
		{
			// Without a prior setup, a request to show falls through to the hide path, which
			// unhooks events and returns focus to the tree.
			if ( this.hasBeenSetup && show )
			{
				this.Show();
				TreeUtils.FocusControl( this );

				// Hookup events
				this.HookupEvent( true );
			}
			else
			{
				// Hookup events
				this.HookupEvent( false );

				// Give the focus back to the parent control
				TreeUtils.FocusControl( this.GetParent() );

				// Hide the node
				this.Hide();

				this.hasBeenSetup = false;
			}			
		}

		private void ResizeOnTextChanged( object sender, EventArgs e )
		{
			// We lose our LabelEditNode sometimes during resize changes, so let's be careful
			if (this.node == null)
				return;

			// The node's text rectangle follows the edit box so the node element is laid out
			// around the text being typed.
			this.node.TextRectangle = new Rectangle( this.Location, this.Size );
			this.node.RecalcSize = true;

			// Invalidate the parent, this causes the element to re-position itself
			UIElement nodeElement = this.node.UIElement;

            if (nodeElement == null)
                return;

			// Rebuilds the parent's children right away so the node element is repositioned before
			// the box is resized.
			nodeElement.Parent.DirtyChildElements(true);
			nodeElement.Parent.VerifyChildElements( true );

			this.UpdateNodeElementDimensions();
		}

		private void UpdateNodeElementDimensions()
		{
			if (this.node == null)
				return;

            // Size is measured against the node client area when there is one, otherwise against
            // the tree's client rectangle.
            NodeClientAreaUIElement uiElementNodeClientArea = this.GetParent().UIElement.GetDescendant(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;
			
			Rectangle rectClientArea;
			if (uiElementNodeClientArea != null)
				rectClientArea = uiElementNodeClientArea.Rect;
			else
				rectClientArea = this.GetParent().ClientRectangle;

			// House keeping - we need to grow the size of the edit node if the text gets long
			Graphics gr = DrawUtility.GetCachedGraphics(this);
			// The available width and height are what remains of the client area to the right of
			// and below the box's current position.
			Size s = this.node.CalculateLabelSize( gr, this.Font, this.Text, this.Multiline, true, rectClientArea.Width - this.Left, rectClientArea.Height - this.Top, true );

			// Grows but never shrinks below the size recorded at setup; for example, 120x20
			// originally and 90x20 measured stays 120x20.
			this.Size = new Size(Math.Max(this.originalWidth,s.Width), Math.Max(this.originalHeight,s.Height));
			DrawUtility.ReleaseCachedGraphics(gr);

			this.node.TextRectangle = new Rectangle(this.node.TextRectangle.Location, this.Size);
			this.node.RecalcSize = true;

			// Unlike ResizeOnTextChanged, this dereferences the node's UIElement without a null
			// check.
			this.node.UIElement.Parent.DirtyChildElements(true);
		}

		internal Size GetAdjustedSize(Size targetSize)
		{
			// Make sure the corners of the edit box stay within the client area.
			NodeClientAreaUIElement uiElementNodeClientArea = this.GetParent().UIElement.GetDescendant(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;
			
			Rectangle rectClientArea;
			if (uiElementNodeClientArea != null)
				rectClientArea = uiElementNodeClientArea.Rect;
			else
				rectClientArea = this.GetParent().ClientRectangle;

			// Clips so the bottom-right corner stays inside the client area; for example, width
			// 300, area width 250 and Left 50 give width 200.
			Size s = new Size(
				Math.Min( targetSize.Width, rectClientArea.Width - this.Left ),
				Math.Min( targetSize.Height, rectClientArea.Height - this.Top ));

			return s;
		}

		private void HookupEvent( bool hookup )
		{
			UltraTree tree = this.GetParent();

			if ( tree == null )
				return;

			if ( hookup )
			{
                this.KeyDown += new KeyEventHandler(tree.LabelEdit_KeyDown);
                this.KeyUp += new KeyEventHandler(tree.LabelEdit_KeyUp);
                this.KeyPress += new KeyPressEventHandler(tree.LabelEdit_KeyPress);
				this.TextChanged += new EventHandler(this.ResizeOnTextChanged);
                this.LostFocus += new EventHandler(tree.LabelEdit_LostFocus);
			}
			else
			{
                // The handlers are removed with new delegates that equal the ones added, so
                // unhooking works; hooking twice without unhooking would add duplicates.
                this.KeyDown -= new KeyEventHandler(tree.LabelEdit_KeyDown);
                this.KeyUp -= new KeyEventHandler(tree.LabelEdit_KeyUp);
                this.KeyPress -= new KeyPressEventHandler(tree.LabelEdit_KeyPress);
				this.TextChanged -= new EventHandler(this.ResizeOnTextChanged);
                this.LostFocus -= new EventHandler(tree.LabelEdit_LostFocus);
			}
		}

		/// <summary>
		/// Overridden. Determines whether the specified key is an input key.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		/// <returns>True if the key is an input key.</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			// Return and Escape are treated as input keys so they reach the key handlers instead
			// of being used for dialog processing.
			if ( this.UsesInputKey( keyData ) )
				return true;

			return base.IsInputKey (keyData);
		}

		/// <summary>
		/// Returns true if the key is used by the label editor edit box.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		/// <returns>True for the Return and Escape keys.</returns>
		protected bool UsesInputKey( Keys keyData )
		{
			if ( keyData == Keys.Return || keyData == Keys.Escape )
				return true;

			return false;
		}

		/// <summary>
		/// Processes a key down event
		/// </summary>
		/// <param name="e">KeyDown event arguments</param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
            // When an owner is set, it handles the key instead of the base TextBox, so the base
            // KeyDown event isn't raised from here.
            if ( this.owner != null )
                this.owner.OnKeyDown( e );
            else
                base.OnKeyDown( e );
		}

		/// <summary>
		/// Processes a key press event
		/// </summary>
		/// <param name="e">KeyPress event arguments</param>
		protected override void OnKeyPress( KeyPressEventArgs e )
		{
            if ( this.owner != null )
                this.owner.OnKeyPress( e );
            else
                base.OnKeyPress( e );
		}

		/// <summary>
		/// Processes a key up event
		/// </summary>
		/// <param name="e">KeyUp event arguments</param>
		protected override void OnKeyUp( KeyEventArgs e )
		{
            if ( this.owner != null )
                this.owner.OnKeyUp( e );
            else
                base.OnKeyUp( e );
		}

        /// <summary>
        /// Returns true if the <see cref="LabelEditNodeBase"/> is active.
        /// </summary>
		internal bool Active 
		{
			get
			{
				return this.active;
			}
			set
			{
				this.active = value;
			}
		}

        /// <summary>
        /// Returns a reference to the <see cref="owner"/> UltraTree.
        /// </summary>
        /// <returns>The parent UltraTree, or null.</returns>
		internal UltraTree GetParent()
		{
			return TreeUtils.GetParent(this) as UltraTree;
		}
	}
	#endregion LabelEditNodeBase
}
