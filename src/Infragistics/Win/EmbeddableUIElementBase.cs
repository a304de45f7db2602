using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The element an embeddable editor draws an owner's value with: it holds the owner, the owner's
	/// context, the editor and the flags the owner created it with, and answers for its owner's
	/// context when asked.
	/// </summary>
	public abstract class EmbeddableUIElementBase : UIElement
	{
		#region Private members

		private EmbeddableEditorOwnerBase owner;
		private EmbeddableEditorBase editor;
		private object ownerContext;
		private bool includeEditElements;
		private bool reserveSpaceForEditElements;
		private bool drawOuterBorders;
		private bool isToolTip;

		#endregion //Private members

		#region Constructor

		/// <summary>
		/// Creates the element of an editor for an owner's context.
		/// </summary>
		protected EmbeddableUIElementBase(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement)
		{
			this.Initialize(owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip);
		}

		#endregion //Constructor

		#region Initialize

		/// <summary>
		/// Sets the owner, editor, context and flags the element draws with; an owner calls it when it
		/// reuses an element for another context.
		/// </summary>
		public virtual void Initialize(EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
		{
			if (this.owner != owner || this.editor != editor || this.ownerContext != ownerContext
				|| this.includeEditElements != includeEditElements || this.reserveSpaceForEditElements != reserveSpaceForEditElements
				|| this.drawOuterBorders != drawOuterBorders || this.isToolTip != isToolTip)
				this.DirtyChildElements(true);

			this.owner = owner;
			this.editor = editor;
			this.ownerContext = ownerContext;
			this.includeEditElements = includeEditElements;
			this.reserveSpaceForEditElements = reserveSpaceForEditElements;
			this.drawOuterBorders = drawOuterBorders;
			this.isToolTip = isToolTip;
		}

		/// <summary>Called by the editor before it puts the element in edit mode.</summary>
		internal virtual void OnBeforeEnterEditMode()
		{
		}

		#endregion //Initialize

		#region Properties

		/// <summary>The owner of the value.</summary>
		public EmbeddableEditorOwnerBase Owner { get { return this.owner; } }

		/// <summary>The editor the element belongs to.</summary>
		public EmbeddableEditorBase Editor { get { return this.editor; } }

		/// <summary>The owner's context of the value.</summary>
		public object OwnerContext { get { return this.ownerContext; } }

		/// <summary>True if the element shows the elements used while editing (buttons, ...).</summary>
		public bool IncludeEditElements { get { return this.includeEditElements; } }

		/// <summary>True if the element leaves room for the edit elements even when it does not show them.</summary>
		public bool ReserveSpaceForEditElements { get { return this.reserveSpaceForEditElements; } }

		/// <summary>True if the element draws its outer borders.</summary>
		public bool DrawOuterBorders { get { return this.drawOuterBorders; } }

		/// <summary>True if the element draws a tool tip.</summary>
		public bool IsToolTip { get { return this.isToolTip; } }

		/// <summary>True while the element is the one its editor edits.</summary>
		public virtual bool IsInEditMode
		{
			get { return this.editor != null && this.editor.IsInEditMode && this.editor.ElementBeingEdited == this; }
		}

		/// <summary>True while the mouse is over the element or one of its children.</summary>
		public bool IsMouseOver
		{
			get
			{
				Control control = this.Control;
				if (control == null || !control.IsHandleCreated)
					return false;
				return this.Rect.Contains(control.PointToClient(Control.MousePosition));
			}
		}

		/// <summary>True while the drop down of the editor is shown for this element.</summary>
		public bool IsDroppedDown
		{
			get { return this.IsInEditMode && this.editor.IsDroppedDown; }
		}

		/// <summary>True if the whole value fits in the element.</summary>
		public virtual bool IsDataFullyVisible { get { return true; } }

		/// <summary>
		/// True when a mouse action over <paramref name="p"/> acts at once (e.g. a link is
		/// clicked), so an owner passes the mouse down on to the element without entering edit
		/// mode first. A plain element has none.
		/// </summary>
		public virtual bool HasImmediateMouseActionAtPoint(Point p) { return false; }

		/// <summary>The element's context: the owner's context when asked for its type.</summary>
		public object ContextContainer { get { return this.ownerContext; } }

		/// <summary>The validator registry whose error appearance the element merges.</summary>
		protected internal ValidatorManager ValidatorManager
		{
			get { return ValidatorManager.Instance; }
		}

		/// <summary>
		/// The outermost embeddable element this one stands in (itself when it stands in none):
		/// the element an owner knows, when an editor's element holds another editor's element.
		/// </summary>
		public EmbeddableUIElementBase HighestLevelEmbeddableElement
		{
			get
			{
				EmbeddableUIElementBase highest = this;
				for (UIElement parent = this.Parent; parent != null; parent = parent.Parent)
				{
					EmbeddableUIElementBase embeddable = parent as EmbeddableUIElementBase;
					if (embeddable != null)
						highest = embeddable;
				}
				return highest;
			}
		}

		/// <summary>True while the mouse is over the element (the form its owner's hot tracking asks).</summary>
		public bool IsMouseOverElement
		{
			get { return this.IsMouseOver; }
		}

		/// <summary>True while the element is hot tracked: its owner tracks and the mouse is over it.</summary>
		public bool IsHotTracking
		{
			get { return this.owner != null && this.owner.IsHotTrackingEnabled(this.ownerContext) && this.IsMouseOver; }
		}

		/// <summary>True when the element's text is drawn with GDI+ (the owner's rendering mode, else the default).</summary>
		public bool UseGdiPlus
		{
			get
			{
				TextRenderingMode mode = this.owner != null ? this.owner.GetTextRenderingMode(this.ownerContext) : TextRenderingMode.Default;

				if (mode == TextRenderingMode.GDIPlus)
					return true;

				if (mode == TextRenderingMode.GDI)
					return false;

				return DrawUtility.UseGDIPlusTextRendering;
			}
		}

		#endregion //Properties

		#region OnMouseDown

		/// <summary>
		/// Lets the owner act on a mouse down on the element; true when the owner eats the message.
		/// </summary>
		protected bool OnMouseDown(EmbeddableMouseDownEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (this.owner != null)
				this.owner.OnEditorMouseDown(this, e);
			return e.EatMessage;
		}

		#endregion //OnMouseDown

		#region Raise owner events

		/// <summary>
		/// Tells the owner and the editor's listeners of a mouse down on the element (or one of its
		/// children); true when one of them eats the message.
		/// </summary>
		public bool RaiseMouseDownEvent(UIElement element, MouseEventArgs e, bool isButton)
		{
			return this.RaiseMouseDownEvent(new EmbeddableMouseDownEventArgs(this, isButton, e, false));
		}

		/// <summary>Raised when the mouse goes down on the element (after the owner heard of it).</summary>
		public event EmbeddableMouseDownEventHandler MouseDown;

		/// <summary>
		/// Tells the owner, the editor's listeners and the element's own listeners of a mouse down;
		/// true when one of them eats the message.
		/// </summary>
		public bool RaiseMouseDownEvent(EmbeddableMouseDownEventArgs e)
		{
			if (this.owner != null)
				this.owner.OnEditorMouseDown(this, e);

			if (this.editor != null)
				this.editor.RaiseEmbeddableElementMouseDown(e);

			EmbeddableMouseDownEventHandler handler = this.MouseDown;
			if (handler != null)
				handler(this, e);

			return e.EatMessage;
		}

		/// <summary>Raised when the mouse goes up on the element (after the owner heard of it).</summary>
		public event EmbeddableMouseEventHandler MouseUp;

		/// <summary>Tells the owner and the element's listeners of a mouse up on the element.</summary>
		public void RaiseMouseUpEvent(UIElement element, MouseEventArgs e, bool isButton)
		{
			EmbeddableMouseEventArgs args = new EmbeddableMouseEventArgs(this, isButton, e);

			if (this.owner != null)
				this.owner.OnEditorMouseUp(this, args);

			EmbeddableMouseEventHandler handler = this.MouseUp;
			if (handler != null)
				handler(this, args);
		}

		/// <summary>Tells the owner of a double click on the element.</summary>
		public void RaiseDoubleClickEvent(UIElement element, bool isButton)
		{
			if (this.owner != null)
				this.owner.OnEditorDoubleClick(this, new EmbeddableClickEventArgs(this, isButton ? EmbeddableClickEventArgs.EmbeddableElementType.Button : EmbeddableClickEventArgs.EmbeddableElementType.Text));
		}

		/// <summary>Tells the owner of a click on the element.</summary>
		internal void ProcessClick()
		{
			if (this.owner != null)
				this.owner.OnEditorClick(this, new EmbeddableClickEventArgs(this, EmbeddableClickEventArgs.EmbeddableElementType.Text));
		}

		/// <summary>The element's own appearance resolution, for the elements drawn with it.</summary>
		internal void InitAppearanceInternal(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			this.InitAppearance(ref appearance, ref requestedProps);
		}

		#endregion //Raise owner events

		#region GetContext

		/// <summary>
		/// The owner's context, the owner or the editor when one of these is of the type asked for,
		/// else what the base finds.
		/// </summary>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type != null)
			{
				if (this.ownerContext != null && type.IsInstanceOfType(this.ownerContext))
					return this.ownerContext;
				if (this.owner != null && type.IsInstanceOfType(this.owner))
					return this.owner;
				if (this.editor != null && type.IsInstanceOfType(this.editor))
					return this.editor;
			}
			return base.GetContext(type, checkParentElementContexts);
		}

		#endregion //GetContext
	}
}
