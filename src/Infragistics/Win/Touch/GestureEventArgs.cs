using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// The arguments of a gesture event: where the gesture is, in client coordinates of the
	/// control, and whether a handler has handled it.
	/// </summary>
	public class GestureEventArgs : EventArgs
	{
		// The gesture ids (GID_) and flags (GF_) of a GESTUREINFO.
		private const uint GID_BEGIN = 1;
		private const uint GID_END = 2;
		private const uint GID_ZOOM = 3;
		private const uint GID_PAN = 4;
		private const uint GID_ROTATE = 5;
		private const uint GID_TWOFINGERTAP = 6;
		private const uint GID_PRESSANDTAP = 7;
		internal const uint GF_BEGIN = 0x1;
		internal const uint GF_INERTIA = 0x2;
		internal const uint GF_END = 0x4;

		private readonly Point location;
		private readonly uint flags;
		private bool handled;

		/// <summary>
		/// Creates the arguments of a gesture at <paramref name="location"/>.
		/// </summary>
		public GestureEventArgs(Point location) : this(location, 0)
		{
		}

		internal GestureEventArgs(Point location, uint flags)
		{
			this.location = location;
			this.flags = flags;
		}

		/// <summary>
		/// Where the gesture is, in client coordinates.
		/// </summary>
		public Point Location
		{
			get { return this.location; }
		}

		/// <summary>
		/// The gesture the arguments are for.
		/// </summary>
		public virtual Gesture Gesture
		{
			get { return Gesture.None; }
		}

		/// <summary>
		/// Whether this message begins the gesture.
		/// </summary>
		public bool IsBeginning
		{
			get { return (this.flags & GF_BEGIN) != 0; }
		}

		/// <summary>
		/// Whether this message ends the gesture.
		/// </summary>
		public bool IsEnding
		{
			get { return (this.flags & GF_END) != 0; }
		}

		/// <summary>
		/// Whether the gesture goes on by inertia after the fingers have left.
		/// </summary>
		public bool IsInertia
		{
			get { return (this.flags & GF_INERTIA) != 0; }
		}

		/// <summary>
		/// Whether a handler has handled the gesture; a handled gesture gets no default action.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}

		/// <summary>
		/// The gesture a GESTUREINFO reports; the begin and end messages report none.
		/// </summary>
		internal static Gesture GestureFromGestureInfo(ref TouchSupport.GESTUREINFO info)
		{
			switch (info.dwID)
			{
				case GID_ZOOM:
					return Gesture.Zoom;
				case GID_PAN:
					return Gesture.Pan;
				case GID_ROTATE:
					return Gesture.Rotate;
				case GID_TWOFINGERTAP:
					return Gesture.TwoFingerTap;
				case GID_PRESSANDTAP:
					return Gesture.PressAndTap;
			}

			return Gesture.None;
		}

		/// <summary>
		/// The arguments of the event a GESTUREINFO raises on <paramref name="control"/>, or null
		/// when it raises none. <paramref name="origin"/> is where the gesture began, in client
		/// coordinates.
		/// </summary>
		internal static GestureEventArgs Create(Control control, ref TouchSupport.GESTUREINFO info, Point origin)
		{
			Point location = new Point(info.ptsLocationX, info.ptsLocationY);
			if (control != null)
				location = control.PointToClient(location);

			switch (info.dwID)
			{
				case GID_PAN:
					return new PanGestureEventArgs(location, new Size(location.X - origin.X, location.Y - origin.Y), info.dwFlags);
				case GID_ZOOM:
					return new ZoomGestureEventArgs(location, (long)info.ullArguments, info.dwFlags);
				case GID_ROTATE:
					// The angle is packed into the low 16 bits, 0 to 65535 spanning -2 pi to 2 pi.
					double angle = ((info.ullArguments & 0xFFFF) / 65535.0) * 4.0 * Math.PI - 2.0 * Math.PI;
					return new RotateGestureEventArgs(location, angle, info.dwFlags);
				case GID_TWOFINGERTAP:
					return new TwoFingerTapGestureEventArgs(location, (long)info.ullArguments, info.dwFlags);
				case GID_PRESSANDTAP:
					// The offset of the tapping finger is packed as two shorts.
					short dx = unchecked((short)(info.ullArguments & 0xFFFF));
					short dy = unchecked((short)((info.ullArguments >> 16) & 0xFFFF));
					return new PressAndTapGestureEventArgs(location, new Size(dx, dy), info.dwFlags);
			}

			return null;
		}

		/// <summary>
		/// The id of the event a gesture raises.
		/// </summary>
		internal static GestureEventIds ToEventId(Gesture gesture)
		{
			switch (gesture)
			{
				case Gesture.Pan:
					return GestureEventIds.PanGesture;
				case Gesture.Zoom:
					return GestureEventIds.ZoomGesture;
				case Gesture.Rotate:
					return GestureEventIds.RotateGesture;
				case Gesture.PressAndTap:
					return GestureEventIds.PressAndTapGesture;
				case Gesture.TwoFingerTap:
					return GestureEventIds.TwoFingerTapGesture;
				case Gesture.PressAndHold:
					return GestureEventIds.PressAndHoldGesture;
			}

			return GestureEventIds.GestureCompleted;
		}
	}

	/// <summary>
	/// The arguments of the GestureQueryStatus event: which gestures the control wants at a point.
	/// </summary>
	public class GestureQueryStatusEventArgs : GestureEventArgs
	{
		private GestureModes mode;

		public GestureQueryStatusEventArgs(Point location, GestureModes mode) : base(location)
		{
			this.mode = mode;
		}

		/// <summary>
		/// The gestures the control wants.
		/// </summary>
		public GestureModes Mode
		{
			get { return this.mode; }
			set { this.mode = value; }
		}
	}

	/// <summary>
	/// The arguments of the GestureStarting event; a handler can cancel the gesture.
	/// </summary>
	public class GestureStartingEventArgs : GestureEventArgs
	{
		private readonly Gesture gesture;
		private bool cancel;

		public GestureStartingEventArgs(Point location, Gesture gesture) : base(location)
		{
			this.gesture = gesture;
		}

		public Gesture Gesture
		{
			get { return this.gesture; }
		}

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}

	/// <summary>
	/// The arguments of the GestureCompleted event.
	/// </summary>
	public class GestureCompletedEventArgs : GestureEventArgs
	{
		private readonly Gesture gesture;
		private readonly bool canceled;

		public GestureCompletedEventArgs(Point location, Gesture gesture, bool canceled) : base(location)
		{
			this.gesture = gesture;
			this.canceled = canceled;
		}

		public Gesture Gesture
		{
			get { return this.gesture; }
		}

		/// <summary>
		/// Whether the gesture was canceled before it completed.
		/// </summary>
		public bool Canceled
		{
			get { return this.canceled; }
		}
	}

	/// <summary>
	/// The arguments of a pan: how far the fingers have moved since the pan began.
	/// </summary>
	public class PanGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The pan gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.Pan; }
		}

		private readonly Size delta;

		internal PanGestureEventArgs(Point location, Size delta, uint flags) : base(location, flags)
		{
			this.delta = delta;
		}

		public Size Delta
		{
			get { return this.delta; }
		}
	}

	/// <summary>
	/// The arguments of a zoom: the distance between the two fingers.
	/// </summary>
	public class ZoomGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The zoom gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.Zoom; }
		}

		private readonly long distance;

		internal ZoomGestureEventArgs(Point location, long distance, uint flags) : base(location, flags)
		{
			this.distance = distance;
		}

		public long Distance
		{
			get { return this.distance; }
		}
	}

	/// <summary>
	/// The arguments of a rotation: the angle turned, in radians.
	/// </summary>
	public class RotateGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The rotate gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.Rotate; }
		}

		private readonly double angle;

		internal RotateGestureEventArgs(Point location, double angle, uint flags) : base(location, flags)
		{
			this.angle = angle;
		}

		public double Angle
		{
			get { return this.angle; }
		}
	}

	/// <summary>
	/// The arguments of a two-finger tap: the distance between the fingers.
	/// </summary>
	public class TwoFingerTapGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The two finger tap gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.TwoFingerTap; }
		}

		private readonly long distance;

		internal TwoFingerTapGestureEventArgs(Point location, long distance, uint flags) : base(location, flags)
		{
			this.distance = distance;
		}

		public long Distance
		{
			get { return this.distance; }
		}
	}

	/// <summary>
	/// The arguments of a press-and-tap: where the second finger tapped, relative to the first.
	/// </summary>
	public class PressAndTapGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The press and tap gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.PressAndTap; }
		}

		private readonly Size delta;

		internal PressAndTapGestureEventArgs(Point location, Size delta, uint flags) : base(location, flags)
		{
			this.delta = delta;
		}

		public Size Delta
		{
			get { return this.delta; }
		}
	}

	/// <summary>
	/// The arguments of a press-and-hold.
	/// </summary>
	public class PressAndHoldGestureEventArgs : GestureEventArgs
	{
		/// <summary>
		/// The press and hold gesture.
		/// </summary>
		public override Gesture Gesture
		{
			get { return Gesture.PressAndHold; }
		}

		public PressAndHoldGestureEventArgs(Point location) : base(location)
		{
		}
	}
}
