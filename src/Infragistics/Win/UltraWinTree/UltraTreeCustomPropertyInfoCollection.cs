/*
 * Builds one UltraTreeCustomPropertyInfo for every value of
 * UltraTreeApplicationStylingCustomProperty when the collection is constructed. Each entry gets
 * its value type, its unresolved and ultimate defaults, its matching PropertyIds value and a
 * localized description, and the list is then sorted by the enum's integer value. Items can be
 * looked up by that integer used as a list position, by plain list index, or by a linear scan for
 * a PropertyIds value. The name and AppStyleProperty arrays are read off in list order, so they
 * line up with those indexes, and sorting passes through this class's IComparer to each info's
 * IComparable.
 */
using System;
using Infragistics.Shared;
using System.Collections;

using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Collection of UltraTreeCustomPropertyInfo objects, one for each UltraTreeApplicationStylingCustomProperty value.
	/// </summary>
	internal class UltraTreeCustomPropertyInfoCollection : CollectionBase, IComparer
	{
		#region Constructor

		public UltraTreeCustomPropertyInfoCollection()
		{
			// Populate runs only here, and nothing in this class adds or removes items afterwards,
			// so the contents stay fixed for the life of the collection.
			this.Populate();
		}

		#endregion // Constructor

        #region Indexers
		
        /// <summary>
        /// Treats the enum's integer value as a list position. This finds the right item only
        /// because Populate sorts by that same integer, and only while the enum values run from 0
        /// upward without gaps; for example, a value of 3 reads the fourth item.
        /// </summary>
        public UltraTreeCustomPropertyInfo this[ UltraTreeApplicationStylingCustomProperty property ]
		{
			get
			{
				int i = UltraTreeCustomPropertyInfo.ToInteger( property );

				return this.InnerList[ i ] as UltraTreeCustomPropertyInfo;
			}
		}

		public UltraTreeCustomPropertyInfo this[ int index ]
		{
			get
			{
				return this.InnerList[ index ] as UltraTreeCustomPropertyInfo;
			}
		}

		/// <summary>
		/// Does a linear scan and returns the first info whose PropertyId matches, or null when
		/// none does, so callers must check for null.
		/// </summary>
		public UltraTreeCustomPropertyInfo this[ PropertyIds property ]
		{
			get
			{
				ArrayList list = this.InnerList;
				int count = list.Count;
				for ( int i = 0; i < count; i++ )
				{
					UltraTreeCustomPropertyInfo info = list[ i ] as UltraTreeCustomPropertyInfo;

					if ( info.PropertyId == property )
						return info;
				}
				return null;
			}
		}
		#endregion // Indexers
	
		#region Methods

		#region Sort

		/// <summary>
		/// Passes this collection as the IComparer, which gives ascending order by identifier
		/// integer.
		/// </summary>
		private void Sort()
		{
			// Sorting is serviced by this collection's IComparer implementation,
			// which defers to UltraTreeCustomPropertyInfo's IComparable implementation.
			this.InnerList.Sort( this );
		}
		#endregion // Sort

		#region Populate

		private void Populate()
		{
			// Enum.GetValues returns every defined value, so a newly added enum member still gets
			// an entry even if the switch below has no case for it.
			Array values = Enum.GetValues( typeof( UltraTreeApplicationStylingCustomProperty ) );

			int count = values.Length;

			this.InnerList.Clear();

			for( int i = 0; i < count; i++ )
			{
				UltraTreeApplicationStylingCustomProperty value = (UltraTreeApplicationStylingCustomProperty)values.GetValue( i );

				string name = UltraTreeCustomPropertyInfo.ToName( value );  

				// These are the values an enum member with no case below ends up with: a null
				// type, null defaults, HeaderStyle as its PropertyIds and an empty description.
				System.Type type = null;
				object unresolvedDefaultValue = null;
				object ultimateDefaultValue = null;
				PropertyIds appearancePropertyIds = PropertyIds.HeaderStyle;
				string description = string.Empty;

				switch (value)
				{
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorColor:

						type = typeof(System.Drawing.Color);
						unresolvedDefaultValue = System.Drawing.Color.Empty;
						ultimateDefaultValue = System.Drawing.Color.Empty;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorColor;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorColor");
						break;

					case UltraTreeApplicationStylingCustomProperty.NodeConnectorColor:

						type = typeof(System.Drawing.Color);
						// Color.Empty marks the color as not set, while the UltraTree default
						// connector color is the value used when nothing else supplies one.
						unresolvedDefaultValue = System.Drawing.Color.Empty;
						ultimateDefaultValue = UltraTree.defaultNodeConnectorColor;
						appearancePropertyIds = PropertyIds.NodeConnectorColor;

						description = SR.GetString("LD_UltraTree_P_NodeConnectorColor");
						break;

					case UltraTreeApplicationStylingCustomProperty.NodeConnectorStyle:

						type = typeof(Infragistics.Win.UltraWinTree.NodeConnectorStyle);
						unresolvedDefaultValue = Infragistics.Win.UltraWinTree.NodeConnectorStyle.Default;
						ultimateDefaultValue = UltraTree.defaultNodeConnectorStyle;
						appearancePropertyIds = PropertyIds.NodeConnectorStyle;

						description = SR.GetString("LD_UltraTree_P_NodeConnectorStyle");
						break;

					case UltraTreeApplicationStylingCustomProperty.ImageTransparentColor:

						type = typeof(System.Drawing.Color);
						unresolvedDefaultValue = System.Drawing.Color.Empty;
						ultimateDefaultValue = UltraTree.defaultImageTransparentColor;
						appearancePropertyIds = PropertyIds.ImageTransparentColor;

						description = SR.GetString("LD_UltraTree_P_ImageTransparentColor");
						break;

					case UltraTreeApplicationStylingCustomProperty.DisplayStyle:

						type = typeof(UltraTreeDisplayStyle);
						// Default is the unresolved marker, and Standard is the display style
						// actually used when no style or setting overrides it.
						unresolvedDefaultValue = UltraTreeDisplayStyle.Default;
						ultimateDefaultValue = UltraTreeDisplayStyle.Standard;
						appearancePropertyIds = PropertyIds.DisplayStyle;

						description = SR.GetString("LD_UltraTree_P_DisplayStyle");
						break;

					case UltraTreeApplicationStylingCustomProperty.DrawsFocusRect:

						type = typeof(Infragistics.Win.DefaultableBoolean);
						unresolvedDefaultValue = Infragistics.Win.DefaultableBoolean.Default;
						ultimateDefaultValue = Infragistics.Win.DefaultableBoolean.Default;
						appearancePropertyIds = PropertyIds.DrawsFocusRect;

						description = SR.GetString("LD_UltraTree_P_DrawsFocusRect");
						break;

					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageCollapsed:

						type = typeof(System.Drawing.Image);
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorImageCollapsed;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorImageCollapsed");
						break;
		
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageExpanded:

						type = typeof(System.Drawing.Image);
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorImageExpanded;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorImageExpanded");
						break;
	
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageCollapsedHotTracked:

						type = typeof(System.Drawing.Image);
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorImageCollapsedHotTracked;

						description = SR.GetString("ExpansionIndicatorImageCollapsedHotTracked");
						break;
	
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorImageExpandedHotTracked:

						type = typeof(System.Drawing.Image);
						unresolvedDefaultValue = null;
						ultimateDefaultValue = null;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorImageExpandedHotTracked;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorImageExpandedHotTracked");
						break;

					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorPadding:

						type = typeof(int);
						// -1 is the unresolved value meaning "not set", and 5 is the ultimate
						// padding used when nothing else provides one.
						unresolvedDefaultValue = -1;
						ultimateDefaultValue = 5;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorPadding;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorPadding");
						break;
	
					case UltraTreeApplicationStylingCustomProperty.ExpansionIndicatorSize:

						type = typeof(System.Drawing.Size);
						unresolvedDefaultValue = UltraTree.defaultExpansionIndicatorSize;
						ultimateDefaultValue = UltraTree.defaultExpansionIndicatorSizeStandard;
						appearancePropertyIds = PropertyIds.ExpansionIndicatorSize;

						description = SR.GetString("LD_UltraTree_P_ExpansionIndicatorSize");
						break;

					case UltraTreeApplicationStylingCustomProperty.HideExpansionIndicators:

						type = typeof( Infragistics.Win.UltraWinTree.HideExpansionIndicators );
						unresolvedDefaultValue = Infragistics.Win.UltraWinTree.HideExpansionIndicators.Default;
						ultimateDefaultValue = Infragistics.Win.UltraWinTree.HideExpansionIndicators.Default;
						appearancePropertyIds = PropertyIds.HideExpansionIndicators;

						description = SR.GetString("LD_UltraTree_P_HideExpansionIndicators");
						break;
				} // switch (value)

				// The info keeps the unresolved default for its AppStyleProperty and passes both
				// defaults to the ComponentRole when CacheProperty is called.
				this.InnerList.Add(new UltraTreeCustomPropertyInfo( value, name, type, unresolvedDefaultValue, ultimateDefaultValue, appearancePropertyIds, description) );
			}
			
			// Sorting after the fill puts items in identifier order, which both the enum indexer
			// and the two array properties depend on.
			this.Sort();
		}



		#endregion // Populate

		#endregion // Methods

		#region Properties

		public string[] PropertyNames 
		{
			get
			{
				// Builds a new array on each call, so changing it does not affect the collection;
				// properties[i] is the name of this[i].
				int count = this.Count;
				string[] properties = new string[ count ];

				for ( int i = 0; i < count; i++ )
					properties[ i ] = this[ i ].Name;

				return properties;
			}
		}

		public Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] AppStyleProperties
		{
			get
			{
				// Each AppStyleProperty is created by its info on first read and cached there, so
				// later calls return the same objects, each carrying the unresolved default and
				// the description.
				int count = this.Count;
				AppStyleProperty[] properties = new AppStyleProperty[count];

				for ( int i = 0; i < count; i++ )
					properties[i] = this[i].AppStyleProperty;

				return properties;
			}
		}

		#endregion // Properties

		#region IComparer interface
		int IComparer.Compare(object x, object y)
		{
			// Make sure the objects passed into this method are correct.
			IComparable xInfo = x as UltraTreeCustomPropertyInfo;
			IComparable yInfo = y as UltraTreeCustomPropertyInfo;

			// Returns 0 when either argument is not an UltraTreeCustomPropertyInfo, treating the
			// pair as equal, whereas CompareTo itself throws ArgumentException for an argument of
			// another type.
			if ( null == xInfo || null == yInfo )
				return 0;

			// UltraTreeCustomPropertyInfo implements IComparable, so use it.
			return xInfo.CompareTo( yInfo );
		}

		#endregion IComparer interface
	}
}
