namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.Reflection;
    using System.Security.Permissions;

    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Utils = Infragistics.Shared.Serialization.Utils;
    using Infragistics.Win.Layout;
    using System.ComponentModel.Design;
	using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Drawing2D;
    using Infragistics.Win.UltraWinTabs;
    using Infragistics.Win.UIAutomation;
    using Infragistics.Win.Design;

    /// <summary>
	/// Represents the content area inside a RibbonTabPage.
	/// </summary>
	public class RibbonTabPageUIElement : Infragistics.Win.UIElement
	{
        private RibbonPagerAreaUIElement pagerAreaElement;
        private RibbonGroupAreaUIElement groupAreaElement;

        private RibbonGroupMenuAgent groupMenuAgent;
        private RibbonTab tab;

        internal RibbonTabPageUIElement(Infragistics.Win.UIElement parent) : base(parent)
		{
		}

        internal RibbonGroupAreaUIElement GroupAreaElement
        {
            get
            {
                // The group area is created lazily as a child of the pager's content area. It
                // captures this.tab at that moment, so it is refreshed later through Initialize.
                if (this.groupAreaElement == null)
                    this.groupAreaElement = new RibbonGroupAreaUIElement(this.PagerAreaElement.ContentAreaElement, this.tab);

                return this.groupAreaElement;
            }
        }

        internal RibbonPagerAreaUIElement PagerAreaElement
        {
            get
            {
                if (this.pagerAreaElement == null)
                    this.pagerAreaElement = new RibbonPagerAreaUIElement(this, this.Ribbon);

                return this.pagerAreaElement;
            }
        }

        private Ribbon Ribbon
        {
            get
            {
                // The tab's own ribbon is preferred. The parent context chain is the fallback when
                // there is no tab, or when the tab is not yet attached to a ribbon.
                Ribbon ribbon = this.tab == null ? null : this.tab.Ribbon;

                if (ribbon == null)
                    ribbon = base.GetContext(typeof(Ribbon), true) as Ribbon;

                return ribbon;
            }
        }

        /// <summary>
		/// Indicates which sides of the element contain borders
		/// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                // High contrast always falls through to the base sides. Of the styles, only Scenic
                // narrows the border to the top edge.
                if (ribbon != null && !Infragistics.Win.Utilities.IsHighContrast)
                {
                    switch (ribbon.Style)
                    {
                        case RibbonStyle.Scenic:
                            // For scenic only apply a border to the top
                            return Border3DSide.Top;

                        case RibbonStyle.Office2010:
                        case RibbonStyle.Office2013:
                            {
                                return base.BorderSides;
                            }
                    }
                }

                return base.BorderSides;
            }
        }

        /// <summary>
		/// Indicates the border style of the element.
		/// </summary>
		/// <seealso cref="BorderSides"/>
		/// <seealso cref="ControlElement.BorderStyle"/>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Inside a group's drop-down menu the page has no border of its own.
                if (this.groupMenuAgent != null)
                    return UIElementBorderStyle.None;

                Ribbon ribbon = this.Ribbon;
                if (ribbon != null)
                    return ribbon.Metrics.TabPageBorderStyle;

                return base.BorderStyle;
            }
            set
            {
                // The border style is derived from the ribbon metrics, so setting it is rejected.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// True to clip the element's primary area to fit only inside any borders
        /// </summary>
        protected override bool ClipSelf
        {
            // Clipping is needed only for rounded borders, so that the fill does not bleed past
            // the curved corners.
            get { return DrawUtility.IsRoundedBorderStyle(this.BorderStyle); }
        }

        /// <summary>
		/// Draws the back color.
		/// </summary>
		/// <param name="drawParams">The draw parameters</param>
		/// <remarks>
		/// <para class="body">The UIElement is expected to use the <see cref="UIElementDrawParams.Graphics"/> that is provided in the drawParams and render in the area provided by <see cref="UIElementBase.Rect"/>.</para>
		/// </remarks>
        protected override void DrawBackColor(ref UIElementDrawParams drawParams)
        {
            base.DrawBackColor(ref drawParams);

            if (Infragistics.Win.Utilities.IsHighContrast)
                return;

            // The tint is taken only from the tab's own ribbon, never from the context lookup, so
            // a page without a tab gets no tint.
            Ribbon contextRibbonResolved = this.tab == null ? null : this.tab.Ribbon;

            if (contextRibbonResolved != null)
            {
                UltraToolbarsManager mgr = drawParams.ControlElement.UltraControl as UltraToolbarsManager;

                if (mgr != null && this.tab.ContextualTabGroup != null)
                {
                    // The contextual tint applies only when the manager resolves to Office2007,
                    // and only while this tab is selected; in any other case only the base back
                    // color is painted.
                    if (mgr.StyleResolved == ToolbarStyle.Office2007)
                    {
                        if ((contextRibbonResolved.TabProvider.GetTabItemState(this.tab) & Infragistics.Win.UltraWinTabs.TabState.Selected) != 0)
                        {
                            Rectangle rBrush = drawParams.Element.Rect;

                            AppearanceData appData = new AppearanceData();
                            AppearancePropFlags requestedProps = AppearancePropFlags.BackColor;

                            this.tab.ContextualTabGroup.ResolveCaptionAppearance(ref appData, ref requestedProps);

                            Color c1 = DrawUtility.LightLight(appData.BackColor);

                            // Halfway blend of each channel toward white, keeping alpha; e.g.
                            // R=100 gives (100+255)/2 = 177, so the tint stays pale even for dark
                            // caption colors.
                            Color c2 = Color.FromArgb(c1.A, (c1.R + 255) / 2, (c1.G + 255) / 2, (c1.B + 255) / 2);
                            Color cStart = c2;
                            Color cEnd = Color.Transparent;

                            using (LinearGradientBrush brush = new LinearGradientBrush(rBrush, cStart, cEnd, LinearGradientMode.Vertical))
                            {
                                // Factors and positions must have the same length. The colour
                                // reaches 75% of the way to transparent by 8% of the height, so
                                // the tint stays as a thin band along the top edge.
                                Blend blend = new Blend(4);
                                blend.Factors = new float[] { 0f, .75f, .95f, 1f };
                                blend.Positions = new float[] { 0f, .08f, .5f, 1f };

                                brush.Blend = blend;

                                drawParams.Graphics.FillRectangle(brush, rBrush);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the borders.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // we are going to draw the border at the bottom of the ribbon.
            //
            Ribbon ribbon = this.Ribbon;
            ContextualTabGroup ctg = ribbon == null 
				? null 
				: ribbon.SelectedTab == null 
					? null 
					: ribbon.SelectedTab.ContextualTabGroup;

            // The custom border path runs only when a contextual tab is selected under the Scenic
            // or Office2010 style and high contrast is off. The short-circuit also guarantees
            // ribbon is non-null whenever Style is read here.
            if (ctg   == null || // no context tab group selected
               (ribbon.Style != RibbonStyle.Scenic &&
                ribbon.Style != RibbonStyle.Office2010) ||
                Infragistics.Win.Utilities.IsHighContrast == true)
            {
                base.DrawBorders(ref drawParams);
                return;
            }

            UIElementBorderStyle borderStyle = this.BorderStyle;
            // The bottom edge keeps the normal border color. The top edge is drawn separately so
            // it can take the contextual group's color.
            drawParams.DrawBorders(borderStyle, Border3DSide.Bottom, this.Rect);

            // now draw a border on the top which is the color of the color if 
            // the context group for opposed to a white/gray borders
            //
            drawParams.DrawBorders(borderStyle, Border3DSide.Top, ctg.GetScenicTabPageBorderColor(), this.Rect, drawParams.InvalidRect);
        }

        /// <summary>
		/// Returns the appropriate object based on the passed in Type.
		/// </summary>
		/// <param name="type">The type of object to be returned.</param>
		/// <param name="checkParentElementContexts">If true then the context of this element's parent is queried if the current element does not match 'entryType'.</param>
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			// IsAssignableFrom also matches requests for base types of Ribbon, such as object, so
			// those requests return the ribbon too.
			if ( type != null && type.IsAssignableFrom(typeof(Ribbon)) )
				return this.Ribbon;
            else if (type != null && type.IsAssignableFrom(typeof(RibbonGroup)) && this.groupMenuAgent != null)
                return this.groupMenuAgent.Group;

			return base.GetContext(type, checkParentElementContexts);
		}

        /// <summary>
		/// Allows a UIElement to resolve it's appearance.
		/// </summary>
		/// <param name="appearance">Appearance object to be initialized by the element.</param>
		/// <param name="requestedProps">Flags identifying the property to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Ribbon ribbon = this.Ribbon;

			// The ribbon fills in the tab-specific values first. The base class then resolves only
			// the flags that are still requested.
			if (ribbon != null)
				ribbon.ResolveTabClientAreaAppearance(this.tab, ref appearance, ref requestedProps);

			base.InitAppearance(ref appearance, ref requestedProps);
		}

        /// <summary>
		/// Invoked when the element needs to position its child elements.
		/// </summary>
		/// <remarks>
		/// <para class="body">During this phase child elements should be added to the <see cref="UIElement.ChildElements"/> collection and their rect property set.</para>
		/// </remarks>
		protected override void PositionChildElements()
		{
			// get our rect inside our borders for ease of use
			Rectangle rect = this.RectInsideBorders;

            // clear our child collection if either dimension has a zero size,
            // then we will have no children
            // clear after getting rect inside border so Ribbon is not null
			this.ChildElements.Clear();

			// Both dimensions must be non-positive to bail out. A page with zero height but some
			// width still goes on to lay out its children.
			if ( rect.Height <= 0 && rect.Width <= 0 )
				return;

            RibbonTab tab = this.tab;
            Ribbon ribbon = tab != null
                    ? tab.Ribbon
                    : null;

            // A group menu agent's layout takes precedence over the tab's own layout. When neither
            // is available, layoutItem is null.
            RibbonTabPageLayoutItem layoutItem = this.groupMenuAgent != null ? this.groupMenuAgent.TabLayout : this.tab != null ? this.tab.Layout : null;

            
            // The group area is always initialized, even with no tab, so it exists before the
            // pager wraps it below.
            this.GroupAreaElement.Initialize(tab, layoutItem);

            if (tab != null)
			{
				// set the current extent on the element
				//
				layoutItem.SetCurrentExtent( rect.Width );

				// get the minimum size for it
				//
				Size minSize = layoutItem.MinimumSize;

				int width = minSize.Width;
                // Width ends up in the range [minimum, available]. For example, with min 300,
                // preferred 500 and available 400, width is 400. When the minimum exceeds the
                // available width, width stays at the minimum and the pager scrolls.
                if (width < rect.Width)
                {
                    // if the minimum size is less than our width, then we need to use the preferred size, 
                    // because we want to squeeze the pagers in.
                    width = Math.Min(rect.Width, layoutItem.PreferredSize.Width);
                }

                // adjWidth is always rect.Width: width plus (rect.Width - width). The pager
                // therefore spans the full inner width, while the group area gets the computed
                // width.
                int diff = rect.Width - width;
                int adjWidth = width + diff;

                // Moved this so the pager element would be initialized before we use it
                this.PagerAreaElement.Initialize(this.Ribbon);

                this.PagerAreaElement.Rect = new Rectangle(rect.X, rect.Y, adjWidth, rect.Height);

                // set the rect on the group area
				//
                this.GroupAreaElement.Rect = new Rectangle(
                    this.Rect.X,
                    rect.Y,
                    width + (this.Rect.Width - rect.Width),
                    rect.Height);

                this.PagerAreaElement.ScrollHandler = ribbon == null ? null : ribbon.ScrollPositionChangedCallback;
                // The scroll position is taken from the ribbon only when the tab is attached to
                // one.
                if (ribbon != null)
                    this.PagerAreaElement.Position = ribbon.CurrentGroupAreaScrollPosition;
                this.PagerAreaElement.ContentElement = this.GroupAreaElement;

                // The inner rectangle is stored on the layout so that later scroll and hit
                // calculations use the laid-out position.
                layoutItem.LastPosition = this.GroupAreaElement.RectInsideBorders;

                // Scenic and Office2010 use a fixed rounded clip region on the pager; other styles
                // follow the page's own border style.
                if (ribbon != null && (ribbon.Style == RibbonStyle.Scenic || ribbon.Style == RibbonStyle.Office2010))
                    this.PagerAreaElement.BorderStyleRegion = UIElementBorderStyle.Rounded1;
                else
                 this.PagerAreaElement.BorderStyleRegion = this.BorderStyle;

                // The pager is the only direct child; the group area is added under the pager's
                // content element rather than here.
                this.ChildElements.Add(this.PagerAreaElement);
            }
        }

        /// <summary>
        /// Gets the region of this element as it has been drawn or will be drawn.
        /// </summary>
        public override Region Region
        {
            get { return DrawUtility.CreateBorderRegion(this.Rect, this.BorderStyle); }
        }

        /// <summary>
        /// Returns the <see cref="UIRole"/> associated with this element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                Ribbon ribbon = this.Ribbon;
                if (ribbon == null)
                    return null;

                UltraToolbarsManager tbMgr = ribbon.ToolbarsManager;
                if (tbMgr == null)
                    return null;

                // A minimized ribbon shows its page as a drop-down, so that case gets a separate
                // app-style role.
                return ribbon.IsMinimized_Legacy
                    ? StyleUtils.GetRole(tbMgr, StyleUtils.Role.RibbonTabPageDropDown)
                    : StyleUtils.GetRole(tbMgr, StyleUtils.Role.RibbonTabPage);
            }
        }

        #region IsUiaDelegatingElement

		/// <summary>
		/// Returns true if this element delegates its accessability information to its parent.
		/// </summary>
		public override bool IsUiaDelegatingElement
		{
			get { return true; }
		}

		#endregion //IsUiaDelegatingElement

        internal void Initialize(RibbonTab tab)
        {
            this.Initialize(tab, null);
        }

        internal void Initialize(RibbonTab tab, RibbonGroupMenuAgent groupMenuAgent)
        {
            // The tab is also set as the primary context so that context lookups on this element
            // can find it.
            this.PrimaryContext = this.tab = tab;
            this.groupMenuAgent = groupMenuAgent;
        }
    } // End public class RibbonTabPageUIElement

    /// <summary>
    /// Represnts the shadow element that appears in the case of the drop down version of the Ribbon.
    /// </summary>
    public class RibbonTabPageShadowUIElement : Infragistics.Win.UIElement
    {
        internal RibbonTabPageShadowUIElement(Infragistics.Win.UIElement parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Indicates the border style of the element.
        /// </summary>
        /// <seealso cref="BorderSides"/>
        /// <seealso cref="ControlElement.BorderStyle"/>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // The shadow element has no tab, so the ribbon is found only through the context
                // chain.
                Ribbon ribbon = this.GetContext(typeof(Ribbon), true) as Ribbon;
                if (ribbon != null)
                    return ribbon.Metrics.TabPageBorderStyle;

                return base.BorderStyle;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Draws the borders.
        /// </summary>
        /// <param name="drawParams">The draw parameters</param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            Color borderColor = drawParams.AppearanceData.BorderColor;
            // With no resolved border color, a semi-transparent gray (alpha 100) is used.
            if (borderColor.IsEmpty)
                borderColor = Color.FromArgb(100, Color.Gray);

            Pen borderPen = drawParams.GetPen(DrawCache.PenType.Solid, borderColor);

            drawParams.DrawBorders(this.BorderStyle, this.BorderSides, Corners.All, 
                borderPen, borderPen, null, null, this.Rect, drawParams.InvalidRect);
        }

        /// <summary>
		/// Allows a UIElement to resolve it's appearance.
		/// </summary>
		/// <param name="appearance">Appearance object to be initialized by the element.</param>
		/// <param name="requestedProps">Flags identifying the property to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
            // Each flag that is handled is cleared from requestedProps so that later resolution
            // does not overwrite it. The shadow keeps its gray border and transparent fills.
            if ((requestedProps & AppearancePropFlags.BorderColor) != 0)
            {
                appearance.BorderColor = Color.FromArgb(100, Color.Gray);
                requestedProps = requestedProps & ~AppearancePropFlags.BorderColor;
            }

            if ((requestedProps & AppearancePropFlags.BackColorAlpha) != 0)
            {
                appearance.BackColorAlpha = Alpha.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.BackColorAlpha;
            }

            if ((requestedProps & AppearancePropFlags.ImageBackgroundAlpha) != 0)
            {
                appearance.ImageBackgroundAlpha = Alpha.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.ImageBackgroundAlpha;
            }

            if ((requestedProps & AppearancePropFlags.ImageAlpha) != 0)
            {
                appearance.ImageAlpha = Alpha.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.ImageAlpha;
            }

            if ((requestedProps & AppearancePropFlags.ForegroundAlpha) != 0)
            {
                appearance.ForegroundAlpha = Alpha.Transparent;
                requestedProps = requestedProps & ~AppearancePropFlags.ForegroundAlpha;
            }
		}
    }

    /// <summary>
	/// The area of the Ribbon where RibbonTabs are drawn.
	/// </summary>
	public class RibbonTabRowUIElement : TabRowUIElement
	{
		public RibbonTabRowUIElement( Infragistics.Win.UIElement parent ) : base( parent )
		{
		}

		/// <summary>
		/// Draws the child tabs and the borders on the top and bottom of the tab row if present.
		/// </summary>
		/// <param name="drawParams">The UIElementDrawParams to be passed along.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			base.DrawForeground(ref drawParams);

			// draw markers above the first tab of 
			// each cont. tab group and ... 
			Ribbon ribbon = ( Ribbon ) this.GetContext( typeof( Ribbon ) );

			if ( ribbon == null )
				return;
						
			if( ribbon.Style == RibbonStyle.Scenic)
			{
				Pen markerPen = drawParams.GetPen(DrawCache.PenType.Solid, ScenicRibbonColorTable.Colors.TabBorderColor);

				Rectangle rect = this.Rect;
				// The markers run from the top of the row down to three quarters of its height;
				// e.g. a 24-pixel row starting at y=0 ends its markers at 18.
				int markerBottom = (int)(rect.Top + rect.Height * 0.75d);
                
                // lastTabInRow carries across groups, so only one right marker is drawn, after the
                // last visible tab of the last visible group.
                RibbonTab lastTabInRow = null;

				// loop through the cont. groups
				foreach ( ContextualTabGroup ctg in ribbon.ContextualTabGroups )
				{
                    if (ctg.VisibleResolved == false)
                        continue;

                    //marker
                    RibbonTab firstTabInGroup = null;
					
                    // loop through 
					foreach ( RibbonTab tab in ctg.Tabs )
					{
                        if ( tab.VisibleResolved == false )
							continue;

						// save first tab
						if ( firstTabInGroup == null )
							firstTabInGroup = tab;

                        lastTabInRow = tab;
					}

                    // cont tab
                    if (firstTabInGroup != null)
                    {
                        UIElement firstTabElement = firstTabInGroup.UIElement;
                        if (firstTabElement != null)
                        {
                            Rectangle firstTabRect = firstTabElement.Rect;

                            // The marker sits 2 pixels outside the tab's edge to leave a gap from
                            // the tab border.
                            int left = firstTabRect.Left - 2;

                            // draw the left marker
                            drawParams.Graphics.DrawLine(markerPen, new Point(left, rect.Y), new Point(left, markerBottom));

                        }
                    }
				}

                if (lastTabInRow != null)
                {
                    UIElement lastTabElement = lastTabInRow.UIElement;
                    if (lastTabElement != null)
                    {
                        Rectangle lastTabRect = lastTabElement.Rect;

                        int right = lastTabRect.Right + 2;

                        // draw the right marker
                        drawParams.Graphics.DrawLine(markerPen, new Point(right, rect.Y), new Point(right, markerBottom));

                    }
                }
            }
        }
	}


    /// <summary>
    /// Represents a collection of <see cref="RibbonTab"/> instances.
    /// </summary>
    [Serializable()]
    public abstract class RibbonTabCollectionBase : Infragistics.Shared.KeyedSubObjectsCollectionBase, ISerializable, IDeserializationCallback
    {
        #region Member Variables

        private object owner;
        private int initialCapacity = 3;

        #endregion Member Variables

        #region Constructor(s)

        #region RibbonTabCollectionBase constructor

        internal RibbonTabCollectionBase(object owner)
        {
            this.Initialize(owner);
        }

        #endregion RibbonTabCollectionBase constructor
        #region Private constructor for de-serialization

        /// <summary>
        /// Private constructor for deserialization
        /// </summary>
        /// <param name="info">Serialization information Information</param>
        /// <param name="context">Streaming context</param>
        protected RibbonTabCollectionBase(SerializationInfo info, StreamingContext context)
        {
					// Entries are told apart by value type. Tabs are recognised as RibbonTab
					// values, and only the remaining entries are matched by name.
					SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                if (entry.Value is RibbonTab)
                {
                    RibbonTab tab = (RibbonTab)Utils.DeserializeProperty(entry, typeof(RibbonTab), null);

                    // The constructor adds tabs straight to the list without hooking change
                    // events; those are hooked in OnDeserialization once the object graph is
                    // complete.
                    if (tab != null)
							this.List.Add(tab);
                }
                else
                {
                    switch (entry.Name)
                    {
                        case "Count":
                            // The capacity never shrinks below the default of 3.
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(entry, typeof(int), this.initialCapacity));
                            break;

                        case TagSerializationName:
                            this.DeserializeTag(entry);
                            break;
                    }
                }
            }
        }

        #endregion Private constructor for de-serialization

        #endregion Constructor(s)

        #region Properties

        #region Private/internal

        #region InitialCapacity

        /// <summary>
        /// Used to initialize the capacity of the underlying collection.
        /// </summary>
        protected override int InitialCapacity
        {
            get { return this.initialCapacity;}
        }

        #endregion InitialCapacity

        #region IsReadOnly

        /// <summary>
        /// Indicates whether or not this collection can be modified.
        /// </summary>
        public override bool IsReadOnly
        {
            get	{ return false; }
        }

        #endregion IsReadOnly
        #region AllowEmptyKeys

        /// <summary>
        /// Determines whether or not keys are required to be non-empty strings
        /// </summary>
        public override bool AllowEmptyKeys
        {
            get { return false;}
        }

        #endregion //AllowEmptyKeys

        #region Owner

        internal object Owner
        {
			get
			{
				return this.owner;
			}
		}

		#endregion Owner

        #region PreventSerialization

        /// <summary>
        /// Indicates if this instance should be serialized. This collection isn't serializable if it doesn't contain any items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override bool PreventSerialization
        {
            // An empty collection is not serialized at all.
            get { return this.Count == 0; }
        }

        #endregion PreventSerialization

        #endregion Private/internal

        #region Public/protected

        #region this[int index]

        /// <summary>
        /// Indexer. Returns the RibbonTab at the specified index position.
        /// </summary>
        public RibbonTab this[int index]
        {
            get { return this.GetItem(index) as RibbonTab; }
        }

        #endregion this[int index]

        #region this[string key]

        /// <summary>
        /// Indexer. Gets RibbonTab by its key.
        /// </summary>
        public RibbonTab this[string key]
        {
            get 
			{
				return this.GetItem(key) as RibbonTab;
			}
		}

		#endregion this[string key]

		#endregion Public/protected
			
		#endregion Properties

		#region Methods

		#region Protected

		#region CreateArray

		/// <summary>
        /// Creates an array of items in the collection.
        /// </summary>
        /// <returns>Returns an array of items in the collection.</returns>
        protected override object[] CreateArray()
        {
			return new RibbonTab[this.Count];
		}

        #endregion CreateArray

        #region OnDispose

        /// <summary>
        /// Called when the collection is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            RibbonTab[] tabsArray = (RibbonTab[])this.All;

            // Handlers are detached before the list is cleared, so that the removed tabs no longer
            // raise changes into this collection.
            for (int i = 0; i < tabsArray.Length; i++)
				tabsArray[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();

			this.owner = null;

			base.OnDispose();
		}

		#endregion OnDispose
		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Notifies the listeners including the RibbonGroupsCollection that a sub object has been modified.
		/// </summary>
		/// <param name="propChange">Property that has been modified.</param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{
			if ( propChange.Source is RibbonTab )
			{
				this.NotifyPropChange( PropertyIds.RibbonTab, propChange );
				return;
			}
			else
				base.OnSubObjectPropChanged( propChange );
		}

		#endregion OnSubObjectPropChanged
		
		#region GetObjectData

		/// <summary>
		/// Needed to support serialization.
		/// </summary>		
		/// <param name="info">The SerializationInfo to use.</param>
		/// <param name="context">The StreamingContext to use.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			
		}
		
		#endregion GetObjectData

		#region OnDeserialization

		/// <summary>
		/// Called when deserialization has completed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		protected virtual void OnDeserialization(object sender)
		{
		    
		}
		
		#endregion OnDeserialization

		#endregion Protected
		
		#region Public

		#region Add

		/// <summary>
		/// Adds a RibbonTab to the collection.
		/// </summary>
		/// <param name="tab">The RibbonTab to add.</param>
		/// <returns>The index of the of RibbonTab in the collection.</returns>
		public int Add(RibbonTab tab)
		{
            // Merge tabs may use the reserved key prefix; any other tab is rejected if its key
            // starts with that prefix.
            return this.InternalAdd(tab, tab.IsMdiMergeTab);
		}

		#endregion Add

		#region AddRange

		/// <summary>
		/// Adds a range of RibbonTab instances to the collection.
		/// </summary>
		/// <param name="tabs"></param>
		public void AddRange(RibbonTab[] tabs)
		{
			if ( tabs == null )
				throw new ArgumentNullException("tabs");

			for ( int i = 0; i < tabs.Length; i++ )
			{
				RibbonTab pane = tabs[i];
                // Each tab is validated just before it is added. A bad key partway through leaves
                // the earlier tabs added, and no notification is sent.
                RibbonTabCollectionBase.ValidateKeyInternal(pane.Key);
				// Notification is suppressed per item; a single change is raised after the loop.
				this.AddTabHelper( pane, this.Count, false, true );
			}

			this.NotifyPropChange( PropertyIds.RibbonTab );
		}

		#endregion AddRange

		#region Clear

		/// <summary>
		/// Removes all existing RibbonTab instances from the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearHelper( true );
		}

		#endregion Clear

		#region ClearHelper

		internal void ClearHelper( bool notify )
		{
			if ( this.Count > 0 )
			{
				this.VerifyNotReadOnly();

				// The items are copied out before clearing so that OnRemoved can still be called
				// for each one afterwards.
				RibbonTab[] tabsArray = (RibbonTab[])this.All;

				for ( int i = 0; i < tabsArray.Length; i++ )
					tabsArray[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.InternalClear();

				for ( int i = 0; i < tabsArray.Length; i++ )
					this.OnRemoved( tabsArray[i] );

				if ( notify )
					this.NotifyPropChange( PropertyIds.RibbonTab );
			}
		}

		#endregion ClearHelper

		#region OnRemoved

		internal virtual void OnRemoved(RibbonTab tab)
		{
		}

		#endregion OnRemoved

		#region Remove(string key)

		#region IntelliSense Comments Remove
				
		/// <summary>
		/// Removes the RibbonTab from the collection.
		/// </summary>
		/// <param name="key">The Key of the Tab to remove.</param>
		#endregion IntelliSense Comments Remove
		
		public void Remove(string key)
		{
			// A key that is not found gives an index that RemoveAt then uses, so the failure
			// surfaces there.
			int index = this.IndexOf(key);
			this.RemoveAt(index);
		}

		#endregion Remove(string key)

		#region Remove(RibbonTab tab)

		#region IntelliSense Comments Remove - RibbonTab

		/// <summary>
		/// Removes the RibbonTab from the collection.
		/// </summary>
		/// <param name="tab">The RibbonTab to remove.</param>
		#endregion IntelliSense Comments Remove - RibbonTab
		
		public void Remove(RibbonTab tab)
		{
			int index = this.IndexOf( tab );
			this.RemoveAt(index);
		}

		#endregion Remove(RibbonTab tab)

		#region RemoveAt

		/// <summary>
		/// Removes a RibbonTab from the collection based on the specified index position.
		/// </summary>
		/// <param name="index">The index position of the RibbonTab to remove.</param>
		public void RemoveAt(int index)
		{
			this.VerifyNotReadOnly();

			RibbonTab tab	= this[index];
			// The handler is detached before removal and notification so that the tab's later
			// changes are not forwarded.
			tab.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemoveAt(index);
            
            this.OnRemoved(tab);

			this.NotifyPropChange( PropertyIds.RibbonTab );
		}

		#endregion RemoveAt
		
		#endregion Public

		#region Private/internal

		#region AddTabHelper

		internal int AddTabHelper(RibbonTab tab, int index, bool notify, bool validateKey)
		{
			this.VerifyNotReadOnly();

			if ( tab == null )
				throw new ArgumentNullException();

			if ( validateKey )
				this.ValidateKey( tab.Key, null );

			// The order is: the OnInserting hook runs, the handler is attached, the tab is
			// inserted, and then OnInserted runs.
			this.OnInserting( tab );
			tab.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.List.Insert( index, tab );
			this.OnInserted( tab );

			if ( notify )
				this.NotifyPropChange( PropertyIds.RibbonTab );

			return index;
		}
		
		#endregion AddTabHelper
	
		#region Initialize

		internal virtual void Initialize(object owner)
		{
			this.owner = owner;
		}
		
		#endregion Initialize

		#region InternalAdd

		internal int InternalAdd(RibbonTab tab, bool allowMdiTabReservedKeyName)
		{
            if (!allowMdiTabReservedKeyName)
                RibbonTabCollectionBase.ValidateKeyInternal(tab.Key);

			return this.AddTabHelper( tab, this.Count, true, true );
		}
		
		#endregion InternalAdd

		#region OnInserting

		internal virtual void OnInserting(RibbonTab tab)
		{
		}
		
		#endregion OnInserting	
	
		#region OnInserted

		internal virtual void OnInserted(RibbonTab tab)
		{
		}
		
		#endregion OnInserted	

		#region VerifyNotReadOnly

		internal void VerifyNotReadOnly()
		{
			if ( this.IsReadOnly )
				throw new NotSupportedException();
        }
        #endregion VerifyNotReadOnly

        #region ValidateKeyInternal
        // This is a helper method when adding a tab to the collection
        //
        private static void ValidateKeyInternal(string key)
        {
            // Keys with this prefix are reserved for MDI merge tabs. A null key passes this check.
            if (key != null && key.StartsWith("_mdichild.merge.ribbontab.key_"))
                throw new System.ArgumentException(SR.GetString("RibbonTabKeyReserved"));
        }
        #endregion ValidateKeyInternal

		#endregion Private/internal
		
		#endregion Methods
		
        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // to provide better performance and to allow future
            // versions to be serialized properly we are going to
            // take over th serialization of this collection

            // write the count
            //
            Utils.SerializeProperty(info, "Count", this.Count);

            // write each item with its numeric index as the
            // "name" so we can do the actual serialization
            // ourselves
            //
            for (int i = 0; i < this.Count; i++)
                Utils.SerializeProperty(info, i.ToString(), this[i]);

            if (this.ShouldSerializeTag())
                this.SerializeTag(info);

            this.GetObjectData(info, context);
        }

        #endregion

        #region IDeserializationCallback Members

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Change handlers are reattached here because the deserializing constructor adds tabs
            // without them.
            foreach (RibbonTab tab in this)
                tab.SubObjectPropChanged += this.SubObjectPropChangeHandler;

            this.OnDeserialization(sender);
        }

        #endregion
    }
}
