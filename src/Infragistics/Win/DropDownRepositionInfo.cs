using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// How the <see cref="DropDownManager"/> may move and size a drop-down to keep it on the screen:
	/// the smallest size it may shrink to, whether room is left for its shadow, where its grab
	/// handle sits and what to do when it spans monitors.
	/// </summary>
	public class DropDownRepositionInfo
	{
		private Size minimumSize = Size.Empty;
		private bool leaveRoomForShadows = true;
		private GrabHandleLocation grabHandleLocation = GrabHandleLocation.None;
		private SplitMonitorAction splitMonitorAction;

		/// <summary>
		/// Creates the default information: no minimum size, room for shadows, no grab handle, and a
		/// drop-down that spans monitors goes to the monitor holding most of it.
		/// </summary>
		public DropDownRepositionInfo() : this(SplitMonitorAction.UseMonitorWithLargerDropRectPortion)
		{
		}

		/// <summary>
		/// Creates the default information with <paramref name="splitMonitorAction"/>.
		/// </summary>
		public DropDownRepositionInfo(SplitMonitorAction splitMonitorAction)
		{
			this.splitMonitorAction = splitMonitorAction;
		}

		/// <summary>
		/// The size the drop-down is not shrunk below.
		/// </summary>
		public Size MinimumSize
		{
			get { return this.minimumSize; }
			set { this.minimumSize = value; }
		}

		/// <summary>
		/// Whether room is left on the screen for the drop-down's shadow.
		/// </summary>
		public bool LeaveRoomForShadows
		{
			get { return this.leaveRoomForShadows; }
			set { this.leaveRoomForShadows = value; }
		}

		/// <summary>
		/// Where the drop-down's grab handle is.
		/// </summary>
		public GrabHandleLocation GrabHandleLocation
		{
			get { return this.grabHandleLocation; }
			set { this.grabHandleLocation = value; }
		}

		/// <summary>
		/// What to do when the drop-down spans monitors.
		/// </summary>
		public SplitMonitorAction SplitMonitorAction
		{
			get { return this.splitMonitorAction; }
			set { this.splitMonitorAction = value; }
		}
	}
}
