using System;
using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using Infragistics.Win.Design;
using Infragistics.Shared.Serialization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDock;

using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Used to display the contents of an <see cref="UltraExplorerBarGroup"/>.
	/// </summary>
	/// <remarks>
	/// <para><see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl.Group"/> of an <b>UltraExplorerBarContainerControl</b> indicates the corresponding <see cref="UltraExplorerBarGroup"/>. This control also provides the <see cref="P:System.Windows.Forms.Control.Controls"/> property from the <b>ControlCollection</b> of <b>ContainerControl</b>. The controls on the <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl.Group"/> will be shown when the corresponding <see cref="UltraExplorerBarGroup"/> is expanded or in navigation pane.</para>
	/// <para>The <b>Group</b> of an <b>UltraExplorerBarContainerControl</b> can be set using the <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.ItemSettings"/> property of the <see cref="C:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar"/> or <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.Groups"/> using the <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.ContainerControl"/> property of the <see cref="C:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup"/> as well as by setting the <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl.Group"/> property of <b>UltraExplorerBarContainerControl</b>.</para>
	/// <para><see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.ContainerControl"/> of an <see cref="UltraExplorerBarGroup"/> can also be dropped on the design-surface of the form. When doing this, the <b>EmbeddableContainerControl</b> dropped on the form will be added along with its contents to the <see cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar.Controls"/> of the <see cref="C:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar"/>. Thereby, anchoring and docking of the container control will be also persisted.</para>
	/// <seealso cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup.ContainerControl"/>
	/// <seealso cref="P:Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl.Group"/>
	/// </remarks>
	[
	ToolboxItem( false ),
	Designer( "Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControlDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb" ),
	DesignerSerializer("Infragistics.Shared.Serialization.UltraCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
	]
	public class UltraExplorerBarContainerControl : IGPanel, ICodeDomSerializableEX, IDockableControl, IEmbeddedControl
	{
		#region Private Data Members

		private UltraExplorerBar explorerBar;
		private UltraExplorerBarGroup group;

		private Rectangle lastDisplayRectPainted;
		private string lastGroupKey = string.Empty;
		/// <summary>
		/// -1 means no group has ever been detached.
		/// </summary>
		private int lastGroupIndex = -1;

		#endregion Private Data Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraExplorerBarContainerControl"/>.
		/// </summary>
		public UltraExplorerBarContainerControl() : base()
			{
			// AllPaintingInWmPaint with UserPaint routes background painting through
			// OnPaintBackground, where the group's transparent background is drawn.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}
		#endregion Constructor	
		#region Methods

		private void DrawBackColorHelper( System.Drawing.Graphics g, ref Infragistics.Win.AppearanceData appdata, System.Windows.Forms.Control control, System.Drawing.Rectangle rect, System.Drawing.Rectangle clip, int leftOffset, int topOffset )
		{
			// The origin is saved so that the shift applied for the scroll offset can be undone
			// after drawing.
			Point oldRenderingOrigin = g.RenderingOrigin;

			// Scale the graphics to go past the scrolled area
			if ( leftOffset != 0 || topOffset != 0 )
			{
				// Shifts drawing back by the scroll offset so the background lines up with the
				// unscrolled content; the clip is moved the other way to stay in device space.
				// With leftOffset 10, content at x=0 is drawn at x=-10 and a clip at x=0 becomes
				// x=10.
				g.TranslateTransform( -leftOffset, -topOffset );
				g.RenderingOrigin = new Point( -leftOffset, -topOffset );
				clip.Offset( leftOffset, topOffset );
			}

			DrawUtility.DrawBackColor(
					control,
					g,
					ref appdata,
					rect,
					clip,
					this.group.EnabledResolved,
					ExplorerBar.AlphaBlendMode,
					false
				);

			g.RenderingOrigin = oldRenderingOrigin;
			// Undoes the earlier negative translation; with zero offsets this adds nothing.
			g.TranslateTransform(leftOffset, topOffset);
		}
		
		#region Internal Methods
		internal void Initialize(UltraExplorerBar explorerBar, UltraExplorerBarGroup group)
		{
			// When the control is detached from its group, the group's key and index are kept so
			// that LastGroupKey and LastGroupIndex can still identify it afterwards.
			if (group == null && this.group != null)
			{
				this.lastGroupKey = this.group.Key;
				this.lastGroupIndex = this.group.Index;
			}
			this.explorerBar = explorerBar;
			this.group = group;		
		}
		#endregion Internal Methods
		#endregion Methods
	
		#region Properties
		#region Internal
		internal UltraExplorerBar ExplorerBar
		{
			get
			{
				return this.explorerBar;
			}
		}
		internal UltraExplorerBarGroup Group
		{
			get
			{
				return this.group;
			}
		}
		internal int LastGroupIndex
		{
			get
			{
				// While attached, the live group's index wins over the saved one.
				if (this.Group != null)
					return this.Group.Index;
				return this.lastGroupIndex;
			}
		}
		internal string LastGroupKey
		{
			get
			{
				// While attached, the live group's key wins over the saved one.
				if (this.Group != null)
					return this.Group.Key;
				return this.lastGroupKey;
			}
		}
		#endregion Internal		
		#region Public
		#region Base Overrides
		#region BackColor

		/// <summary>
		/// Hidden from the designer and the editor, so the back colour is not serialized or offered
		/// for editing here.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}

			set
			{
				base.BackColor = value;
			}
		}
		#endregion BackColor
		#endregion Base Overrides		
		#endregion Public		
		#endregion Properties
		
		#region Event Handlers

		/// <summary>
		/// Called to raise the Paint event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Raises Paint without calling base.OnPaint.
			this.RaisePaintEvent(this, e);			
		}
		private bool PaintBackground(PaintEventArgs e)
		{
			// Returns false when no group can be painted, so OnPaintBackground falls back to the
			// base background.
			if(this.ExplorerBar == null || this.group == null)
				return false; 

			UltraExplorerBarGroup group = this.group;

			if(group == null || group.ParentCollection == null)
				return false;			
		
			// When not subclassing, a change of DisplayRectangle alone does not trigger a repaint,
			// so it is tracked across paints.
			if(!this.CanSubclass)
			{
				// If the display rectangle changed since the last time it was painted, 
				// force a repaint
				//
				if (!this.lastDisplayRectPainted.IsEmpty && this.lastDisplayRectPainted != this.DisplayRectangle &&
					// Only worry about a change if it's different than the client rect.
					// Note that we only track the display rect, because the client rect
					// behaves just fine when it changes.
					this.ClientRectangle != this.DisplayRectangle)
				{
					this.Invalidate(false);
				}

				// Recorded after the comparison so that the next paint compares against this one.
				this.lastDisplayRectPainted = this.DisplayRectangle;
			}

			// Try getting the UIElement from the group first. If we couldn't get it, the UIElement may be out of date and we need to 
			// refresh it.
			UIElement element = UltraExplorerBarUtility.GetGroupUIElement( group );

			// Make sure our elements are current
			if ( element == null && ExplorerBar != null && ExplorerBar.UIElement != null )
			{
				// Marks the child elements dirty, rebuilds them, and then forces the bar to paint
				// synchronously, so the group element exists before the transparent background is
				// drawn.
				ExplorerBar.UIElement.DirtyChildElements( false );
				ExplorerBar.UIElement.VerifyChildElements( true );

				ExplorerBar.Update();
			}

            // Draws the parent's look through this control so it appears transparent.
            this.PaintTransparentBackground(e.Graphics, e.ClipRectangle);
			return true;
		}

		/// <summary>
		/// Paints the background of the control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// Base painting runs only when no group is available.
			if (!this.PaintBackground(e))
                base.OnPaintBackground(e);
		}
		#endregion Event Handlers

		#region ICodeDomSerializable Members

		void ICodeDomSerializable.AfterDeserialize(IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializable.BeforeSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		void ICodeDomSerializable.AfterSerialize(CodeDomSerializationInfo serializationInfo)
		{
		}

		#endregion

		#region ICodeDomSerializableEX Members

		void ICodeDomSerializableEX.AfterDeserializationCompleted(System.ComponentModel.Design.Serialization.IDesignerSerializationManager manager)
		{
		}

		void ICodeDomSerializableEX.AfterSerializationCompleted(System.ComponentModel.Design.Serialization.IDesignerSerializationManager manager)
		{
		}

		#endregion

		#region IDockableControl Members

		bool IDockableControl.AllowDocking
		{
			// Reports that this container control cannot be docked.
			get { return false; }
		}

		#endregion
		#region IEmbeddedControl Members

		UIElement IEmbeddedControl.OwningElement
		{
			get
			{
				// Skips the lookup while the bar is disposing or disposed, so no element tree of a
				// dying control is touched.
				if (
					this.group != null
					&&
					this.explorerBar != null
					&&
					!this.explorerBar.IsDisposed
					&&
					!this.explorerBar.Disposing
					&&
					this.explorerBar.UIElement != null)
				{
					// Brings child elements up to date before the group's element is looked up.
					this.explorerBar.UIElement.VerifyChildElements(true);
					UIElement groupElement = UltraExplorerBarUtility.GetGroupUIElement(this.group);

					if (groupElement != null)
						return groupElement.GetDescendant(typeof(ItemAreaInnerUIElement));
				}

				// Null when there is no group, no bar, or no element found.
				return null;
			}
		}

		#endregion	
	}
}
