using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Tracks the mouse's button state.
	/// </summary>
	public struct MouseMessageInfo
	{
		#region Fields

		private System.Windows.Forms.MouseButtons buttons;
		private MouseMessageType mouseMessageType;
		private int x;
		private int y;

		/// <summary>
		/// False in the four-argument constructor.
		/// </summary>
		private bool allowButtonOverride;

		#endregion
	
		#region Constructors
	
		/// <summary>
		/// Coordinates are stored as given, without conversion.
		/// </summary>
		public MouseMessageInfo( System.Windows.Forms.MouseButtons buttons, MouseMessageType mouseMessageType,
			int x, int y): this(buttons, mouseMessageType, x, y, false)
		{
		}

		public MouseMessageInfo(System.Windows.Forms.MouseButtons buttons, MouseMessageType mouseMessageType,
			int x, int y, bool allowButtonOverride)
		{
			this.buttons		= buttons;
			this.mouseMessageType		= mouseMessageType;
			this.x				= x;
			this.y				= y;

			this.allowButtonOverride = allowButtonOverride;
		}
		#endregion
	
		#region Properties

		/// <summary>
		/// Gets the mouse button that was pressed.
		/// </summary>
		public System.Windows.Forms.MouseButtons Buttons
		{
			get {return buttons;}
		}

		/// <summary>
		/// Gets the type of mouse message that an operation would cause the control to display.
		/// </summary>
		public MouseMessageType MouseMessageType
		{
			get { return this.mouseMessageType; }
		}

		/// <summary>
		/// Gets the x-coordinate of the mouse's position.
		/// </summary>
		public int X
		{
			get {return x;}
		}

		/// <summary>
		/// Gets the y-coordinate of the mouse's position.
		/// </summary>
		public int Y
		{
			get {return y;}
		}
		/// <summary>
		/// Indicates whether the operation accepts a <see cref="System.Windows.Forms.MouseButtons"/> instance containing one or more Buttons other than the button supplied in the MouseMessageInfo.
		/// </summary>
		public bool AllowButtonOverride
		{
			get { return this.allowButtonOverride; }
		}
		#endregion
	}
}
