using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
	#region Base Class
	/// <summary>
    /// Base class for events that occur while splitter dragging (public framework wrapper for internal use class).
	/// </summary>
	public abstract class SplitterDragEventArgsBase : EventArgs
	{
		private Orientation splitterOrientation;
		private Control targetControl;

		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDragEventArgsBase"/>
		/// </summary>
		/// <param name="targetControl">The control that is being resized by dragging</param>
		/// <param name="splitterOrientation">The orientation of the active splitter</param>
		public SplitterDragEventArgsBase( Control targetControl, Orientation splitterOrientation )
		{
			// Values are stored as given; no null check is made on the target control.
			this.targetControl = targetControl;
			this.splitterOrientation = splitterOrientation;
		}
		#endregion // Constructor

		#region Properties

		#region SplitterOrientation

		/// <summary>
		/// Gets the orienation of the splitter that is being dragged
		/// </summary>
		public Orientation SplitterOrientation
		{
			get { return this.splitterOrientation; }
		}
		#endregion // SplitterOrientation

		#region TargetControl

		/// <summary>
		/// Gets the control that is being resized by dragging
		/// </summary>
		public Control TargetControl
		{
			get { return this.targetControl; }
		}
		#endregion // TargetControl

		#endregion // Properties		
	}
	#endregion // Base Class

	#region SplitterDragInProgressEventArgsBase
	/// <summary>
    /// Base class for events that occur while splitter dragging (public framework wrapper for internal use class).
	/// </summary>
	public abstract class SplitterDragInProgressEventArgsBase : SplitterDragEventArgsBase
	{
		// Private Vars
		private Point	mouseLocation;
		/// <summary>
		/// Extents are measured along the drag axis, which depends on the splitter orientation.
		/// </summary>
		private int		originalTargetExtent;
		private int		minTargetExtent;
		private int		maxTargetExtent;

		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDragInProgressEventArgsBase"/>
		/// </summary>
		/// <param name="targetControl">The control being resized</param>
		/// <param name="splitterOrientation">The orientation of the active splitter</param>
		/// <param name="mouseLocation">The mouse location</param>
		/// <param name="originalTargetExtent">The original size of the target element - the one in the operation</param>
		/// <param name="minTargetExtent">The minimum size that the target element can assume for this operation</param>
		/// <param name="maxTargetExtent">The maximum size that the target element may assume for this operation</param>
		public SplitterDragInProgressEventArgsBase
		(
			Control			targetControl,
			Orientation		splitterOrientation,
			Point			mouseLocation,
			int				originalTargetExtent,
			int				minTargetExtent,
			int				maxTargetExtent
		)
		: base( targetControl, splitterOrientation )
		{
			this.mouseLocation			= mouseLocation;
			this.originalTargetExtent	= originalTargetExtent;
			this.minTargetExtent		= minTargetExtent;
			this.maxTargetExtent		= maxTargetExtent;
		}
		#endregion // Constructor

		#region Properties
	
		#region MouseLocation
		/// <summary>
		/// Gets the location of the mouse as part of the drag operation. Read-Only
		/// </summary>
		public Point MouseLocation
		{
			get { return this.mouseLocation; }
		}
		#endregion // MouseLocation
		#region OriginalTargetExtent
		/// <summary>
		/// Gets the original size of the target element - the one involved in the operation. Read-Only
		/// </summary>
		public int OriginalTargetExtent
		{
			get { return this.originalTargetExtent; }
		}
		#endregion // OriginalTargetExtent
		#region MinTargetExtent
		/// <summary>
		/// Gets the minimum size that the target element may assume for this drag operation. Read-Only
		/// </summary>
		public int MinTargetExtent
		{
			get { return this.minTargetExtent; }
		}
		#endregion // MinTargetExtent
		#region MaxTargetExtent
		/// <summary>
		/// Gets the maximum size that the target element may assume for this drag operation. Read-Only
		/// </summary>
		public int MaxTargetExtent
		{
			get { return this.maxTargetExtent; }
		}
		#endregion // MaxTargetExtent
	
		#endregion // Properties	
	}
	#endregion // SplitterDragInProgressEventArgsBase
	
	#region SplitterDragStartEventArgs
	/// <summary>
    /// Provides data for the <see cref="UltraSplitter.SplitterDragStart"/> event (public framework wrapper for internal use class).
	/// </summary>
	public class SplitterDragStartEventArgs : SplitterDragEventArgsBase
	{
		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDragStartEventArgs"/>
		/// </summary>
		/// <param name="targetControl">The control that is being resized by dragging</param>
		/// <param name="splitterOrientation">The orientation of the active splitter</param>
		public SplitterDragStartEventArgs(	Control targetControl, Orientation splitterOrientation )
		: base( targetControl, splitterOrientation )
		{
		}
		#endregion // Constructor		
	}
	#endregion // SplitterDragStartEventArgs

	#region SplitterDraggingEventArgs
	/// <summary>
	/// Provides data for the <see cref="UltraSplitter.SplitterDragging"/> event (public framework wrapper for internal use class).
	/// </summary>
	public class SplitterDraggingEventArgs : SplitterDragInProgressEventArgsBase
	{
		// Private Vars
		private int		newTargetExtent;

		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDraggingEventArgs"/>
        /// </summary>
        /// <param name="targetControl">The control being resized</param>
		/// <param name="splitterOrientation">The orientation of the active splitter</param>
		/// <param name="mouseLocation">The mouse location</param>
		/// <param name="originalTargetExtent">The original size of the target element - the one in the operation</param>
		/// <param name="newTargetExtent">The new size of the target after the operation is completed</param>
		/// <param name="minTargetExtent">The minimum size that the target element can assume for this operation</param>
		/// <param name="maxTargetExtent">The maximum size that the target element may assume for this operation</param>
		public SplitterDraggingEventArgs
		(
			Control			targetControl,
			Orientation		splitterOrientation,
			Point			mouseLocation,
			int				originalTargetExtent,
			int				newTargetExtent,
			int				minTargetExtent,
			int				maxTargetExtent
		)
		:	base(	targetControl,
				splitterOrientation,
				mouseLocation,
				originalTargetExtent,
				minTargetExtent,
				maxTargetExtent	)
		{
			// The constructor stores the value without clamping; only the property setter enforces
			// the min and max limits.
			this.newTargetExtent	= newTargetExtent;
		}
		#endregion // Constructor

		#region Properties

		#region NewTargetExtent		
		/// <summary>
		/// Gets / sets the new size of the target after the operation is completed
		/// </summary>
		public int NewTargetExtent
		{
			get { return this.newTargetExtent; }
			set
			{
				// Min is applied before max, so if a handler's limits crossed, the maximum would
				// win; for example min 50, max 300 and a value of 20 yields 50.
				if ( value < this.MinTargetExtent )
					value = this.MinTargetExtent;
				if ( value > this.MaxTargetExtent )
					value = this.MaxTargetExtent;
				this.newTargetExtent = value;
			}
		}
		#endregion // NewTargetExtent

		#endregion // Properties		
	}
	#endregion // SplitterDraggingEventArgs

	#region SplitterDragCompletedEventArgs
	/// <summary>
	/// Provides data for the <see cref="UltraSplitter.SplitterDragCompleted"/> event (public framework wrapper for internal use class).
	/// </summary>
	public class SplitterDragCompletedEventArgs : SplitterDragInProgressEventArgsBase
	{
		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDragCompletedEventArgs"/>
        /// </summary>
        /// <param name="targetControl">The control being resized</param>
		/// <param name="splitterOrientation">The orientation of the active splitter</param>
		/// <param name="mouseLocation">The mouse location</param>
		/// <param name="originalTargetExtent">The original size of the target element - the one in the operation</param>
		/// <param name="minTargetExtent">The minimum size that the target element can assume for this operation</param>
		/// <param name="maxTargetExtent">The maximum size that the target element may assume for this operation</param>
		public SplitterDragCompletedEventArgs
		(
			Control			targetControl,
			Orientation		splitterOrientation,
			Point			mouseLocation,
			int				originalTargetExtent,
			int				minTargetExtent,
			int				maxTargetExtent
		)
		:	base(	targetControl,
				splitterOrientation,
				mouseLocation,
				originalTargetExtent,
				minTargetExtent,
				maxTargetExtent	)
		{
		}
		#endregion // Constructor		
	}
	#endregion // SplitterDragCompletedEventArgs

	#region SplitterDragCancelledEventArgs
	/// <summary>
	/// Provides data for the <see cref="UltraSplitter.SplitterDragCancelled"/> event (public framework wrapper for internal use class).
	/// </summary>
	public class SplitterDragCancelledEventArgs : SplitterDragEventArgsBase
	{
		#region Constructor
        /// <summary>
        /// Initializes a new <see cref="SplitterDragCancelledEventArgs"/>
        /// </summary>
        /// <param name="targetControl">The control being resized</param>
		/// <param name="orienation">The orientation of the active splitter</param>
		public SplitterDragCancelledEventArgs
		(
			Control			targetControl,
			Orientation		orienation
		)
		:	base( targetControl, orienation )
		{
		}
		#endregion // Constructor		
	}
	#endregion // SplitterDragCancelledEventArgs
}
