/*
 * Scrollable panel that hosts the tiles of one tile state, normal or large, for its owning tile
 * panel, and paints through a UI element built on first use. Its control collection lets the
 * design environment route non-tile controls dropped on the panel through the panel designer's
 * AddTile method, found by reflection, which may replace or absorb the control. During a tile drag
 * it keeps the display size from the start of the drag, so maximum scroll positions stay fixed
 * while tiles move. Horizontal scroll values are mirrored for right-to-left layout, so callers
 * work in left-to-right terms.
 */
using Infragistics.Win.Misc.CommonControls;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using Infragistics.Shared;
using System.Reflection;
using System.Drawing;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Associated control for the 
    /// </summary>
    [Designer( "Infragistics.Win.Misc.Design.TileContainerPanelDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( IDesigner ) )]
    public class TileContainerPanel : AutoScrollContainerPanel, IUltraControlElement
    {
        /// <summary>
        /// Name reported by PanelName for the normal container; any state other than Large also
        /// maps here.
        /// </summary>
        internal const string NormalPanelName = "TileContainerNormal";
        internal const string LargePanelName = "TileContainerLarge";

        /// <summary>
        /// Fixed at construction; it decides PanelName and which client rectangle VerifyBounds
        /// requests from the owner.
        /// </summary>
        private TileState containerState;
        private TileContainerPanelUIElement controlElement;
        /// <summary>
        /// Size.Empty outside a drag; a zero width or height makes the drag maximums fall back to
        /// the live scrollbar Maximum.
        /// </summary>
        private Size displaySizeAtStartOfTileDrag;
        /// <summary>
        /// Set from outside; while it is true, Add, GetChildIndex and SetChildIndex treat non-tile
        /// controls differently.
        /// </summary>
        private bool isAddingControlAtDesignTime;
        private bool isInTileDragOperation;

        internal TileContainerPanel( UltraTilePanel panel, TileState containerState )
            : base( panel )
        {
            this.containerState = containerState;
        }

        // When the collection is available at design-time, we want to filter the items to the control
        // to avoid showing tiles in the wrong container.
        //
        /// <summary>
        /// Creates a new control collection for the control.
        /// </summary>
        /// <returns>The new ControlCollection instance.</returns>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TileContainerPanelControlCollection( this );
        }

        /// <summary>
        /// Control collection whose behaviour changes only while the panel's
        /// IsAddingControlAtDesignTime flag is set.
        /// </summary>
        private class TileContainerPanelControlCollection : ControlCollection
        {
            private TileContainerPanel tileContainerPanel;

            public TileContainerPanelControlCollection( TileContainerPanel tileContainerPanel )
                : base( tileContainerPanel )
            {
                this.tileContainerPanel = tileContainerPanel;
            }

            /// <summary>
            /// Outside a design-time add, or for a tile, this is a plain add; otherwise the control
            /// is first offered to the panel designer.
            /// </summary>
            public override void Add( Control value )
            {
                // At design-time, we need to let the panel designer have a chance
                // to hook into non-UltraTile additions.
                //
                if ( this.tileContainerPanel.IsAddingControlAtDesignTime && false == (value is UltraTile) )
                {
                    // get the IDesignerHost service to access the designer
                    IDesignerHost host =
                        (IDesignerHost)this.tileContainerPanel.Site.GetService( typeof( IDesignerHost ) );

                    if ( null != host )
                    {
                        // get the designer for the panel and invoke the AddTile method
                        IDesigner designer = host.GetDesigner( this.tileContainerPanel.OwnerTilePanel );

                        // With no designer host or no designer for the owner, the control is added
                        // unchanged.
                        if ( null != designer )
                        {
                            // Any exception from lookup or invocation is swallowed, and whatever
                            // control value stood at that moment still goes to base.Add.
                            try
                            {
                                // Resolving the type by name at run time means a missing design
                                // assembly yields null, and the control is then added unchanged.
                                Type designerType = 
                                    Type.GetType("Infragistics.Win.Misc.Design.UltraTilePanelDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb");

                                if ( designerType != null )
                                {
                                    // Looks only for a non-public instance AddTile that takes
                                    // exactly one Control.
                                    MethodInfo methodInfo = designerType.GetMethod("AddTile", 
                                        BindingFlags.Instance | BindingFlags.NonPublic,
                                        null,
                                        new Type[] { typeof( Control ) },
                                        new ParameterModifier[0]);

                                    if ( null != methodInfo )
                                    {
                                        // AddTile's return value replaces the control to add, so a
                                        // different control than the one passed in may end up
                                        // here.
                                        value = (Control)methodInfo.Invoke( designer, new object[]{ value } );

                                        // A null result means nothing further is added to this
                                        // panel.
                                        if ( null == value )
                                            return;
                                    }
                                }
                            }
                            catch // safeguard in case something is missing
                            {
                            }
                        }
                    }
                }

                base.Add( value );

                // After adding, tiles are scrolled into view, but only in design mode.
                if ( this.tileContainerPanel.DesignMode && value is UltraTile )
                    this.tileContainerPanel.ScrollControlIntoView( value );
            }

            public override int GetChildIndex(Control child, bool throwException)
            {
                if ( false == this.tileContainerPanel.IsAddingControlAtDesignTime || child is UltraTile )
                    return base.GetChildIndex( child, throwException );

                // During a design-time add of a non-tile control, the index is read from whatever
                // control currently parents the child, not from this panel.
                return child.Parent.Controls.GetChildIndex( child, throwException );
            }

            public override void SetChildIndex(Control child, int newIndex)
            {
                if ( false == this.tileContainerPanel.IsAddingControlAtDesignTime || child is UltraTile )
                {
                    base.SetChildIndex( child, newIndex );
                    return;
                }

                // Setting follows the same rule, working on the child's current parent's
                // collection.
                child.Parent.Controls.SetChildIndex( child, newIndex );
            }            
        }

        internal override void DirtyOwnerElement()
        {
            // Dirties the owning panel's control element rather than anything local to this
            // container.
            this.Owner.DirtyControlElement();
        }

        internal override string ExceptionClassName
        {
            get { return typeof( TileContainerPanel ).Name; }
        }

        internal override string PanelName
        {
            get
            {
                // Only Large is mapped to the large name; every other state falls through to the
                // normal name.
                switch ( this.containerState )
                {
                    case TileState.Normal:
                        return TileContainerPanel.NormalPanelName;
                    case TileState.Large:
                        return TileContainerPanel.LargePanelName;
                }

                return TileContainerPanel.NormalPanelName;
            }
        }

        protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
        {
            // The third argument is true exactly when OptimizedDoubleBuffer is off. Custom drawing
            // happens before base.OnPaint raises the Paint event.
            this.ControlUIElement.Draw( e.Graphics, e.ClipRectangle,
                !this.GetStyle( System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer ),
                OwnerTilePanel.AlphaBlendMode);
            

            base.OnPaint( e );
        }

        protected override void SetVisibleCore( bool value )
        {
            // While the designer is initializing, visibility changes are dropped and the current
            // visibility is kept.
            if ( this.InitializingDesigner )
                return;

            base.SetVisibleCore( value );
        }

        #region IUltraControlElement Members

        ControlUIElementBase IUltraControlElement.MainUIElement
        {
            get { return this.ControlUIElement; }
        }

        #endregion

        internal void InternalAdjustFormScrollbars( bool enable )
        {
            // Exposes the protected AdjustFormScrollbars to other types in the assembly.
            this.AdjustFormScrollbars( enable );
        }

        internal virtual void OnTileDragBegin()
        {
            isInTileDragOperation = true;
            // Captured before any scrolling in the drag, and read by both drag-maximum properties.
            displaySizeAtStartOfTileDrag = this.DisplayRectangle.Size;
        }

        internal void OnTileDragEnd()
        {
            isInTileDragOperation = false;
            // Resetting to Empty sends the drag maximums back to the scrollbars' own Maximum.
            displaySizeAtStartOfTileDrag = Size.Empty;
        }

        internal void VerifyBounds()
        {
            // Bounds come from the owning tile panel for this container's state.
            Rectangle bounds = this.OwnerTilePanel.GetContainerClientRectangle( this.ContainerState );
            this.InternalSetBounds( bounds );
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization; it is the same collection
        /// as the base property.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new Control.ControlCollection Controls
        {
            get { return base.Controls; }
        }

        /// <summary>
        /// The state associated with the container.
        /// </summary>
        internal TileState ContainerState
        {
            get { return this.containerState; }
        }

        internal TileContainerPanelUIElement ControlUIElement
        {
            get
            {
                // Created on first access and kept for the life of the panel.
                if ( this.controlElement == null )
                    this.controlElement = new TileContainerPanelUIElement( this );
                return this.controlElement;
            }
        }

        internal bool IsAddingControlAtDesignTime
        {
            get { return this.isAddingControlAtDesignTime; }
            set { this.isAddingControlAtDesignTime = value; }
        }

        internal bool IsInTileDragOperation
        {
            get { return isInTileDragOperation; }
        }

        /// <summary>
        /// Returns the scroll value for the horizontal scrollbar.
        /// </summary>
        internal virtual int HorizontalScrollValue
        {
            get
            {
                int value = this.HorizontalScroll.Value;

                // Mirrors the value for right-to-left layout. Example: Maximum 500, LargeChange
                // 100 and a raw value of 50 give 351; the setter's identical formula maps 351 back
                // to 50.
                if ( this.RightToLeft == RightToLeft.Yes )
                    return this.HorizontalScroll.Maximum - this.HorizontalScroll.LargeChange + 1 - value;

                return value;
            }
            set
            {
                // Compares in the caller's terms, so assigning the current value leaves the
                // scrollbar untouched.
                if ( this.HorizontalScrollValue == value )
                    return;

                if ( this.RightToLeft == RightToLeft.Yes )
                    value = this.HorizontalScroll.Maximum - this.HorizontalScroll.LargeChange + 1 - value;

                this.HorizontalScroll.Value = value;
            }
        }

        /// <summary>
        /// Returns the maximum scroll value when dragging a tile.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal virtual int MaximumHorizontalScrollValueDuringTileDrag
        {
            get
            {
                // The display width captured at the start of the drag stands in for the scroll
                // maximum; zero means there is no drag snapshot.
                int maximum = displaySizeAtStartOfTileDrag.Width;

                if ( maximum == 0 )
                    maximum = this.HorizontalScroll.Maximum;

                // The +1 and -1 cancel, leaving maximum minus LargeChange. Example: 800 and 300
                // give 500. The clamp keeps the result within 0 to maximum, so a LargeChange above
                // maximum gives 0.
                int newmax = maximum - this.HorizontalScroll.LargeChange + 1 - 1;
                return Math.Max( 0, Math.Min( newmax, maximum ) );
            }
        }

        /// <summary>
        /// Returns the maximum scroll value when dragging a tile.
        /// </summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        internal virtual int MaximumVerticalScrollValueDuringTileDrag
        {
            get
            {
                int maximum = displaySizeAtStartOfTileDrag.Height;

                if ( maximum == 0 )
                    maximum = this.VerticalScroll.Maximum;

                // Same computation as the horizontal case, using the captured height and the
                // vertical scrollbar.
                int newmax = maximum - this.VerticalScroll.LargeChange + 1 - 1;
                return Math.Max( 0, Math.Min( newmax, maximum ) );
            }
        }

        /// <summary>
        /// Returns the associated UltraTilePanel element.
        /// </summary>
        internal UltraTilePanel OwnerTilePanel
        {
            // Casts the owner's control; an owner of any other type makes this throw
            // InvalidCastException.
            get { return (UltraTilePanel)this.Owner.Control; }
        }

        /// <summary>
        /// Returns the scroll value for the vertical scrollbar.
        /// </summary>
        internal virtual int VerticalScrollValue
        {
            get
            {
                // The vertical axis is not mirrored, so raw and logical values are the same.
                return this.VerticalScroll.Value;
            }

            set
            {
                this.VerticalScroll.Value = value;
            }
        }
    }
}
