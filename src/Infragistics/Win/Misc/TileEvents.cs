using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace Infragistics.Win.Misc
{
	using Infragistics.Shared;
    using Infragistics.Win.UIActionNotification;


    /// <summary>
    /// A class to manage delayed tile events.
    /// </summary>
    /// <remarks>
    /// Based on information received we can determine if certain events are fired immediately or
    /// at a later time. This class facilitates the storage of these events so that they can be fired
    /// at a later time.
    /// </remarks>
    internal class TileEventGroup
    {
        // symbolizes the basic information needed to store an event
        private struct TileEventInfo
        {
            public TilePanelEventID eventId;
            public UltraTile tile;
            public EventArgs eventArgs;
        }

        // keep track of all the events to fire
        private List<TileEventInfo> tileEventInfo = new List<TileEventInfo>();


        public TileEventGroup() { }

        /// <summary>
        /// Add an event to delay.
        /// </summary>
        /// <param name="tile">The tile responsible for eventing.</param>
        /// <param name="eventId">The type of event.</param>
        /// <param name="eventArgs">The event arguments to pass along when the event is finally fired.</param>
        public void AddEvent(UltraTile tile, TilePanelEventID eventId, EventArgs eventArgs)
        {
            // Null tiles are dropped because FireEvents calls into the tile. A null eventArgs is
            // still stored.
            if (tile == null)
                return;

            TileEventInfo info = new TileEventInfo();
            info.eventArgs = eventArgs;
            info.eventId = eventId;
            info.tile = tile;

            // Events are kept in the order they were added.
            this.tileEventInfo.Add(info);
        }

        /// <summary>
        /// Fires all the events added to this event group.
        /// </summary>
        public void FireEvents()
        {
            // Events fire in insertion order. The list is not cleared afterwards, so calling
            // FireEvents again fires every stored event again.
            for (int i = 0; i < this.tileEventInfo.Count; i++)
            {
                TileEventInfo info = this.tileEventInfo[i];
                // Each event is raised through its own tile, with the args exactly as stored.
                info.tile.FireEvent(info.eventId, info.eventArgs);
            }
        }

    }

    /// <summary>
    /// Provides data on events that can be canceled for a Tile.
    /// </summary>
    public abstract class TileCancelEventArgs : CancelEventArgs, IUIActionEventArgs
    {
        #region Variables
        /// Represents the action responsible for this event.
        private UIAction action = UIAction.None;

        /// <summary>
        /// Set once in the constructor. Handlers can read the tile but not replace it.
        /// </summary>
        private UltraTile tile;
        #endregion Variables

        /// <summary>
        /// Initializes a new instance of the TileCancelEventArgs class.
        /// </summary>
        /// <param name="tile">The tile responsible for firing the event and passed to and from the event arguments.</param>
        /// <param name="action">Represents the action responsible for firing the event.</param>
        protected TileCancelEventArgs( UltraTile tile, UIAction action )
        {
            this.tile = tile;

            this.action = action;
        }

        #region IUIActionEventArgs Members

        /// <summary>
        /// Explicit implementation, so the action can be read only through IUIActionEventArgs and
        /// not as a public property of the args.
        /// </summary>
        UIAction IUIActionEventArgs.Action
        {
            get { return this.action; }
        }

        #endregion

        #region Tile
        /// <summary>
        /// Returns the tile affected by this event.
        /// </summary>
        /// <remarks>
        /// <p class="body">In this context Tile is short for Tile element.</p>
        /// </remarks>
        public UltraTile Tile
        {
            get { return this.tile; }
        }
        #endregion //Tile
    }

    /// <summary>
    /// Provides data for the TileClosed event.
    /// </summary>
    public class TileClosedEventArgs : TileEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TileClosedEventArgs class with the specified tile.
        /// </summary>
        /// <param name="tile">The tile responsible for firing the event.</param>
        public TileClosedEventArgs(UltraTile tile)
            : this( tile, UIAction.None )
        { }

        /// <summary>
        /// The internal overload lets the panel record which UI action caused the close; the public
        /// constructor always records UIAction.None.
        /// </summary>
        internal TileClosedEventArgs( UltraTile tile, UIAction action )
            : base( tile, action )
        { }
    }

    /// <summary>
    /// Provides data on events that can be canceled for a Tile.
    /// </summary>
    public class TileClosingEventArgs : TileCancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TileClosingEventArgs class.
        /// </summary>
        /// <param name="tile">The tile responsible for firing the event.</param>
        public TileClosingEventArgs(UltraTile tile)
            : this( tile, UIAction.None )
        { }

        /// <summary>
        /// The same overload pattern as the other args. Setting Cancel in a handler is what stops
        /// the close.
        /// </summary>
        internal TileClosingEventArgs( UltraTile tile, UIAction action )
            : base( tile, action )
        { }
    }

    /// <summary>
    /// Provides data for the TileDragged event.
    /// </summary>
    public class TileDraggedEventArgs : TileEventArgs
    {
        /// <summary>
        /// Initializes a new instace of the TileDraggedEventArgs class with the specified tiles.
        /// </summary>
        /// <param name="tile">The tile responsible for firing the event.</param>
        public TileDraggedEventArgs(UltraTile tile)
            : this( tile, UIAction.None )
        { }

        /// <summary>
        /// The internal overload records the UI action; the public one uses UIAction.None.
        /// </summary>
        internal TileDraggedEventArgs( UltraTile tile, UIAction action )
            : base( tile, action )
        { }
    }

    /// <summary>
    /// Provides data for TileDragging event.
    /// </summary>
    public class TileDraggingEventArgs : TileCancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TileDraggingEventArgs class.
        /// </summary>
        /// <param name="tile">The tile being dragged.</param>
        public TileDraggingEventArgs( UltraTile tile )
            : this( tile, UIAction.None )
        { }

        /// <summary>
        /// The internal overload records the UI action; setting Cancel in a handler is what stops
        /// the drag.
        /// </summary>
        internal TileDraggingEventArgs( UltraTile tile, UIAction action )
            : base( tile, action )
   		{ }
    }

    /// <summary>
    /// Provides data for the TileDragOverPosition event.
    /// </summary>
    public class TileDragOverPositionEventArgs : TileEventArgs
    {
        #region Member Variables

        /// The postion of the parent tile collection.
        private Point position;

        /// The target tile.
        private UltraTile targetTile;      

        /// Returns whether the dragged tile can be dropped.
        private bool allowDrop = true;

        #endregion // Member Variables

        /// <summary>
        /// Initializes a new instance of the TileDragOverPositionEventArgs class.
        /// </summary>
        /// <param name="tile">The tile being dragged.</param>
        /// <param name="position">The position of the mouse.</param>
        /// <param name="targetTile">The targeet tile.</param>
        public TileDragOverPositionEventArgs( UltraTile tile, Point position, UltraTile targetTile )
            : this( tile, position, targetTile, UIAction.None )
        { }

        /// <summary>
        /// With no target tile AllowDrop stays true. Otherwise it starts as the target's
        /// AllowMovingResolved, so a target that cannot move starts with dropping refused.
        /// </summary>
        internal TileDragOverPositionEventArgs( UltraTile tile, Point position, UltraTile targetTile, UIAction action )
            : base( tile, action )
        {
            this.position = position;
            this.targetTile = targetTile;
            if (this.targetTile != null)
            {
                this.allowDrop = this.targetTile.AllowMovingResolved;
            }
        }

        #region AllowDrop

        /// <summary>
        /// Determines whether the tile position be changed.
        /// </summary>
        public bool AllowDrop
        {
            get { return this.allowDrop; }
            set
            {
                // Assigning the current value returns early, so it never throws even when the
                // target cannot move.
                if (this.allowDrop == value)
                    return;

                // Dropping can always be turned off, but turning it on over a target whose
                // AllowMovingResolved is false throws InvalidOperationException.
                if (value && null != this.targetTile && !this.targetTile.AllowMovingResolved)
                {
                    throw new InvalidOperationException(
                        SR.GetString("TileDragOverPositionEventArgs_InvalidOperationException_CannotSetAllowDrop"));
                }
                this.allowDrop = value;
            }
        }
        #endregion // AllowDrop

        #region Position
        /// <summary>
        /// Returns the position of where the dragging tile will be dropped.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Point Position
        {
            get { return this.position; }
        }
        #endregion //Position

        #region TargetTile

        private UltraTile TargetTile
        {
            get { return this.targetTile; }
        }
        #endregion //TargetTile
    }

    /// <summary>
    /// Provides data for the TileDropped event.
    /// </summary>
    public class TileDroppedEventArgs : TileEventArgs
    {
        #region Member Variables

        /// Old position of the tile.
        private Point oldPosition;

        /// <summary>
        /// A handler may set ShouldAnimate to false to skip the animation to the new location.
        /// </summary>
        private bool shouldAnimate;
        #endregion // Member Variables

        /// <summary>
        /// Initializes a new instance of the TileDroppedEventArgs class.
        /// </summary>
        /// <param name="tile">The tile being dropped.</param>
        /// <param name="oldPosition">Old position of the tile being dropped.</param>
        public TileDroppedEventArgs(UltraTile tile, 
                                    Point oldPosition ) 
                                    : this( tile, oldPosition, UIAction.None )
        {	}

        /// <summary>
        /// The internal overload records the UI action; the public one uses UIAction.None.
        /// Animation is on unless a handler turns it off.
        /// </summary>
        internal TileDroppedEventArgs( UltraTile tile, 
                                       Point oldPosition,
                                       UIAction action )
                                       : base( tile, action )
        {
            this.oldPosition = oldPosition;
            this.shouldAnimate = true;
        }

        #region OldPosition
        /// <summary>
        /// Returns the old position of the dropping tile.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Point OldPosition
        {
            get { return this.oldPosition; }
        }
        #endregion //OldPosition

        #region ShouldAnimate

        /// <summary>
        /// Determines whether the tile being dropped should animate to its new location.
        /// </summary>
        public bool ShouldAnimate
        {
            get { return this.shouldAnimate; }
            set { this.shouldAnimate = value; }
        }
        #endregion //ShouldAnimate
    }

    /// <summary>
    /// Provides data for the TileMoved event.
    /// </summary>
    public class TileMovedEventArgs : TileEventArgs
    {
        #region Member Variables

        /// Old position of the tile.
        private Point oldPosition;

        #endregion // Member Variables

        /// <summary>
        /// Initializes a new instance of the TileMovedEventArgs class.
        /// </summary>
        /// <param name="tile">The tile being moved.</param>
        /// <param name="oldPosition">Old position of the tile being moved.</param>
        public TileMovedEventArgs(UltraTile tile, 
                                  Point oldPosition ) 
                                  : this( tile, oldPosition, UIAction.None )
        {	}

        /// <summary>
        /// The internal overload records the UI action; the public one uses UIAction.None.
        /// </summary>
        internal TileMovedEventArgs( UltraTile tile, 
                                     Point oldPosition,
                                     UIAction action )
                                     : base( tile, action )
        {
            this.oldPosition = oldPosition;
        }

        #region OldPosition
        /// <summary>
        /// Returns the old position of the moving tile.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Point OldPosition
        {
            get { return this.oldPosition; }
        }
        #endregion //OldPosition
    }

    /// <summary>
    /// Provides data for the TileMoving event.
    /// </summary>
    public class TileMovingEventArgs : TileCancelEventArgs
    {
        /// <summary>
        /// Read-only, so a handler can cancel the move but cannot change where the tile goes.
        /// </summary>
        private Point newPosition;
        private bool shouldAnimate;

        /// <summary>
        /// Initializes a new instance of the TileMovingEventArgs class.
        /// </summary>
        /// <param name="tile">The tile being moved.</param>
        /// <param name="newPosition">New position of the tile being moved.</param>
        public TileMovingEventArgs(UltraTile tile, Point newPosition) 
            : this( tile, newPosition, UIAction.None )
        { }

        internal TileMovingEventArgs( UltraTile tile, Point newPosition, UIAction action )
            : base( tile, action )
        {
            this.newPosition = newPosition;
            // Animation is on unless a handler sets ShouldAnimate to false.
            this.shouldAnimate = true;
        }

        #region NewPosition
        /// <summary>
        /// Returns the new position of the tile being moved.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Point NewPosition
        {
            get { return this.newPosition; }
        }
        #endregion //NewPosition

        #region ShouldAnimate

        /// <summary>
        /// Determines whether the tile being moved should animate to its new location.
        /// </summary>
        public bool ShouldAnimate
        {
            get { return this.shouldAnimate; }
            set { this.shouldAnimate = value; }
        }
        #endregion //ShouldAnimate
    }

    /// <summary>
    /// Provides data for tile events.
    /// </summary>
    public abstract class TileEventArgs : EventArgs, IUIActionEventArgs
    {
        #region Variables
        private UIAction action = UIAction.None;
        
        private UltraTile tile;
        #endregion Variables

        /// <summary>
        /// Initializes a new instance of the TileEventArgs class with the specifed tile.
        /// </summary>
        /// <param name="tile">Tile effected by the event.</param>
        /// <param name="action">Represents the action responsible for firing the event.</param>
        protected TileEventArgs( UltraTile tile, UIAction action )
        {
            // These args carry no Cancel flag. TileDragOverPositionEventArgs offers AllowDrop as
            // its own way to refuse.
            this.tile = tile;
            
            this.action = action;
        }

        #region IUIActionEventArgs Members

        UIAction IUIActionEventArgs.Action
        {
            get { return this.action; }
        }

        #endregion

        /// <summary>
        /// Returns the tile effected by the event.
        /// </summary>
        public UltraTile Tile
        {
            get { return this.tile; }
        }
    }

    /// <summary>
    /// Provides data for the TileStateChanged event.
    /// </summary>
    public class TileStateChangedEventArgs : TileEventArgs
    {
        //Tile state that the tiles have changed from
        private TileState oldState;
        

        /// <summary>
        /// Initializes a new instance of the TileStateChangedEventArgs with the specified tile.
        /// </summary>
        /// <param name="tile">Tile that changed state.</param>
        /// <param name="oldState">The state the tile used to be in.</param>
        public TileStateChangedEventArgs(UltraTile tile, TileState oldState)
			: this( tile, oldState, UIAction.None )
		{
            // Added so the event knows what state the tile used to be in...
            this.oldState = oldState;
		}
		
		
        /// <summary>
        /// The internal overload records the UI action; the public one uses UIAction.None.
        /// </summary>
        internal TileStateChangedEventArgs( UltraTile tile, TileState oldState, UIAction action )
            : base( tile, action )
        {
            // Holds the state before the change; the target state is carried by
            // TileStateChangingEventArgs.
            this.oldState = oldState;
        }
		

        /// <summary>
        /// Returns the tiles state that has been changed from.
        /// </summary>
        #region State
        public TileState OldState
        {
            get { return this.oldState; }
        }
        #endregion //State
    }

    /// <summary>
    /// Provides data for the TileStateChanging event.
    /// </summary>
    public class TileStateChangingEventArgs : TileCancelEventArgs
    {
        /// <summary>
        /// Read-only, so a handler can cancel the change or turn off animation but cannot choose a
        /// different state.
        /// </summary>
        private TileState newState;
        private bool shouldAnimate;

        /// <summary>
        /// Initializes a new instance of the TileStateChangingEventArgs class.
        /// </summary>
        /// <param name="tile">Tile that is changing state.</param>
        /// <param name="newState">The state the tile is changing to.</param>
        public TileStateChangingEventArgs(UltraTile tile, TileState newState)
			: this( tile, newState, UIAction.None )
		{}

        internal TileStateChangingEventArgs( UltraTile tile, TileState newState, UIAction action )
            :   base( tile, action )
        {
            this.newState = newState;
            // Animation is on unless a handler sets ShouldAnimate to false.
            shouldAnimate = true;
        }

        /// <summary>
        /// Returns the state the tile is changing to.
        /// </summary>
        #region State
        public TileState NewState
        {
            get { return this.newState; }
        }
        #endregion //State

        #region ShouldAnimate

        /// <summary>
        /// Determines whether the state change should occur with animation.
        /// </summary>
        public bool ShouldAnimate
        {
            get { return this.shouldAnimate; }
            set { this.shouldAnimate = value; }
        }
        #endregion //ShouldAnimate
    }
}
