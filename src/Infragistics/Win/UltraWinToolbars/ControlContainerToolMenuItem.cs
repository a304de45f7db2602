/*
 * Presents a control container tool's hosted control as a resizable menu item, sizing the item
 * around that control instead of around text. Size, MinimumSize and MaximumSize turn a control
 * size into an item size through GetSizeBasedOnControlSize, and SetSizeInternal goes the other way
 * by resizing the control by the difference. The control's size is captured the first time Size or
 * MinimumSize is read, and ResetCache puts it back and clears it. The remaining overrides turn off
 * text, drop-downs, clicks, shortcuts and the active look, and pass enabled, recently-used and
 * click-count state through to the tool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Menu item that hosts the control of a control container tool.
	/// </summary>
	internal class ControlContainerToolMenuItem : ToolMenuItem
	{
		#region Member Variables

		/// <summary>
		/// Padding in pixels that GetSizeBasedOnControlSize adds to the control's width (right) and
		/// height (top) when it computes the item size.
		/// </summary>
		internal const int RightPadding = 7;
		internal const int TopPadding = 4;

		/// <summary>
		/// Guard flag so that a nested SetSizeInternal call made while the control is being resized
		/// returns at once instead of resizing the control a second time.
		/// </summary>
		private bool isInSetSizeInternal;
		/// <summary>
		/// The first control size seen, which MinimumSize uses as its floor and ResetCache
		/// restores; Size.Empty means it has not been captured yet.
		/// </summary>
		private Size originalControlSize;

		#endregion //Member Variables

		#region Constructor

		public ControlContainerToolMenuItem( ToolBase tool ) : base( tool )
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		protected internal override bool AllowResize
		{
			get { return true; }
		}

		protected internal override void DisplayCustomizeContextMenu( Point location )
		{
			// Inside a control container menu the customize context menu is suppressed entirely.
			if ( this.MenuAgent.IsControlContainer )
				return;

			base.DisplayCustomizeContextMenu( location );
		}

		protected internal override bool DisplayImage
		{
			get
			{
				if ( this.MenuAgent.IsControlContainer )
					return false;

				return base.DisplayImage;
			}
		}

		protected internal override bool DisplayText
		{
			get { return this.Tool.InstanceDisplaysText; }
		}

		protected internal override bool DrawAsActive
		{
			get { return false; }
		}

		protected internal override void DropDown( Control owningControl, Point point, Rectangle exclusionRect, DropDownPosition dropDownPosition, bool delay, bool closeIfAlreadyOpen, bool alignRight, bool autocloseDropdown )
		{
		}

		protected internal override EmbeddableEditorBase Editor
		{
			get { return null; }
		}

		protected internal override bool Enabled
		{
			get { return this.Tool.EnabledResolved; }
		}

		protected internal override void OnClick()
		{
		}

		internal override bool IsActive
		{
			get { return this.Tool.DrawAsActive; }
		}

		protected internal override Size GetTextSize()
		{
			return this.Tool.CalculateLogicalSizeOfToolInstanceHelper();
		}

		protected internal override Size GetTextSize( ref AppearanceData appearance )
		{
			return this.Tool.CalculateLogicalSizeOfToolInstanceHelper();
		}

		protected internal override ImageList ImageList
		{
			get { return this.Tool.ImageList; }
		}

		protected internal override VAlign ImageVerticalAlignment
		{
			get { return VAlign.Top; }
		}

		protected internal override int IncrementClickCount()
		{
			return this.Tool.IncrementClickCount();
		}

		protected internal override bool IsBeingCustomized
		{
			get { return this.ToolbarsManager.CustomizingTool( this.Tool ); }
			set { this.ToolbarsManager.ToolBeingCustomized = this.Tool; }
		}

		protected internal override bool IsOpen
		{
			get { return false; }
		}

		protected internal override bool IsPopup
		{
			get { return false; }
		}

		protected internal override Size MaximumSize
		{
			get
			{
				Control control = this.GetControl();

				if ( control == null )
					return base.Size;

				// Example: with a non-text area of 20x22 and a control maximum of 100x0, maxSize
				// is (20+100+7, max(0+4, 22)) = 127x22, and its height is then replaced by the
				// virtual screen height because 0 means unbounded. The result is never smaller
				// than CachedSize in either dimension.
				Size maxControlSize = control.MaximumSize;

				// a dimension of 0 means the control has no maximum there
				bool unboundedWidth = maxControlSize.Width == 0;
				bool unboundedHeight = maxControlSize.Height == 0;

				Size maxSize = this.GetSizeBasedOnControlSize( maxControlSize );
				Size cachedSize = this.CachedSize;
				Size screenSize = SystemInformation.VirtualScreen.Size;

				if ( unboundedWidth )
					maxSize.Width = screenSize.Width;

				if ( unboundedHeight )
					maxSize.Height = screenSize.Height;

				return new Size( Math.Max( maxSize.Width, cachedSize.Width ), Math.Max( maxSize.Height, cachedSize.Height ) );
			}
		}

		protected internal override Size MinimumSize
		{
			get
			{
				// If the control is null the size stays empty, and the minimum is then only the
				// non-text area with the padding applied to a zero control size.
				if ( this.originalControlSize.IsEmpty )
				{
					Control control = this.GetControl();

					if ( control != null )
						this.originalControlSize = control.Size;
				}

				return this.GetSizeBasedOnControlSize( this.originalControlSize );
			}
		}

		protected internal override bool RecentlyUsed
		{
			get { return this.Tool.RecentlyUsedResolved; }
		}

		/// <summary>
		/// Example: a 100x20 control with a 20x22 non-text area gives a current item size of
		/// 127x24; a new size of 150x24 gives a delta of 23x0, so the control becomes 123x20.
		/// </summary>
		internal override void SetSizeInternal( Size newSize )
		{
			if ( this.isInSetSizeInternal )
				return;

			this.isInSetSizeInternal = true;

			try
			{
				Control control = this.GetControl();

				if ( control != null )
				{
					// resize the control by the difference between the new and the current item size
					Size currentSize = this.GetSizeBasedOnControlSize( control.Size );
					Size delta = newSize - currentSize;
					control.Size = control.Size + delta;
				}

				base.SetSizeInternal( newSize );
			}
			finally
			{
				this.isInSetSizeInternal = false;
			}
		}

		protected internal override string ShortcutText
		{
			get { return string.Empty; }
		}

		protected internal override Size Size
		{
			get
			{
				Control control = this.GetControl();

				if ( control == null )
					return base.Size;

				if ( this.originalControlSize.IsEmpty )
					this.originalControlSize = control.Size;

				Size size = this.GetSizeBasedOnControlSize( control.Size );
				// Only the width is clamped to the menu agent's constraint; the height always
				// follows the control.
				int widthConstraint = this.MenuAgent.GetWidthConstraint( this );

				if ( size.Width > widthConstraint )
					size.Width = widthConstraint;

				return size;
			}
		}

		protected internal override string Text
		{
			get { return string.Empty; }
		}

		protected internal override Size GetTextAreaSize( int widthConstraint )
		{
			return this.Tool.CalculateLogicalSizeOfToolInstanceHelper();
		}

		#endregion //Base Class Overrides

		#region Private Methods

		private Control GetControl()
		{
			ToolBase tool = this.Tool;

			if ( tool == null )
				return null;

			return tool.Control;
		}

		/// <summary>
		/// Height is the larger of the control height plus TopPadding and the non-text area height,
		/// while width adds the control width plus RightPadding to the non-text width, so
		/// SetSizeInternal can invert the width exactly.
		/// </summary>
		private Size GetSizeBasedOnControlSize( Size controlSize )
		{
			Size size = this.GetNonTextAreaSize();

			size.Height = Math.Max( controlSize.Height + TopPadding, size.Height );
			size.Width = size.Width + ( controlSize.Width + RightPadding );

			return size;
		}

		#endregion //Private Methods

		#region ResetCache

		/// <summary>
		/// Restores the control only if a size was captured, then clears the capture so the next
		/// Size or MinimumSize read records the control's current size.
		/// </summary>
		internal void ResetCache()
		{
			Control control = this.GetControl();

			if ( control != null && !this.originalControlSize.IsEmpty )
				control.Size = this.originalControlSize;

			this.originalControlSize = Size.Empty;
		}

		#endregion //ResetCache
	}
}
