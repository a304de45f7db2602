using System;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// The GroupAreaUIElement class is the UIElement object that serves as the parent for the all of the UIElement which correspond to groups in the ultraExplorerbar.
    /// </summary>
    public class GroupAreaUIElement : UIElement
    {
        #region Variables

        /// <summary>
        /// When true, PositionChildElements keeps the current child collection and
        /// GetGroupUIElement leaves matched group elements in the old collection instead of
        /// extracting them. It is set only while an animation is pending in the explorer bar style.
        /// </summary>
        private bool preserveChildElementsCollection;

        internal static readonly int HORIZONTAL_COLUMN_SPACING = 8;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Creates a new <see cref="GroupAreaUIElement"/>.
        /// </summary>
        /// <param name="parent">Parent object for this object.</param>
        public GroupAreaUIElement(UIElement parent)
              : base(parent)
         {
        }
        #endregion Constructors

        #region Overriden Methods

        /// <summary>
        /// Indicates if the object's children need to be clipped to its visible rect.
        /// </summary>
        protected override bool ClipChildren
        {
            // Group rects come from virtual positions shifted by the scroll position, and during
            // animation they may lie below the area, so children are clipped to this element.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Indicates if the object itself needs to be clipped to its parents visible rect.
        /// </summary>
        protected override bool ClipSelf
        {
            // This element is also clipped to its parent's visible rect.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Overridden. Used to draw the background color of the UIElement.
        /// </summary>
        /// <param name="drawParams">Parameters used for drawing.</param>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            // Don't draw anything here
        }

        /// <summary>
        /// Resolves the appearance of the GroupAreaUIElement association with the control associated with this UIElement.
        /// </summary>
        /// <param name="appearance">Specifies the appearance of the element</param>
        /// <param name="requestedProps">Specifies one or more properties of the appearance which are being requested. You can passed in an unitialized variable to default to all properties.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // ExplorerBar is an 'as' cast and is null when the control is not an UltraExplorerBar.
            // In that case the appearance is left unresolved.
            if (this.ExplorerBar == null)
                return;

			this.ExplorerBar.ResolveAppearance( ref appearance, ref requestedProps );
        }

        /// <summary>
        /// Used to draw the UIElement and its children.
        /// </summary>
        /// <param name="defaultDrawParams">Parameters being used for drawing.</param>
        protected override void OnAfterDraw(ref UIElementDrawParams defaultDrawParams)
        {
            // Only control-container groups are handled. Each hosted control is hidden or moved to
            // HiddenContainerControlLocation, depending on whether the group currently has a UI
            // element and on the scroll style.
            bool isDesignMode = this.ExplorerBar.IsDesignMode;
            AutoScrollStyle autoScrollStyle = this.ExplorerBar.AutoScrollStyleResolved;

			foreach (UltraExplorerBarGroup group in this.ExplorerBar.Groups)
			{
				if (!group.IsControlContainer)
					continue;

				UIElement groupElem = UltraExplorerBarUtility.GetGroupUIElement(group);
				if (null == groupElem && !isDesignMode)
				{
					// At run time, a group without an element hides its container when only
					// expanded groups scroll or the group is collapsed. Otherwise the container
					// stays visible but is moved to the hidden location.
					if (autoScrollStyle == AutoScrollStyle.OnlyExpanded || !group.ExpandedResolved)
					{
						group.SetContainerControlVisibleStatus(false);
					}
					else if (group.Container != null)
					{
						group.SetContainerControlVisibleStatus(true);

						group.Container.Location = UltraExplorerBar.HiddenContainerControlLocation;
					} 
				}
				// In design mode, the container is moved to the hidden location instead of being
				// hidden, except with OnlyExpanded.
				if (null == groupElem & isDesignMode && null != group.Container)
				{
					if (autoScrollStyle != AutoScrollStyle.OnlyExpanded)
						group.Container.Location = UltraExplorerBar.HiddenContainerControlLocation;
					else
						group.SetContainerControlVisibleStatus(false);
				}
				// The per-group flag is cleared as soon as its container is invalidated. The
				// global flag is cleared only after the loop, so every container sees the global
				// request in the same pass.
				if (this.ExplorerBar.AllContainerControlsNeedRefresh || group.ContainerControlNeedsRefresh)
				{
					group.Container.Invalidate();
					group.ContainerControlNeedsRefresh = false;
				}
			}

            this.ExplorerBar.AllContainerControlsNeedRefresh = false;
        }

		/// <summary>
		/// Gives the object an opportunity to process the mouse up event. The base class implementation of it displays other context menu.
		/// </summary>
		/// <param name="e"><br/></param>
		/// <returns>True if the default processing need not take place.</returns>
		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
			// MouseButtons is a flags enum, so the mask matches a right click even when it is
			// combined with other buttons. Returning true skips the base handling. Design mode
			// keeps the base behaviour.
			if (0 != (System.Windows.Forms.MouseButtons.Right & e.Button) && !this.ExplorerBar.IsDesignMode)
			{
				this.ExplorerBar.ShowOtherContextMenu();
				return true;
			}

			return base.OnMouseUp (e);
        }

        /// <summary>
        /// Returns the <see cref="AppStyling.UIRole"/>
        /// </summary>
        public override AppStyling.UIRole UIRole
        {
            get
            {
                return StyleUtils.GetRole(this.ExplorerBar, StyleUtils.Role.ControlArea);
            }
        }

        #endregion Overriden Methods

        #region Methods

        /// <summary>
        /// Returns the UltraExplorerBar control
        /// </summary>
        public UltraExplorerBar ExplorerBar
        {
            get
            {
                return Control as UltraExplorerBar;
            }
        }

        /// <summary>
        /// Positions the children.  Positioning children means creating children and positioning them correctly in their host element's rectangle.
        /// </summary>
        protected override void PositionChildElements()                      
        {
			// Layout is skipped while an animation runs, so the current children stay exactly as
			// they are.
			if ( this.ExplorerBar.IsAnimationActive )
				return;
            
			// The old children are captured first so their elements can be reused through
			// ExtractExistingElement after the collection is dropped.
			UIElementsCollection oldElements                        = this.ChildElements;
            
            // An animation pending in the explorer bar style keeps the current collection, so
            // animated group elements stay children and are reused in place.
            this.preserveChildElementsCollection = this.ExplorerBar.IsAnimationPending && this.ExplorerBar.IsExplorerBarStyle;


            // Dropping the collection makes the children rebuild from empty; the previous elements
            // remain reachable only through oldElements.
            if ( ! this.preserveChildElementsCollection )			
                this.childElementsCollection = null;
           
            // With no groups, the area ends up with no children, or with the preserved ones.
            if ( this.ExplorerBar.Groups.Count == 0 )            
                return;
                      
            // If there are groups,  we need to resize the element because
            // the group positions have nothing to do with the parent,  so make sure
            // the parent is big enough so its visible items contain all of the groups.
            //
            foreach( UltraExplorerBarGroup group in this.ExplorerBar.VisibleGroupsManager.VisibleGroups )
            {
                // A visible group with zero width while the bar has usable width means its
                // positions were not computed for this size. For example, a width of 200 with
                // margins of 4 and 4 leaves 192. The positions are marked dirty once, at the first
                // such group.
                int totalWidth	= this.ExplorerBar.Width;
				int width       = totalWidth - ( this.ExplorerBar.MarginsResolved.Right + this.ExplorerBar.MarginsResolved.Left );
				
				if ( width > 0 && group.VirtualRect.Width <= 0 )					
				{
					this.ExplorerBar.VisibleGroupsManager.GroupPositionsDirty = true;
					break;
				}   
            }

            if  ( this.ExplorerBar.IsExplorerBarStyle ||this.ExplorerBar.IsVisualStudio2005ToolboxStyle )
                this.PositionChildElementsExplorerBar( oldElements );
            else if ( this.ExplorerBar.IsOutlookNavigationPaneStyle )
                this.PositionChildElementsOutlookNavigationPane( oldElements );
			else
				this.PositionChildElementsListbar( oldElements );

            // Handle positioning children during a group drag
            //
            if ( this.ExplorerBar.isInDragOperation )
            {
                // The drop highlight is appended after all group elements. An old highlight is
                // reused and re-initialized for the group that is marked as the drop target.
                for ( int i = 0; i < this.ChildElements.Count; i++ )
                {
                    GroupUIElement groupelem = this.ChildElements[i] as GroupUIElement;

                    if ( null != groupelem && groupelem.Group.IsDropHighlightGroup )
                    {
                        GroupDropHighlightUIElement groupDropHighlightUIElement = UIElement.ExtractExistingElement( 
                            oldElements, 
                            typeof( GroupDropHighlightUIElement ),
                            true ) as GroupDropHighlightUIElement;

                        if ( null == groupDropHighlightUIElement )
                            groupDropHighlightUIElement = new GroupDropHighlightUIElement( this, groupelem );
                        else
                            groupDropHighlightUIElement.Initialize( groupelem );

                        this.ChildElements.Add( groupDropHighlightUIElement );
                    }
                }
            }
        }
		
		/// <summary>
		/// Places one GroupUIElement per visible group at its virtual rect. Only the Y value is
		/// moved, by the scroll position, the area top and the top margin; the X value and the size
		/// stay virtual.
		/// </summary>
		private void PositionChildElementsExplorerBar( UIElementsCollection oldElements )
        {
            Rectangle areaRect = this.RectInsideBorders;
            UltraExplorerBar ultraExplorerBar = this.ExplorerBar;
    
			foreach ( UltraExplorerBarGroup group in ultraExplorerBar.VisibleGroupsManager.VisibleGroups )
            {
                Rectangle groupRect = group.VirtualRect;
                // Example: VirtualRect.Top 120, ScrollPosition 50, area top 2 and top margin 4
                // give Y = 76.
                groupRect.Y = groupRect.Top - ExplorerBar.ScrollPosition + areaRect.Top + ExplorerBar.MarginsResolved.Top;
                										
				// Groups that overlap the area, with touching edges counting, are always placed.
				// While an animation is pending, groups wholly below the area are kept as well.
				// Groups wholly above it are never placed.
				if ( ( preserveChildElementsCollection && groupRect.Top > areaRect.Bottom ) ||
					( groupRect.Top <= areaRect.Bottom && groupRect.Bottom >= areaRect.Top ) )
				{
					GroupUIElement groupElem = this.GetGroupUIElement( oldElements, group );  

					groupElem.Rect = groupRect;

                    // With a preserved collection the element may already be a child, and adding
                    // it again would list it twice.
                    if ( ! this.ChildElements.Contains( groupElem ) )
                    {
                        this.ChildElements.Add( groupElem );
                    }
				}
			}

		}

		
		/// <summary>
		/// Puts the child elements in their appropriate positions for the Listbar style
		/// </summary>
		/// <param name="oldElements"></param>
		private void PositionChildElementsListbar( UIElementsCollection oldElements )
		{
			Rectangle areaRect					= this.RectInsideBorders;
			UltraExplorerBar ultraExplorerBar	= this.ExplorerBar;
			int offset							= 0;

			// The Office2000 toolbox draws its groups one pixel lower.
			if ( ultraExplorerBar.IsViewStyleOffice2000 && ultraExplorerBar.Style == UltraExplorerBarStyle.Toolbox )
				offset = 1;

			// The first pass adds groups from the first one through the selected one. The second
			// pass adds the rest from the last one back toward the selection, excluding it. A
			// group with an empty VirtualRect has no position and ends either pass.
			foreach ( UltraExplorerBarGroup group in ultraExplorerBar.VisibleGroupsManager.VisibleGroups )
			{
				if ( group.VirtualRect == Rectangle.Empty )
					break;

				// Elements are matched by type only, not by group, so any old GroupUIElement can
				// be rebound to this group by InitializeElement.
				GroupUIElement groupElem	= UIElement.ExtractExistingElement( 
					oldElements, 
					typeof( GroupUIElement ),
					true ) as GroupUIElement;                        

				if ( null == groupElem )
					groupElem				= new GroupUIElement( this, group );
				else                     
					groupElem.InitializeElement( group );

				Rectangle r					= group.VirtualRect;
				// Example: VirtualRect at (0, 30), area at (1, 1), left margin 2, top margin 3 and
				// offset 1 give (3, 35).
				r.Offset( areaRect.Left + ultraExplorerBar.MarginsResolved.Left, areaRect.Top + offset + ultraExplorerBar.MarginsResolved.Top );
				groupElem.Rect				= r;

				this.ChildElements.Add( groupElem );						
						
				if ( group.Selected )
					break;
			}
            
			int i = ultraExplorerBar.VisibleGroupsManager.VisibleGroups.Count - 1;
            
			for ( ; i >-1; i-- )
			{
				UltraExplorerBarGroup group	= ultraExplorerBar.VisibleGroupsManager.VisibleGroups[i] as UltraExplorerBarGroup;

				// The selected group was already added by the first pass, so stopping here keeps
				// it from being added twice.
				if ( group.VirtualRect == Rectangle.Empty || group.Selected )					
					break;
					                
				GroupUIElement groupElem	= UIElement.ExtractExistingElement( 
					oldElements, 
					typeof( GroupUIElement ),
					true ) as GroupUIElement;

				if ( null == groupElem )
					groupElem				= new GroupUIElement( this, group );
				else
					groupElem.InitializeElement( group );

				Rectangle r					= group.VirtualRect;
				r.Offset( areaRect.Left + ultraExplorerBar.MarginsResolved.Left, areaRect.Top + offset + ultraExplorerBar.MarginsResolved.Top );
				groupElem.Rect				= r;

				this.ChildElements.Add( groupElem );						
						
				if ( group.Selected )
					break;
			}
		}

		
		/// <summary>
		/// Puts the child elements in their appropriate positions for the NavigationPane style
		/// </summary>
		/// <param name="oldElements"></param>
		private void PositionChildElementsOutlookNavigationPane( UIElementsCollection oldElements )
		{
			// Stacks three parts from top to bottom: the selected group, a splitter of
			// SplitterHeight, and the navigation area. The splitter and the navigation area are
			// added even when no visible group is selected.
			Rectangle areaRect					= this.RectInsideBorders;
			UltraExplorerBar ultraExplorerBar	= this.ExplorerBar;
			Rectangle r							= Rectangle.Empty;
			
			// First we handle the selected group
			//
			if ( ultraExplorerBar.SelectedGroup != null && ultraExplorerBar.SelectedGroup.VisibleResolved )
			{
				GroupUIElement groupElem	= UIElement.ExtractExistingElement( 
						oldElements, 
						typeof( GroupUIElement ),
						true ) as GroupUIElement;                        

				if ( null == groupElem )
					groupElem				= new GroupUIElement( this, ultraExplorerBar.SelectedGroup );
				else                     
					groupElem.InitializeElement( ultraExplorerBar.SelectedGroup );

				r							= ultraExplorerBar.SelectedGroup.VirtualRect;
				r.Offset( areaRect.Left + ultraExplorerBar.MarginsResolved.Left, areaRect.Top  + ultraExplorerBar.MarginsResolved.Top);
				groupElem.Rect				= r;

				this.ChildElements.Add( groupElem );	
			}

			// Next we handle the splitter bar below the selected group
			//
			NavigationSplitterBarUIElement navigationSplitterBarUIElement 
											= UIElement.ExtractExistingElement( 
												oldElements, 
												typeof( NavigationSplitterBarUIElement),
												true ) as NavigationSplitterBarUIElement;

			if ( null == navigationSplitterBarUIElement )
				navigationSplitterBarUIElement = new NavigationSplitterBarUIElement( this );

			r							= areaRect;
			r.X							+= ultraExplorerBar.MarginsResolved.Left;
			// The splitter starts just below the current group area. For example, an area top of
			// 0, a top margin of 2 and CurrentGroupAreaHeight 300 give Y = 302.
			r.Y							+= ultraExplorerBar.Metrics.NavigationPane.CurrentGroupAreaHeight + ultraExplorerBar.MarginsResolved.Top;
			r.Height					= ultraExplorerBar.Metrics.NavigationPane.SplitterHeight;
			r.Width						-= (ultraExplorerBar.MarginsResolved.Left + ultraExplorerBar.MarginsResolved.Right);
			navigationSplitterBarUIElement.Rect		= r;

			this.ChildElements.Add( navigationSplitterBarUIElement );

			// Then we add the navigation area
			//
			NavigationAreaUIElement navigationAreaUIElement 
											= UIElement.ExtractExistingElement( 
												oldElements, 
												typeof( NavigationAreaUIElement),
												true ) as NavigationAreaUIElement;

			if ( null == navigationAreaUIElement )
				navigationAreaUIElement		= new NavigationAreaUIElement( this );

			r							= areaRect;
			r.X							+= ultraExplorerBar.MarginsResolved.Left;
			// The navigation area follows the splitter: with SplitterHeight 6, Y = 308 in the same
			// example. Its height is the header area plus the overflow button area.
			r.Y							+= ultraExplorerBar.MarginsResolved.Top + ultraExplorerBar.Metrics.NavigationPane.CurrentGroupAreaHeight + ultraExplorerBar.Metrics.NavigationPane.SplitterHeight ;
			r.Height					= ultraExplorerBar.Metrics.NavigationPane.NavigationGroupHeaderAreaHeight + ultraExplorerBar.Metrics.NavigationPane.NavigationOverflowButtonAreaHeight;
			r.Width						-= (ultraExplorerBar.MarginsResolved.Left + ultraExplorerBar.MarginsResolved.Right);
			navigationAreaUIElement.Rect		= r;

			this.ChildElements.Add( navigationAreaUIElement );

		}

		/// <summary>
		/// Reuses any old scroll button and re-sets its direction. The enabled state is re-verified
		/// on every call.
		/// </summary>
		private ListbarScrollButtonUIElement GetScrollButtonUIElement( UIElementsCollection oldElements,  bool up, UltraExplorerBarGroup group )
		{
			ListbarScrollButtonUIElement container = UIElement.ExtractExistingElement( 
				oldElements, 
				typeof( ListbarScrollButtonUIElement ),
				true ) as ListbarScrollButtonUIElement;                        

			System.Windows.Forms.ScrollButton button = 
				( up ? System.Windows.Forms.ScrollButton.Up : System.Windows.Forms.ScrollButton.Down );
			
			if ( null == container )			
				container = new ListbarScrollButtonUIElement( this , button  );				
			else 
				container.ScrollButtonType = button;

			container.VerifyEnabledState();
			return container;
		}

		/// <summary>
		/// Returns the old element matched to this group, or a new one. The group's resolved
		/// enabled state is copied on every call.
		/// </summary>
		internal GroupUIElement GetGroupUIElement( UIElementsCollection oldElements, UltraExplorerBarGroup group )
		{
			bool remove = true;

			// Preserve child collection is used in the explorer bar style animations,
			// in which case the existing elements are not removed from the old elements.
			//
			if ( this.preserveChildElementsCollection )
				remove = false;

			GroupUIElement groupElem = UIElement.ExtractExistingElement( 
				oldElements, 
				typeof( GroupUIElement ),
				remove, group ) as GroupUIElement;

			if ( null == groupElem )
				groupElem			= new GroupUIElement( this , group  );				
			else                     
				groupElem.InitializeElement( group );
			
			groupElem.Enabled		= group.EnabledResolved;

			return groupElem;
		}
		#endregion Methods
	}
}
