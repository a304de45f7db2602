using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// Where and for whom a popup shows: its owner, the control it drops down from, its preferred location, the
	/// rectangle it must not cover and whether it aligns right of its location.
	/// </summary>
	public class PopupInfo
	{
		private Control owner;
		private Control sourceControl;
		private Point preferredLocation;
		private Rectangle exclusionRect = Rectangle.Empty;
		private bool alignRight;
		private DropDownPosition position = DropDownPosition.BelowExclusionRect;

		/// <summary>
		/// Initializes a new instance for the given owner (null: the popup makes an owner of its own).
		/// </summary>
		public PopupInfo( Control owner )
		{
			this.owner = owner;
		}

		/// <summary>The control that owns the popup.</summary>
		public Control Owner
		{
			get { return this.owner; }
		}

		/// <summary>The control the popup drops down from.</summary>
		public Control SourceControl
		{
			get { return this.sourceControl; }
			set { this.sourceControl = value; }
		}

		/// <summary>The preferred location of the popup, in screen coordinates.</summary>
		public Point PreferredLocation
		{
			get { return this.preferredLocation; }
			set { this.preferredLocation = value; }
		}

		/// <summary>The rectangle, in screen coordinates, the popup must not cover.</summary>
		public Rectangle ExclusionRect
		{
			get { return this.exclusionRect; }
			set { this.exclusionRect = value; }
		}

		/// <summary>Whether the popup's right edge aligns with its preferred location.</summary>
		public bool AlignRight
		{
			get { return this.alignRight; }
			set { this.alignRight = value; }
		}

		/// <summary>Where the popup shows relative to its exclusion rectangle.</summary>
		public DropDownPosition Position
		{
			get { return this.position; }
			set { this.position = value; }
		}
	}
}
