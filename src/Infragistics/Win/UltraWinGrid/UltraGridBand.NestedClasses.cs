namespace Infragistics.Win.UltraWinGrid
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Infragistics.Shared;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using Infragistics.Win.Layout;
    using Infragistics.Shared.Serialization;


    #endregion

    /// <summary>
    /// An object that defines a group of columns in the grid using a specific layout.
    /// </summary>
    /// <remarks>
    /// <para class="body"><b>Description:</b> The <b>UltraGridBand</b> object defines the layout of band(s) (set of columns) in the grid.</para>
    /// <para>
    /// The <see cref="UltraGridColumn"/> objects defined in an <b>UltraGridBand</b> contain information about their position within the band. The <b>UltraGridBand</b> object acts as a container in which the grid draws the columns of data from the current data source object. If there is no data for a given column, a blank area appears in the drawing area.
    /// </para>
    /// <para class="body">An <b>UltraGridBand</b> can make use of an <see cref="UltraGridOverride"/> object to alter the appearance and other characteristics of each column within the <b>UltraGridBand</b> independently. Each <b>UltraGridBand</b> can make use of the same <b>UltraGridOverride</b>.</para>
    /// </remarks>
    public partial class UltraGridBand : Infragistics.Shared.KeyedSubObjectBase, 
        ISelectionStrategyProvider, ISerializable, Infragistics.Win.Layout.ILayoutGroup


    {
        internal static bool binding_debug = false;
        
        /// <summary>
        /// Row callback that fills the hashtable with one entry per distinct raw cell value, keyed
        /// by the raw value, for the filter drop-down list. Hidden rows, group-by rows and empty
        /// values are never added.
        /// </summary>
        internal class TraverseRowsCallback : IRowCallback
        {
            /// <summary>
            /// Stored in the hashtable in place of a string when a value list shows pictures and
            /// the display text is empty; ToString returns the display text so it can still be
            /// sorted and shown.
            /// </summary>
            internal class ImageAndDisplayText
            {
                internal Image image;
                internal string displayText;

                internal ImageAndDisplayText( Image image, string displayText )
                {
                    this.image = image;
                    this.displayText = displayText;
                }

                public override string ToString( )
                {
                    return displayText;
                }
            }

            private UltraGridBand band;
            private UltraGridColumn column;
            private System.Collections.Hashtable hashTable;
            private bool includeFilteredOutRows;
            internal bool hasImagesInTable;
            private ColumnFiltersCollection columnFilters;

            /// <summary>
            /// When the band filters all rows together, the band's column filters decide; otherwise
            /// the filters of the given rows collection are used, and with no rows collection there
            /// are none.
            /// </summary>
            internal TraverseRowsCallback(UltraGridBand band, 
                                            UltraGridColumn column,
                                            System.Collections.Hashtable hashTable,
                                            bool includeFilteredOutRows,
                                            RowsCollection rows)
            {
                this.band = band;
                this.column = column;
                this.hashTable = hashTable;
                this.includeFilteredOutRows = includeFilteredOutRows;
                // If the row are going to be filtered in the band, use the band's column
                // filters, otherwise use the ones on this row's collection.
                //
                this.columnFilters = RowFilterMode.AllRowsInBand == band.RowFilterModeResolved
                    ? band.ColumnFilters
                    : (rows == null ? null : rows.ColumnFilters);
                // we need to execute on all rows if logicalOperator is not "and"
                // otherwise we can shortcut the query and exclude
                // rows that are filtered out
                //
                if ( this.columnFilters != null )
                    if ( FilterLogicalOperator.Or == this.columnFilters.LogicalOperator )
                        this.includeFilteredOutRows = true;
            }

            /// <summary>
            /// Always returns true, so the traversal visits every row.
            /// </summary>
            bool IRowCallback.ProcessRow(UltraGridRow row)
            {
                // skip group by rows
                //
                UltraGridGroupByRow groupByRow = row as UltraGridGroupByRow;
                if ( groupByRow != null )
                    return true;

                if ( row.Hidden )
                    return true;

                bool filteredOut;

				// Only a row already marked as filtered out is checked again against the column
				// filters, ignoring this column's own filter, so values that only this column
				// hides still appear in the list.
				if ( false == this.includeFilteredOutRows && row.IsFilteredOut )
                {
                    // Find out if the row is being filtered out. If the column filters
                    // exist, use those. The row being filtered out property doesn't
                    // take these filters into account.
                    //
                    filteredOut = null != this.columnFilters && ! this.columnFilters.DoesRowPassFilters( row, this.column );

                    if ( filteredOut )
                        return true;
                }

                // Null, DBNull and empty strings are skipped, so the list never offers a blank
                // entry.
                object rawValue = GetValueForFilterComparision(row, this.column);

				if ( null == rawValue || rawValue is System.DBNull )
					return true;

				string stringValue = rawValue as string;
				if ( null != stringValue && 0 == stringValue.Length )
					return true;

				string displayText = null;
                EmbeddableEditorBase editor = null;

                if ( null != this.column )
                {
					// Skip values that are masked with a password char
					char pwc;
					// A resolved non-null password char means the text is masked, so its value is
					// left out of the list.
					bool pwcResolved = this.column.EditorOwnerInfo.GetPasswordChar(row, out pwc);
					if( pwcResolved && '\0' != pwc)
						return true;

                    editor = this.column.GetEditor(row);
                
                    // DataFilter, if specified, overrides the base EmbeddableEditorBase.ConvertValueToDisplayText
                    // implementation. For example, for MaskedEdit it specifies a special IMaskedEditDataFilter
                    // interface that takes an additional edit mode as the argument.
                    //
                    if ( null == editor.DataFilter )
                        displayText = editor.DataValueToText( row.GetCellValue( this.column ), this.column.EditorOwnerInfo, row );
                    else
                        displayText = this.column.GetCellText( row );
                }
                
                // if the above did not work, use raw value
                //
                if ( null == displayText )
                    displayText = rawValue.ToString();

                if (displayText != null
                    && displayText.Length > 0)
                {
                    // The first row that has a given raw value decides its display text; later
                    // duplicates are ignored.
                    if (!this.hashTable.ContainsKey(rawValue))
                        this.hashTable.Add(rawValue, displayText);
                }
                else
                {
                    // Empty display text is kept only for a combo editor whose value list shows
                    // pictures, and then as an image entry.
                    if ( editor is EditorWithCombo )
                    {
                        ValueList valueList = row.GetValueListResolved(this.column) as ValueList;

                        if (valueList != null)
                        {
                            if (valueList.DisplayStyle == ValueListDisplayStyle.Picture)
                            {
                                // This is an issue only when a display text is empty.
                                //
                                AppearanceData appData = new AppearanceData();
                                AppearancePropFlags flags = AppearancePropFlags.Image;
                                row.ResolveEditorCellValueAppearance
                                (
                                    column,
                                    ref appData,
                                    ref flags
                                );

                                if (appData.Image is Image && !this.hashTable.ContainsKey(rawValue))
                                {
                                    this.hashTable.Add(rawValue, new ImageAndDisplayText((Image)appData.Image, null));
                                    // Tells the caller that some entries hold an
                                    // ImageAndDisplayText instead of a string.
                                    this.hasImagesInTable = true;
                                }
                            }
                        }
                    }
                }

                return true;
            }
        }

        /// Compares the items of the filter drop down. 
        private class FilterDropDownItemComparer : IComparer
        {
			#region Private Vars

			private bool sortByDisplayText;
			private UltraGridColumn column;

			#endregion // Private Vars

			#region Constructor

			/// <summary>
			/// Items are DictionaryEntry pairs of raw value and display text. With
			/// sortByDisplayText the display texts are compared first, and the raw values only
			/// break ties.
			/// </summary>
			internal FilterDropDownItemComparer( bool sortByDisplayText, UltraGridColumn column )
            {
                this.sortByDisplayText = sortByDisplayText;
                this.column = column;
            }
			#endregion Constructor 

			#region Implementation of interface IComparer

			/// <summary>
			/// Compares two filter drop down items
			/// </summary>
			/// <param name="x">1st item</param>
			/// <param name="y">2nd item</param>
			/// <returns>-1 if the value of x is less than that of y and 0 if they are equal and 1 otherwise</returns>
			public int Compare(object x, object y)
			{
				DictionaryEntry de1 = (DictionaryEntry)x;
				DictionaryEntry de2 = (DictionaryEntry)y;

				int result = 0;
				
				if ( this.sortByDisplayText )
				{
					result = RowsCollection.RowsSortComparer.DefaultCompare(de1.Value, de2.Value, this.column );

					if ( 0 != result )
						return result;
				}

				// A comparer set on the column replaces the default comparison of raw values.
				if ( null != this.column.RowFilterComparer )
				{
					result = this.column.RowFilterComparer.Compare( de1.Key, de2.Key );
				}
				else
				{
					object valueObj1 = de1.Key;
					object valueObj2 = de2.Key;

					// Compare as strings when only one of the values is a string.
					if((valueObj1 is string) ^ (valueObj2 is string))
					{
						if(!(valueObj1 is string) && 
							null != valueObj1 &&
							System.DBNull.Value != valueObj1)
							valueObj1 = valueObj1.ToString();

						if(!(valueObj2 is string) && 
							null != valueObj2 &&
							System.DBNull.Value != valueObj2)
							valueObj2 = valueObj2.ToString();
					}

					result = RowsCollection.RowsSortComparer.DefaultCompare( valueObj1, valueObj2, this.column );
				}

				return result;
			}
			#endregion
        }

		/// Compares the order of headers. 
		private class HeaderComparer : IComparer
		{
			#region Implementation of interface IComparer

			/// <summary>
			/// Compares two headers
			/// </summary>
			/// <param name="x">1st header</param>
			/// <param name="y">2nd header</param>
			/// <returns>-1 if the value of x is less than that of y and 0 if they are equal and 1 otherwise</returns>
			int IComparer.Compare( Object x, Object y )
			{
				// Throws for anything that is not a HeaderBase.
				HeaderBase x1 = x as HeaderBase;

				if (x1 == null)
					throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_18"));

				HeaderBase y1 = y as HeaderBase;

				if (y1 == null)
					throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_ArgumentException_19"));

				if (x1 == y1)
					return 0;

                // First, compare the header hierarchy precedences. The non-scrolling headers
                // must come first, then the regular scrolling ones and then the headers that
                // are part of the chaptered hierarchy.
                //
                int headerPrecedence_x = GetHeaderOrderPrecedence( x1 );
                int headerPrecedence_y = GetHeaderOrderPrecedence( y1 );

                if ( headerPrecedence_x != headerPrecedence_y )
                    return headerPrecedence_x - headerPrecedence_y;
                	
				int serializedVisiblePos_x = x1.SerializedVisiblePosition;

				int result = serializedVisiblePos_x.CompareTo(y1.SerializedVisiblePosition);

				// Equal serialized positions are broken by the column index, or the group index
				// for a group header, and -1 when the header has neither.
				if (result == 0 && x1.Band != null && y1.Band != null)
				{
					UltraGridColumn col = x1.Column;
					int colIndex_x = null != col ? col.Index : (null != x1.Group ? x1.Group.Index : -1);
					col = y1.Column;
					int colIndex_y = null != col ? col.Index : (null != y1.Group ? y1.Group.Index : -1);

					result = colIndex_x.CompareTo(colIndex_y);
				}

				return result;
			}
			#endregion

            private static int GetHeaderOrderPrecedence( HeaderBase header )
            {
                if ( null != header.Column && header.Column.IsChaptered )
                    return 3;
                
                if ( ! header.FixedResolved )
                    return 1;

                return header.FixOnRightResolved ? 2 : 0;
            }
		}


		/// <summary>
        /// TypeConverter class for converting a UltraGridBand to string for persistence.
		/// </summary>
        /// <remarks>
        /// <para class="body"><b>Description:</b> Used to convert an <b>UltraGridBand</b> from one data type to another. Access this object through the <b>TypeConverter</b> property.</para>
        /// </remarks>
        public sealed class UltraGridBandTypeConverter : System.ComponentModel.ExpandableObjectConverter
		{
            /// <summary>
            /// Returns whether this converter can convert the object to the specified type, using the specified context.
            /// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
			/// <param name="destinationType">A Type that represents the type you wish to convert to. </param>
			public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
			{
                if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

            /// <summary>
            /// Converts the given value object to the specified type, using the specified context and culture information.
            /// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
			/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed. </param>
			/// <param name="value">The Object to be converted. </param>
			/// <param name="destinationType">The Type to convert the value parameter to. </param>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(Infragistics.Shared.SR.GetString("LE_ArgumentNullException_20"));

                if (destinationType == typeof(InstanceDescriptor) &&
					value is UltraGridBand)
				{
					UltraGridBand gridBand = (UltraGridBand)value;

					// Designer code rebuilds the band with the (string key, int parent index)
					// constructor; without that constructor the base conversion is used.
					ConstructorInfo ctor = typeof(UltraGridBand).GetConstructor(new Type[] {typeof(string), typeof(int)});

					if (ctor != null)
						return new InstanceDescriptor(ctor, new object[] {gridBand.Key,  gridBand.ParentIndex}, false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}

            /// <summary>
            /// Retrieves the set of properties for this type.
            /// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
			/// <param name="value">An Object that specifies the type of array for which to get properties. </param>
			/// <param name="attributes">An array of type Attribute that is used as a filter. </param>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
                PropertyDescriptorCollection propCollection = base.GetProperties(context, value, attributes);
                UltraGridBand band = value as UltraGridBand;

                // Only bands shown in a drop-down lose the card view, add button and expandable
                // properties; the first pass counts the kept properties so the array can be sized
                // exactly.
                if ( propCollection != null && band != null && band.Layout != null &&
                     band.Layout.Grid is UltraDropDownBase )
                {
                    int count = 0;

                    for ( int i = 0; i < propCollection.Count; i++ )
                    {
                        if ( ! FilterOutProperty( propCollection[i] ) )                           
                            count++;
                    }

                    PropertyDescriptor[] validPDs = new PropertyDescriptor[count];

                    int j = 0;

                    for ( int i = 0; i < propCollection.Count; i++ )
                    {
                        if ( !FilterOutProperty( propCollection[i] ) )
                        {
                            validPDs[j] = propCollection[i];
                            j++;
                        }
                    }
                    
                    return new PropertyDescriptorCollection( validPDs );

                }

                return propCollection;
			}

            private static bool FilterOutProperty( PropertyDescriptor pd )
            {
				string displayName =  pd.DisplayName;
				if (displayName ==  "AddButtonCaption" ||
					displayName ==  "AddButtonToolTipText" ||
					displayName ==  "CardSettings" ||
					displayName ==  "CardView" ||
					displayName ==  "Expandable")
                    return true;

                return false;
            }
		}

		internal static readonly object   SWAP_DROPDOWN_ITEM_FIX_HEADER      = new object();
		internal static readonly object   SWAP_DROPDOWN_ITEM_UNFIX_HEADER    = new object();
		internal static readonly object   SWAP_DROPDOWN_ITEM_UNFIX_ALL_HEADERS = new object();
    
		// Compares the visible position
		//
		internal class LayoutColumnPositionComparer : IComparer
		{
			private bool yWise = true;

			internal LayoutColumnPositionComparer( bool yWise )
			{
				this.yWise = yWise;
			}
	
			internal LayoutColumnPositionComparer( ) : this( true )
			{
			}	
			
			public int Compare(object o1, object o2)
			{
				UltraGridColumn		col1 = (UltraGridColumn)o1;
				UltraGridColumn		col2 = (UltraGridColumn)o2;

				return LayoutColumnPositionComparer.Compare( col1, col2, this.yWise );
			}

			/// <summary>
			/// With GroupLayout and both columns in the grid bag manager, the constraint origins
			/// decide; otherwise the resolved row layout origins do. yWise compares top before
			/// left, otherwise left before top.
			/// </summary>
			public static int Compare( UltraGridColumn col1, UltraGridColumn col2, bool yWise )
			{
				// If the band is using the grid bag layout manager, then use the origins specifiied in the
				// constraints.
				// 
				if ( null != col1.Band && RowLayoutStyle.GroupLayout == col1.Band.RowLayoutStyle )
				{
					GridBagLayoutManager layoutManager = col1.Band.gridBagRowLayoutManager;

					if ( null != layoutManager && -1 != layoutManager.LayoutItems.IndexOf( col1 ) &&
						-1 != layoutManager.LayoutItems.IndexOf( col2 ) )
					{
						IGridBagConstraint constraint1 = layoutManager.LayoutItems.GetConstraint( col1 ) as IGridBagConstraint;
						IGridBagConstraint constraint2 = layoutManager.LayoutItems.GetConstraint( col2 ) as IGridBagConstraint;

						if ( null != constraint1 && null != constraint2 )
						{
							int diffX = constraint1.OriginX.CompareTo( constraint2.OriginX );
							int diffY = constraint1.OriginY.CompareTo( constraint2.OriginY );

							if ( yWise )
							{
								return diffY != 0 ? diffY : diffX;
							}
							else
							{
								return diffX != 0 ? diffX : diffY;
							}
						}
					}
				}

				if ( yWise )
				{
					// Compare the top position. If the top positions are equal then
					// compare the left positions.
					//
					int diff = col1.RowLayoutColumnInfo.OriginYResolved.CompareTo( col2.RowLayoutColumnInfo.OriginYResolved );

					if ( diff != 0 )
						return diff;
					
					return col1.RowLayoutColumnInfo.OriginXResolved.CompareTo( col2.RowLayoutColumnInfo.OriginXResolved );
				}
				else
				{
					// Compare the left position. If the left positions are equal then
					// compare the top positions.
					//
					int diff = col1.RowLayoutColumnInfo.OriginXResolved.CompareTo( col2.RowLayoutColumnInfo.OriginXResolved );

					if ( diff != 0 )
						return diff;

					return col1.RowLayoutColumnInfo.OriginYResolved.CompareTo( col2.RowLayoutColumnInfo.OriginYResolved );
				}
			}
		}

        private struct MinBounds
        {
            private int minLeft;
            private int minTop;
            private int minRight;
            private int minBottom;

            public MinBounds( int minLeft, int minTop,
                              int minRight, int minBottom )
            {
                this.minLeft = minLeft;
                this.minTop = minTop;
                this.minRight = minRight;
                this.minBottom = minBottom;
            }

            public int MinLeft
            {
                get
                {
                    return minLeft;
                }
            }

            public int MinTop
            {
                get
                {
                    return minTop;
                }
            }

            public int MinRight
            {
                get
                {
                    return minRight;
                }
            }

            public int MinBottom
            {
                get
                {
                    return minBottom;
                }
            }
        }

        private class TabIndexComparer : IComparer<UltraGridColumn>
		{
            #region Private memebrs

            // These are the columns in the band but sorted in default order. We need these for the 
            // case where we need to figure out the order of 2 columns that both don't have tab index set.
            // Tab index of default -1 by the default is assumed to be in default display order.
            //
            private List<UltraGridColumn> defaultOrderColumns;

            #endregion Private memebrs

			/// <summary>
			/// TabIndexComparer Constructor.
			/// </summary>
			/// <param name="defaultOrderColumns"></param>
            internal TabIndexComparer(List<UltraGridColumn> defaultOrderColumns)
            {
                this.defaultOrderColumns = defaultOrderColumns;
            }
            
            #region IComparer interface implementation

            /// <summary>
            /// A tab index of 0 or more is set and comes before an unset one. Two unset columns, or
            /// two with equal indexes, fall back to their position in defaultOrderColumns, and a
            /// column missing from it sorts last as int.MaxValue.
            /// </summary>
            public int Compare(UltraGridColumn xxCol, UltraGridColumn yyCol)
			{
				int xx, yy;

				xx = xxCol.TabIndex;
				yy = yyCol.TabIndex;

				// check if the tab indexes differ
				if( xx != yy ) 
				{
					// if both are set then compare and return the values
					//
					if( xx >= 0 && yy >= 0 ) 
					{
						return xx.CompareTo(yy);
					}
						// If one is set and the other is not, then we place
						// the set one before the unset one.
						//
					else if( xx >= 0 ) 
					{
						return -1;
					}
					else if( yy >= 0 ) 
					{
						return 1;
					}
				}

                // By the default the order of columns is the display member order.
                //
                xx = this.defaultOrderColumns.IndexOf( xxCol );
                yy = this.defaultOrderColumns.IndexOf( yyCol );

                if ( xx < 0 )
                    xx = int.MaxValue;

                if ( yy < 0 )
                    yy = int.MaxValue;

                return xx.CompareTo( yy );
			}

			#endregion // IComparer.

		}


		/// <summary>
		/// Compares the visible postion of columns.
		/// </summary>
		public class ColumnVisiblePositionComparer : IComparer 
		{
			/// <summary>
			/// Initializes a new instance of <see cref="ColumnVisiblePositionComparer"/>
			/// </summary>
			public ColumnVisiblePositionComparer()
			{
			}

			/// <summary>
			/// Null sorts first. Ties in visible position fall back to the default visible
			/// position.
			/// </summary>
			int IComparer.Compare(object x, object y)
			{
				if (x == y)
					return 0;
				if (x == null)
					return -1;
				if (y == null)
					return 1;
				
				UltraGridColumn col1 = (UltraGridColumn)x;
				UltraGridColumn col2 = (UltraGridColumn)y;

				int pos1 = col1.Header.VisiblePosition;
				int pos2 = col2.Header.VisiblePosition;

				UltraGridBand band = col1.Band;

				// Without a row layout the columns belonging to a group come in a
				// contiguous order, so compare the positions of their owning groups
				// before the positions of the headers themselves.
				//
				if ( RowLayoutStyle.None == band.rowLayoutStyle )
				{
					UltraGridGroup group1 = col1.Group;
					UltraGridGroup group2 = col2.Group;
					if ( group1 != group2 )
					{
						if ( null == group1 )
							return -1;
						if ( null == group2 )
							return 1;

						pos1 = group1.Header.VisiblePosition;
						pos2 = group2.Header.VisiblePosition;

						// If there are 2 or more groups that have the same visible position and
						// corresponding HeaderBase instances are not serialized with different
						// visible position, then use the default visible positions.
						//
						if ( pos1 == pos2 )
						{
							pos1 = group1.Header.DefaultVisiblePosition;
							pos2 = group2.Header.DefaultVisiblePosition;
						}
					}
				}

				// If there are 2 or more headers that have the same visible position and
				// corresponding HeaderBase instances are not serialized with different
				// visible position, then use the default visible positions.
				//
				if ( pos1 == pos2 )
				{
					pos1 = col1.Header.DefaultVisiblePosition;
					pos2 = col2.Header.DefaultVisiblePosition;
				}

				return pos1.CompareTo( pos2 ); 
			}

		}

		/// <summary>
		/// Compares the visible position of groups.
		/// </summary>
		public class GroupVisiblePositionComparer : IComparer 
		{
			/// <summary>
			/// Initializes a new instance of <see cref="GroupVisiblePositionComparer"/>
			/// </summary>
			public GroupVisiblePositionComparer()
			{
			}

			int IComparer.Compare(object x, object y)
			{
				if (x == y)
					return 0;
				if (x == null)
					return -1;
				if (y == null)
					return 1;
				
				UltraGridGroup		col1 = (UltraGridGroup)x;
				UltraGridGroup		col2 = (UltraGridGroup)y;

				int pos1 = col1.Header.VisiblePosition;
				int pos2 = col2.Header.VisiblePosition;

				// Groups with equal visible positions are ordered by index, so the order is
				// stable.
				if (pos1 == pos2)
					return col1.Index.CompareTo(col2.Index); 

				return pos1.CompareTo(pos2); 
			}
		}

        // Compares the visible position
        //
        internal class LayoutGroupPositionComparer : IComparer
        {
            private bool yWise = true;

            internal LayoutGroupPositionComparer( bool yWise )
            {
                this.yWise = yWise;
            }

            internal LayoutGroupPositionComparer( ) : this( true )
            { }	

            public int Compare(object o1, object o2)
            {
                UltraGridGroup groupInfo1 = (UltraGridGroup)o1;
                UltraGridGroup groupInfo2 = (UltraGridGroup)o2;

                return LayoutGroupPositionComparer.Compare( groupInfo1, groupInfo2, 
                                                            this.yWise );
            }

            public static int Compare( UltraGridGroup group1, 
                                       UltraGridGroup group2,
                                       bool yWise )
            {
                // If the band is using the grid bag layout manager, then use the origins specifiied in the
                // constraints.
                // 
                if ( null != group1.Band && RowLayoutStyle.GroupLayout == group1.Band.RowLayoutStyle )
                {
                    // The grid bag manager is taken from the header layout when headers are laid
                    // out apart from rows, and from the row layout otherwise.
                    GridBagLayoutManager layoutManager = group1.Band.AreColumnHeadersInSeparateLayoutArea
                                                         ? (GridBagLayoutManager)group1.Band.HeaderLayoutManager
                                                         : (GridBagLayoutManager)group1.Band.RowLayoutManager;

                    if ( null != layoutManager &&
						-1 != layoutManager.LayoutItems.IndexOf( group1.Header ) &&
						-1 != layoutManager.LayoutItems.IndexOf( group2.Header ) )
                    {
                        IGridBagConstraint constraint1 = layoutManager.LayoutItems.GetConstraint( group1.Header ) as IGridBagConstraint;
                        IGridBagConstraint constraint2 = layoutManager.LayoutItems.GetConstraint( group2.Header ) as IGridBagConstraint;

                        if ( null != constraint1 && null != constraint2 )
                        {
                            int diffX = constraint1.OriginX.CompareTo( constraint2.OriginX );
                            int diffY = constraint1.OriginY.CompareTo( constraint2.OriginY );

                            if ( yWise )
                            {
                                return diffY != 0 ? diffY : diffX;
                            }
                            else
                            {
                                return diffX != 0 ? diffX : diffY;
                            }
                        }
                    }
                }

                if ( yWise )
                {
                    // Compare the top position. If the top positions are equal then
                    // compare the left positions.
                    //
                    int diff = group1.RowLayoutGroupInfo.OriginYResolved.CompareTo( group2.RowLayoutGroupInfo.OriginYResolved );

                    if ( diff != 0 )
                        return diff;
					
                    return group1.RowLayoutGroupInfo.OriginXResolved.CompareTo( group2.RowLayoutGroupInfo.OriginXResolved );
                }
                else
                {
                    // Compare the left position. If the left positions are equal then
                    // compare the top positions.
                    //
                    int diff = group1.RowLayoutGroupInfo.OriginXResolved.CompareTo( group2.RowLayoutGroupInfo.OriginXResolved );

                    if ( diff != 0 )
                        return diff;

                    return group1.RowLayoutGroupInfo.OriginYResolved.CompareTo( group2.RowLayoutGroupInfo.OriginYResolved );
                }
            }
        }

        /// <summary>
        /// Returns whether the message for a data source without rows is shown, taking into account the band override and layout settings.
        /// </summary>
        internal bool NoRowsInDataSourceMessageEnabledResolved
        {
            get
            {
                // An explicit NoRowsInDataSourceMessageEnabled wins; if that is Default, the
                // override's NoVisibleRowsMessageEnabled is used, and then the layout default.
                if ( this.HasOverride && this.overrideObj.ShouldSerializeNoRowsInDataSourceMessageEnabled( ) )
                {
                    if ( DefaultableBoolean.True == this.overrideObj.NoRowsInDataSourceMessageEnabled )
                        return true;

                    if ( DefaultableBoolean.False == this.overrideObj.NoRowsInDataSourceMessageEnabled )
                        return false;

                    if ( DefaultableBoolean.True == this.overrideObj.NoVisibleRowsMessageEnabled )
                        return true;

                    if ( DefaultableBoolean.False == this.overrideObj.NoVisibleRowsMessageEnabled )
                        return false;
                }

                return this.layout.NoRowsInDataSourceMessageEnabledDefault;
            }
        }

        /// <summary>
        /// Returns whether the message for rows that are all hidden is shown, taking into account the band override and layout settings.
        /// </summary>
        internal bool NoVisibleRowsMessageEnabledResolved
        {
            get
            {
                if ( this.HasOverride && this.overrideObj.ShouldSerializeNoVisibleRowsMessageEnabled( ) )
                {
                    if ( DefaultableBoolean.True == this.overrideObj.NoVisibleRowsMessageEnabled )
                        return true;

                    if ( DefaultableBoolean.False == this.overrideObj.NoVisibleRowsMessageEnabled )
                        return false;

                    return this.layout.NoVisibleRowsMessageEnabledDefault;
                }

                return this.layout.NoVisibleRowsMessageEnabledDefault;
            }
        }

        /// <summary>
        /// Returns the final cached border style for the default empty message element, taking into account the band layout override and grid settings. 
        /// </summary>
        /// <param name="emptyMessageType">The kind of empty message that is displayed.</param>
        /// <returns>
        /// An enumeration of type <see cref="UIElementBorderStyle"/> indicating the effective border style for the default empty message element. 
        /// </returns>
        internal UIElementBorderStyle GetBorderStyleEmptyMessageRowResolved( EmptyMessageUIElement.EmptyMessageType emptyMessageType )
        {
            object cachedValue;

            // The cache slot is shared by both message types, so the value cached first is used
            // for either type.
            if ( ! StyleUtils.GetCachedPropertyVal( this, StyleUtils.CachedProperty.BorderStyleEmptyMessageRow, out cachedValue ) )
            {
                UIElementBorderStyle borderStyle = null != this.overrideObj
                    ? this.overrideObj.BorderStyleEmptyMessageRow
                    : UIElementBorderStyle.Default;

                if ( UIElementBorderStyle.Default == borderStyle && this.layout.HasOverride )
                    borderStyle = this.layout.Override.BorderStyleEmptyMessageRow;

                // Both message types fall back to Solid when neither the band nor the layout
                // override sets a border style.
                if ( EmptyMessageUIElement.EmptyMessageType.NoRows == emptyMessageType )
                    cachedValue = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleEmptyMessageRow, StyleUtils.Role.NoRowsMessage, borderStyle, UIElementBorderStyle.Solid );
                else if ( EmptyMessageUIElement.EmptyMessageType.NoVisibleRows == emptyMessageType )
                    cachedValue = StyleUtils.CacheBorderStylePropertyValue( this, StyleUtils.CachedProperty.BorderStyleEmptyMessageRow, StyleUtils.Role.NoVisibleRowsMessage, borderStyle, UIElementBorderStyle.Solid );
            }

            UIElementBorderStyle resolvedBorderStyle = (UIElementBorderStyle)cachedValue;

            UltraGridBase grid = null != this.layout ? this.layout.Grid : null;

            // The grid may still change the cached style for every call; the adjusted value is not
            // stored.
            if ( null != grid )
                grid.VerifyRowBorderStyle( ref resolvedBorderStyle );

            return resolvedBorderStyle;
        }


		private int AdjustForTouchMode( int extent, bool adjustByWidth = true, int padding = 0 )
		{
			UltraGridLayout layout = this.Layout;
			return layout != null ? layout.AdjustForTouchMode( extent, adjustByWidth, padding ) : extent;
		}

		/// <summary>
		/// Adjusts sizes used by the grid layout to account for different sizes related to Touch mode. 
		/// </summary>
		/// <param name="size"></param>
		/// <returns></returns>
		internal Size AdjustForTouchMode( Size size )
		{
			UltraGridLayout layout = this.Layout;
			return layout != null ? layout.AdjustForTouchMode( size ) : size;
		}



		/// <summary>
		/// Determines if Touch metrics should be used for the grid.
		/// </summary>
		internal bool AreTouchMetricsEnabled
		{
			get
			{
				UltraGridLayout layout = this.Layout;
				return layout != null ? layout.AreTouchMetricsEnabled : false;
			}
		}




		/// <summary>
		/// Helper function to get the FilterDropdownButton width
		/// taking the Touch mode into account.
		/// </summary>
		internal int FilterDropdownButtonWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;

				// Fixed pixel widths are returned when the band has no layout, with no touch
				// adjustment.
				return layout != null ? layout.FilterDropdownButtonWidth : 13;
			}
		}


		/// <summary>
		/// Helper function to get the FixedHeaderIndicatorWidth width
		/// taking the Touch mode into account.
		/// </summary>
		internal int FixedHeaderIndicatorWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;

				return layout != null ? layout.FixedHeaderIndicatorWidth : 11;
			}
		}

		
		internal Size GetHeaderCheckBoxSize( GlyphType glyphType, UIElement element )
		{
			// The size is always measured for a CheckBox glyph, whatever glyphType is passed, then
			// 3 pixels are added to each side after touch scaling, so 13 by 13 becomes 16 by 16.
			Size size = UIElementDrawParams.GetGlyphSize( GlyphType.CheckBox, this.Layout.UIElementInternal );
			size = this.AdjustForTouchMode(size);
			size.Width += 3;
			size.Height += 3;
			return size;
		}
	



		/// <summary>
		/// Helper function to get the width of the Expansion Indicator column
		/// taking the Touch mode into account.
		/// </summary>
		internal int ExpansionIndicatorWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;

				return layout != null ? layout.EXPANSION_INDICATOR_WIDTH : 9;
			}
		}


		/// <summary>
		/// Helper function to get the PreRowSelectorWidth
		/// taking the Touch mode into account.
		/// </summary>
		internal int PreRowSelectorWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;

				return layout != null ? layout.PreRowSelectorWidth : 19;
			}
		}


		/// <summary>
		/// Helper function to get the RowSummariesButtonWidth
		/// taking the Touch mode into account.
		/// </summary>
		internal int RowSummariesButtonWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;

				return layout != null ? layout.RowSummariesButtonWidth : 13;
			}
		}


		/// <summary>
		/// Helper function to get the SwapDropDownButtonWidth
		/// taking the Touch mode into account.
		/// </summary>
		internal int SwapDropDownButtonWidth
		{
			get 
			{
				UltraGridLayout layout = this.Layout;
				
				return layout != null ? layout.SwapDropDownButtonWidth : 13;
			}
		}

    
    /// <summary>
    /// Implements the transition of CardStaleFontCache from "dirty" to "clean". Call whenever we need to make sure the font-height cache is clean, and is about to use it.
    /// </summary>
    internal void ValidateGroupCardFontCache()
    {
        if (this.isGroupCardFontCacheDirty)
        {
            // The flag is cleared before the groups clear their caches, so a call made during that
            // work returns at once.
            this.isGroupCardFontCacheDirty = false; // avoid recursion
            this.cachedCardHeight = 0;

            if (this.groups != null)
            { // only in the presence of groups

                int numGroups = this.groups.Count;
                for(int i = 0; i < numGroups; i++)
                {
                    this.groups[i].ClearFontCache( false );
                }
            }
        }
    }

    private void CacheGroupHeaderFontHeight()
    {
        if ( !this.isGroupHdrFontHeightCached )
        {
            int groupHdrFontHeight = 0;

            if (this.groups != null)
            { // only in the presence of groups

                groupHdrFontHeight = this.groups.MaxHeaderFontHeight;
            }

            // set the band's hdr font height cache
            //
            int bandHdrFontHeight = this.GetBLOverrideAppearanceFontHeight( 
                UltraGridOverride.OverrideAppearanceIndex.Header, 
                StyleUtils.Role.GroupHeader, 
                Infragistics.Win.AppStyling.RoleState.Normal);
                
            // The group header height is the larger of the band's header font height and the
            // tallest group header font, or the band's alone when there are no groups.
            this.cachedGroupHdrFontHeight = Math.Max(bandHdrFontHeight, groupHdrFontHeight);
            this.isGroupHdrFontHeightCached = true;
        }
    }

    /// <summary>
    /// Resolves the final expansion indicator header appearance settings.
    /// </summary>
    /// <param name="appData"></param>
    /// <param name="flags"></param>
    /// <param name="defaultToHeaderAppearance"></param>
    /// <param name="resolveDefaultColors"></param>
    internal void ResolveChildBandExpansionIndicatorHeaderAppearance(ref AppearanceData appData, ref AppearancePropFlags flags, bool defaultToHeaderAppearance, bool resolveDefaultColors)
    {
        // Resolve it from the style sheet too.
        //
        Infragistics.Win.AppStyling.ResolutionOrderInfo order;
        Infragistics.Win.AppStyling.UIRole role = StyleUtils.GetRole(this, 
            StyleUtils.Role.ChildBandExpansionIndicatorHeader, out order);
            
        this.MergeBLOverrideAppearances(ref appData, 
            ref flags, UltraGridOverride.OverrideAppearanceIndex.ChildBandExpansionIndicatorHeaderAppearance, 
            role, order,
            Infragistics.Win.AppStyling.RoleState.Normal);        

		// Optionally default to the header appearance.
        //
        if ( defaultToHeaderAppearance )
        {
			// Pass in a type so that the header appearance defaults are resolved.
            //
            ResolveAppearanceContext context = new ResolveAppearanceContext(typeof(HeaderBase), flags);
            context.Role = role;
            context.ResolutionOrder = order;
            context.ResolveDefaultColors = resolveDefaultColors;
            this.ResolveAppearance(ref appData, ref context);
            flags = context.UnresolvedProps;
        }
    }

	internal bool AutoEditModeResolved
	{
		get
		{
			// The band override comes first, then the layout override; True and False settle it,
			// Default falls through, and false is the final fallback.
			if ( this.HasOverride )
			{
				switch ( this.Override.AutoEditMode )
				{
					case DefaultableBoolean.Default:
						break;
					case DefaultableBoolean.True:
						return true;
					default:
						return false;
				}
			}

			if ( null != this.Layout && this.Layout.HasOverride )
			{
				switch ( this.Layout.Override.AutoEditMode )
				{
					case DefaultableBoolean.Default:
						break;
					case DefaultableBoolean.True:
						return true;
					default:
						return false;
				}
			}

			return false;
		}
	}

    internal bool ShouldAddPlaceholderChildRow( ViewStyleBase viewStyle, RowsCollection rows )
    {
        // If its a collapsed and disconnected child rows collection then return true if it has any rows
        // or there is a template add row.
        //
        if ( null != rows.ParentChildBand && rows.ParentChildBand.CollapsedResolved )
            return rows.Count > 0 || rows.IsTemplateAddRowVisible;
        
        
        UltraGridBand band = rows.Band;

		// We need to add a placeholder row for filtered out rows as long as
		// the filtering feature is enabled and we are not adding any rows.
		// Note that we should only do this for rows not cards.
		//
		if (viewStyle.ShouldApplySpecialRowFiltersCode() && this.IsFilterUIEnabled &&
			 band.FilterUITypeResolved != FilterUIType.FilterRow &&
			 RowFilterAction.HideFilteredOutRows == this.RowFilterActionResolved &&
			 this.layout.IsDisplayLayout &&
			 false == band.CardView)
		{
			bool isTopMost = false;

			switch (this.HeaderPlacementResolved)
			{
				case HeaderPlacement.RepeatOnBreak:
				case HeaderPlacement.OncePerRowIsland:
					isTopMost = true;
					break;
				case HeaderPlacement.FixedOnTop:
					break;
				case HeaderPlacement.OncePerGroupedRowIsland:
					isTopMost = rows.IsTopLevel;
					break;
				default:
					break;
			}

			if (isTopMost && rows.GetVisibleRowCount(false) == 0)
				return rows.Count > 0;
		}	

		return false;
    }

    internal bool ShouldAddFilteredOutCard( ViewStyleBase viewStyle, UltraGridRow row )
    {
        if ( false == this.CardView )
            return false;
        
        UltraGridRow childRow;
		// In card view only the first row of a collection with no visible rows is added back, so
		// that its card shows.
		if (this.ShouldAddFilteredOutFirstCard(viewStyle, row.ParentCollection, out childRow) &&
			childRow == row)
			return true;

        return false;
    }

    internal bool ShouldAddFilteredOutFirstCard( ViewStyleBase viewStyle, RowsCollection rows, out UltraGridRow childRowToAdd )
    {
        childRowToAdd = null;

		if (viewStyle.ShouldApplySpecialRowFiltersCode() && this.IsFilterUIEnabled &&
			RowFilterAction.HideFilteredOutRows == this.RowFilterActionResolved &&
			this.layout.IsDisplayLayout &&
            false == rows.HasAnyVisibleRows( ) )
        {
			// Get the first row, if any
			childRowToAdd = rows.Count > 0 ? rows[0] : null;
				
			// return true if we have a row to add
            //
            return null != childRowToAdd;
        }	

        return false;
    }	


	/// <summary>
	/// Returns true if the band has no columns or if all the columns have AllowRowFilters set to false
	/// </summary>
	internal bool AllColumnsDisallowFilteringResolved
	{
		get
		{								
			// The sum of the two versions is the cache key, so a change to either of them triggers
			// a recompute.
			int v = this.columnsVersion + this.rowFiltersVersion;
			if ( this.allColumnsDisallowFilteringVersion != v )
			{
				this.allColumnsDisallowFiltering = UltraGridFilterRow.AllColumnsDisallowFilteringHelper( this );
				this.allColumnsDisallowFilteringVersion = v;
			}
				
			return this.allColumnsDisallowFiltering;
		}
	}

	/// <summary>
	/// To be use only in a special case in CreateFilterRow. Don't use it anywhere else.
	/// </summary>
	internal void DirtyAllColumnsDisallowFilteringVersion( )
	{
		// Decrement the cached version instead of incrementing rowFiltersVersion or columnsVersion,
		// which causes the value to be recalculated the next time it is asked for.
		// int.MinValue is the exclusive minimum, so wrap around to int.MaxValue.
		//
		if ( this.allColumnsDisallowFilteringVersion > int.MinValue )
			this.allColumnsDisallowFilteringVersion--;
		else
			this.allColumnsDisallowFilteringVersion = int.MaxValue;
	}

    /// <summary>
    /// Increments the <see cref="CellAppearanceCacheVersion"/> recycling the number from 0 if required.
    /// </summary>
    internal void BumpCellAppearanceCacheVersion()
    {
        // we'll recycle the number between 0 and int.MAX
        //
	    if (this.cellAppearanceCacheVersion < int.MaxValue)
            this.cellAppearanceCacheVersion ++;
        else
            this.cellAppearanceCacheVersion = 0;        
    }

    /// <summary>
    /// Returns the cache version which is used to determine if the row's cell appearance cache needs to be invalidated
    /// </summary>
    internal int CellAppearanceCacheVersion
    {
        get { return this.cellAppearanceCacheVersion;}
    }
  }
}
