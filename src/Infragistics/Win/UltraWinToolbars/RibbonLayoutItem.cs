/*
 * Provides the layout items that place tools, separators and fillers in a ribbon group's gridbag
 * layout, plus a helper that measures a layout without placing anything. LayoutContainerCalcSize
 * is one shared container that passes a rectangle to a layout manager for size queries and ignores
 * positioning calls. RibbonLayoutItemBase gives each item a GridBagConstraint and a stored last
 * position, and forwards ILayoutItem to abstract size members. Tool items cache their sizes and
 * recompute them when the tool's or the manager's metrics version changes. Separator and
 * placeholder items return fixed sizes, and fill placeholders use weights to take up extra space.
 */
using System;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
    #region LayoutContainerCalcSize

    /// <summary>
    /// Helper class used to access the layout size properties.
    /// </summary>
    internal class LayoutContainerCalcSize : ILayoutContainer
    {
        /// <summary>
        /// One shared instance for every size query; it holds no state.
        /// </summary>
        static LayoutContainerCalcSize instance;

        private LayoutContainerCalcSize() : base() { }

        static LayoutContainerCalcSize()
        {
            instance = new LayoutContainerCalcSize();
        }

        public static System.Drawing.Size CalcPreferredSize(LayoutManagerBase layoutMgr, System.Drawing.Rectangle bounds)
        {
            // Only measures; the positioning callbacks of this container do nothing, so no item
            // moves.
            return layoutMgr.CalculatePreferredSize(instance, bounds);
        }

        public static System.Drawing.Size CalcMinimumSize(LayoutManagerBase layoutMgr, System.Drawing.Rectangle bounds)
        {
            return layoutMgr.CalculateMinimumSize(instance, bounds);
        }

        #region ILayoutContainer Members

        /// <summary>
        /// Ignored on purpose: this container is used only to measure, never to arrange.
        /// </summary>
        void ILayoutContainer.PositionItem(ILayoutItem item, System.Drawing.Rectangle rect, object containerContext)
        {
        }

        System.Drawing.Rectangle ILayoutContainer.GetBounds(object containerContext)
        {
            // The context is cast directly to a Rectangle, so it must be the boxed bounds; a
            // context of any other type throws InvalidCastException.
            return (System.Drawing.Rectangle)containerContext;
        }

        #endregion
    }
    #endregion LayoutContainerCalcSize

    #region RibbonLayoutItemBase

    internal abstract class RibbonLayoutItemBase : ILayoutItem
	{
		#region Member Variables

		/// <summary>
		/// Created once per item; the factory methods below and the separator constructor set its
		/// origin, weight and fill.
		/// </summary>
		private GridBagConstraint constraint;
        /// <summary>
        /// Stored by callers; nothing in this class reads it.
        /// </summary>
        private System.Drawing.Rectangle lastPosition;

		#endregion // Member Variables
		
        #region Constructor

		protected RibbonLayoutItemBase()
		{
			this.constraint = new GridBagConstraint();
		}

		#endregion // Constructor

		#region Properties

		#region PublicProperties

		#region MinimumSize

		protected internal abstract System.Drawing.Size MinimumSize
		{
			get;
		}

		#endregion // MinimumSize	
    
		#region PreferredSize

		protected internal abstract System.Drawing.Size PreferredSize
		{
			get;
		}

		#endregion // PreferredSize	
	
        #region IsVisible

        /// <summary>
        /// Visible by default; tool and separator items override this.
        /// </summary>
        protected internal virtual bool IsVisible
        {
            get { return true; }
        }

        #endregion // IsVisible	
        
		#endregion // PublicProperties

		#region Internal properties

		#region Constraint

		internal GridBagConstraint Constraint
		{
			get
			{
				return this.constraint;
			}
		}

		#endregion // Constraint

        #region LastPosition

        /// <summary>
        /// Gets or sets the last position rect
        /// </summary>
        internal System.Drawing.Rectangle LastPosition
        {
            get { return this.lastPosition; }
            set { this.lastPosition = value; }
        }

        #endregion // LastPosition

        #endregion // Internal properties		
        
        #endregion // Properties	
    
		#region Methods

		#region ResetCachedSizes

		/// <summary>
		/// Drops cached sizes so the next query recomputes them; items without caches do nothing.
		/// </summary>
		protected internal abstract void ResetCachedSizes();

		#endregion // ResetCachedSizes

		#endregion // Methods

		#region ILayoutItem Members

		/// <summary>
		/// The explicit members forward to the protected overrides, so the layout manager always
		/// sees each subclass's values.
		/// </summary>
		bool ILayoutItem.IsVisible
		{
			get { return this.IsVisible; }
		}

		System.Drawing.Size ILayoutItem.MinimumSize
		{
			get { return this.MinimumSize; }
		}

		System.Drawing.Size ILayoutItem.PreferredSize
		{
			get { return this.PreferredSize; }
		}

		#endregion
    }
    #endregion RibbonLayoutItemBase

    #region RibbonToolLayoutItem

    internal class RibbonToolLayoutItem : RibbonLayoutItemBase
    {
        #region Static Members

        /// <summary>
		/// An uncached size
        /// </summary>
        private static System.Drawing.Size UncachedSize = new System.Drawing.Size(-1, -1);

        #endregion // Static Members		
   
        #region Member Variables

        private ToolBase tool;
        /// <summary>
        /// Both caches start at the (-1,-1) sentinel, so the first query always computes them.
        /// </summary>
        private System.Drawing.Size cachedPreferredSize = UncachedSize;
        private System.Drawing.Size cachedMinimumSize = UncachedSize;

        /// <summary>
        /// Added to the computed preferred size and to an explicit minimum width.
        /// </summary>
        private System.Drawing.Size sizeAdjustment = System.Drawing.Size.Empty;
		/// <summary>
		/// Snapshots taken when the preferred size was last computed, used by HasMetricsChanged.
		/// </summary>
		private int toolMetricsVersion, toolbarsMetricsVersion;

        #endregion // Member Variables
		
        #region Constructor

        internal RibbonToolLayoutItem(ToolBase tool)
        {
            this.tool = tool;
        }

        #endregion // Constructor

        #region Properties

        #region Internal properties

        #region HasMetricsChanged

		/// <summary>
		/// Returns true if the metrics of the tool or its <see cref="UltraToolbarsManager"/> have changed
		/// since the last time this <see cref="RibbonToolLayoutItem"/> was queried for its sizes.
		/// </summary>
		private bool HasMetricsChanged
		{
			get
			{
				// If the tool is hidden, it could still influence the layout of the ribbon. When it is
				// changed to visible, we should recalculate.
				if ( this.tool.SharedProps.MetricsVersion != this.toolMetricsVersion )
					return true;

				// With no manager, every query counts as changed, so the sizes are recomputed on
				// each call.
				UltraToolbarsManager manager = this.tool.ToolbarsManager;

                if (manager != null)
                    return manager.ToolMetricsVersion != this.toolbarsMetricsVersion;
                else
                    return true;
            }
        } 

        #endregion // HasMetricsChanged

		#region SizeAdjustment

        /// <summary>
        /// The adjustment to the calculated size of the tool.
        /// </summary>
        internal System.Drawing.Size SizeAdjustment
        {
            get { return this.sizeAdjustment; }
            set { this.sizeAdjustment = value; }
        }

        #endregion // SizeAdjustment	
    
		#endregion // Internal properties

		#region Tool

        public ToolBase Tool
        {
            get { return this.tool; }
        }

        #endregion // Tool
        
        #endregion // Properties

        #region Methods

		#region ResetCachedSizes

		protected internal override void ResetCachedSizes()
        {
            // Resetting both sizes forces full recomputation, including the new version snapshots.
            this.cachedPreferredSize = this.cachedMinimumSize = UncachedSize;
        }

        #endregion // ResetCachedSizes

        #endregion // Methods

		#region Base Class Overrides

		#region IsVisible

		protected internal override bool IsVisible
		{
			get { return this.tool.VisibleResolved; }
		}

		#endregion // IsVisible	
    
		#region MinimumSize
		protected internal override System.Drawing.Size MinimumSize
		{
			get
			{
				// Example: a preferred size of 60x22 that already includes a (4,0) adjustment is
				// 64x22. With width properties serialized and MinWidthResolved 40, the minimum
				// becomes 44x22.
				if (this.cachedMinimumSize == UncachedSize || this.HasMetricsChanged)
				{
					// The minimum size starts from the preferred size, which already includes the
					// adjustment. A width set from MinWidthResolved gets it only once.
					this.cachedMinimumSize = this.PreferredSize;

					if (this.tool.ShouldSerializeWidthProperties)
						this.cachedMinimumSize.Width = this.tool.MinWidthResolved + this.sizeAdjustment.Width;
				}

				return this.cachedMinimumSize;
			}
		}

		#endregion // MinimumSize		
    
		#region PreferredSize

		protected internal override System.Drawing.Size PreferredSize
		{
			get
			{
				if (this.cachedPreferredSize == UncachedSize ||
					this.HasMetricsChanged)
				{
					System.Drawing.Size size = this.tool.CalculateLogicalSizeOfToolInstance();

					// Any positive value replaces the logical width; zero or less keeps it.
					int width = this.tool.CalculateWidthResolved( false );

					// if the width is > 0 then the developer has explicitly set the width to use
					if ( width > 0 )
						size.Width = width;

                    UltraToolbarsManager manager = this.tool.ToolbarsManagerInControl;

                    if ( manager != null )
                    {
                        Ribbon ribbon = manager.Ribbon;

						// check the current sizing of this item itself
						if ( ToolBase.RibbonToolSizeInfo.Large.Equals( this.tool.CurrentToolSizeInfo ) )
                            size.Height = ribbon.Metrics.GroupToolAreaHeight;
						else if (size.Height > ribbon.Metrics.SmallGroupToolHeight)
                            size.Height = ribbon.Metrics.SmallGroupToolHeight;

						// Recorded only when a manager is in control; otherwise the earlier
						// snapshot stays and HasMetricsChanged keeps comparing against it.
						this.toolbarsMetricsVersion = manager.ToolMetricsVersion;
                    }

                    this.toolMetricsVersion = this.tool.SharedProps.MetricsVersion;
                    this.cachedPreferredSize = size;
					// The adjustment is applied after clamping. With a small height of 22 and an
					// adjustment of (0,2), the cached height is 24.
					this.cachedPreferredSize += this.sizeAdjustment;
					// The minimum is cleared so it is rebuilt from this new preferred size on its
					// next read.
					this.cachedMinimumSize = UncachedSize;
				}

				return this.cachedPreferredSize;
			}
		}

		#endregion // PreferredSize	

		#region ToString

		public override string ToString()
		{
			return "Tool:" + this.tool.ToString();
		}

		#endregion // ToString

		#endregion // Base Class Overrides
	}

    #endregion // RibbonToolLayoutItem

    #region RibbonToolPlaceHolderItem

    internal class RibbonToolPlaceHolderItem : RibbonLayoutItemBase
    {
        #region Member Variables

        /// <summary>
        /// Used only to read the small tool height from the metrics.
        /// </summary>
        private Ribbon ribbon;

        #endregion // Member Variables	
    
        #region Constructor

		internal RibbonToolPlaceHolderItem( Ribbon ribbon )
            : base()
        {
            this.ribbon = ribbon;
        }

        #endregion // Constructor	

        #region Creator
        /// <summary>
        /// Builds a placeholder at a fixed grid cell with the given weights, so it can reserve a
        /// row or absorb extra space.
        /// </summary>
        internal static RibbonLayoutItemBase Create(Ribbon ribbon, int originX, int originY,
            float weightX, float weightY)
        {
            RibbonToolPlaceHolderItem item = new RibbonToolPlaceHolderItem(ribbon);

            item.Constraint.OriginX = originX;
            item.Constraint.OriginY = originY;
            item.Constraint.WeightX = weightX;
            item.Constraint.WeightY = weightY;

            return item;
        }
        #endregion //Creator

        #region Base class overrides
        protected internal override System.Drawing.Size MinimumSize
        {
            // Minimum and preferred are the same, so the layout never shrinks this item.
            get { return this.PreferredSize; }
        }

        protected internal override System.Drawing.Size PreferredSize
        {
            get 
            {
                // Zero width but the small tool height, so the item reserves a row's height
                // without taking horizontal space.
                return new System.Drawing.Size(0, ribbon.Metrics.SmallGroupToolHeight); 
            }
        }

        protected internal override void ResetCachedSizes()
        {
        	// do nothing
        }

        #endregion //Base class overrides		
    }

    #endregion // RibbonToolPlaceHolderItem
   
    #region RibbonToolSeparatorLayoutItem

    internal class RibbonToolSeparatorLayoutItem : RibbonLayoutItemBase
    {
		#region Constants and Variables

        /// <summary>
        /// Reported as IsVisible to the layout.
        /// </summary>
        private bool visible;

		/// <summary>
		/// Width in pixels of both the minimum and the preferred size.
		/// </summary>
		private const int SeparatorWidth = 8;

		#endregion // Constants and Variables
    
        #region Constructor

        internal RibbonToolSeparatorLayoutItem()
            : base()
        {
			this.visible = true;
			// Vertical fill stretches the separator to the row height, although it asks for only 4
			// pixels.
			this.Constraint.Fill = FillType.Vertical;
        }

        #endregion // Constructor	

        #region BaseClass Overrides

        #region IsVisible

        protected internal override bool IsVisible
        {
            get { return this.visible; }
        }

        #endregion // IsVisible	

		#region MinimumSize

		protected internal override System.Drawing.Size MinimumSize
		{
			get
			{
				// Fixed at 8x4; there is nothing to cache, which is why ResetCachedSizes does
				// nothing.
				return new System.Drawing.Size(SeparatorWidth, 4);
			}
		}

		#endregion // MinimumSize	

		#region PreferredSize

		protected internal override System.Drawing.Size PreferredSize
		{
			get
			{
				return this.MinimumSize;
			}
		}

		#endregion // PreferredSize	
        
		#region ResetCachedSizes

		protected internal override void ResetCachedSizes()
        {
        	// do nothing
        }

		#endregion // ResetCachedSizes	
        
        #endregion // Base Class Overrides
    }

    #endregion // RibbonToolSeparatorLayoutItem

    #region RibbonPlaceholderLayoutItem

    /// <summary>
    /// Has no size of its own; it affects the layout only through its constraint's origin and
    /// weights.
    /// </summary>
    internal class RibbonPlaceholderLayoutItem : RibbonLayoutItemBase
    {
        public RibbonPlaceholderLayoutItem()
            : base()
        {
        }

        #region Base Class Overrides

        protected internal override System.Drawing.Size MinimumSize
        {
            get { return new System.Drawing.Size(0, 0); }
        }

        protected internal override System.Drawing.Size PreferredSize
        {
            get { return new System.Drawing.Size(0, 0); }
        }

        protected internal override void ResetCachedSizes()
        {
        }

        #endregion // Base Class Overrides

        #region Static Methods

        internal static RibbonLayoutItemBase CreateHorizontalFillPlaceholder(int originX)
        {
            RibbonLayoutItemBase item = new RibbonPlaceholderLayoutItem();

            // A weight of 1 lets this item take up spare horizontal space in its column.
            item.Constraint.WeightX = 1.0F;
            item.Constraint.OriginX = originX;

            return item;
        }
        internal static RibbonLayoutItemBase CreateHorizontalFillPlaceholder()
        {
            // when an origin is not specified, the gridbag layout will automatically increment
            // the origin to the last position filled plus 1. some placeholders we want at 
            // the beginning (e.g. shrink buffer) so the overload above takes an explicit origin
            return CreateHorizontalFillPlaceholder(-1);
        }

        /// <summary>
        /// A weight of 1 on Y takes up spare vertical space at the given column; the X weight stays
        /// at its default.
        /// </summary>
        internal static RibbonLayoutItemBase CreateVerticalFillPlaceholder(int originX)
        {
            RibbonLayoutItemBase item = new RibbonPlaceholderLayoutItem();

            item.Constraint.OriginX = originX;
            item.Constraint.WeightY = 1.0F;

            return item;
        }

        #endregion // Static Methods
    }
    #endregion RibbonPlaceholderLayoutItem
}
