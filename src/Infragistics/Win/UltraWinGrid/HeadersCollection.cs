using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
	/// Represents a collection of <see cref="HeaderBase"/> objects.
	/// </summary>
	public class HeadersCollection : Infragistics.Shared.SubObjectsCollectionBase
    {
        private int initialCapacity;
		private bool readOnly = false;

		internal HeadersCollection(int initialCapacity) 
		{
			this.initialCapacity = initialCapacity;
		}

		/// <summary>
		/// The item at the specified index.
		/// </summary>
		/// <param name="index">Zero-based position of the <see cref="HeaderBase"/> within the collection.</param>
		/// <returns>The <see cref="HeaderBase"/> at the specified index.</returns>
		public HeaderBase this[int index] 
		{ 
			
			get { return (HeaderBase)this.GetItem(index); }

			set
			{ 

				// Only this indexer checks the read-only flag. The Internal* add, insert, remove
				// and clear methods do not.
				if ( this.readOnly )
					throw new NotSupportedException( Infragistics.Shared.SR.GetString("LE_NotSupportedException_161") );

				this.List[index] = value;
			}
		}

		/// <summary>
		/// Indicates whether the collection is in read only mode.
		/// </summary>
		public override bool IsReadOnly { get { return this.readOnly; } }

		internal void SetReadOnly(bool readOnly)
		{
			this.readOnly = readOnly;
		}

		internal int Capacity
		{
			get
			{
				return this.List.Capacity;
			}
 
			set
			{
				this.List.Capacity = value;
			}

		}

		internal void Sort(IComparer comparer)
		{
			this.List.Sort(comparer);
		}
			
		#region FirstVisibleHeader

		/// <summary>
		/// The first visible header contained in the collection.
		/// </summary>
		public HeaderBase FirstVisibleHeader  
		{ 
			// Returns null when the collection is empty or every header is hidden.
			get
			{
				for(int i = 0; i < this.Count; i++)
				{
					if (false == this[i].Hidden)
						return this[i];
				}

				return null;
			}
		}
		#endregion FirstVisibleHeader
			
		#region LastVisibleHeader

		/// <summary>
		/// The last visible header contained in the collection.
		/// </summary>
		public HeaderBase LastVisibleHeader  
		{ 
			// Returns null when the collection is empty or every header is hidden.
			get
			{
				for (int i = this.Count - 1; i >= 0; i--)
				{
					if (false == this[i].Hidden)
						return this[i];
				}

				return null;
			}
		}
		#endregion LastVisibleHeader
			
		internal int InternalAdd( HeaderBase header )
		{
            return base.InternalAdd( header );
		}

		internal void InternalRemove( HeaderBase header )
		{
			// call base class remove
			//
			base.InternalRemove( header ); 
		}

		internal void InternalInsert( int index, HeaderBase header )
		{
			
			// call base class insert
			//
			base.InternalInsert( index, header );
		}
		
		internal void InternalClear()
		{
			// call base class clear
			//
			base.InternalClear();
		}

		protected override int InitialCapacity
		{
			get
			{
				return this.initialCapacity;
			}
		}

		/// <summary>
		/// If either header is not in the list, nothing is changed and no notification is sent.
		/// Passing the same header twice leaves the order unchanged but still notifies.
		/// </summary>
		internal void Swap( HeaderBase header1, HeaderBase header2 )
		{
			int index1 = this.List.IndexOf( header1 );
			int index2 = this.List.IndexOf( header2 );

			if ( index1 < 0 || index2 < 0 )
				return;

			this.List[ index1 ] = header2;
			this.List[ index2 ] = header1;

			// Added to fix problem with Header widths not being 
			// properly swapped in the UI
			header1.NotifyPropChange( PropertyIds.VisiblePosition );
			header2.NotifyPropChange( PropertyIds.VisiblePosition );
		}

		#region GetEnumerator

		/// <summary>
		/// Returns an enumerator that can iterate through the items in the collection.
		/// </summary>
		/// <returns>An <see cref="System.Collections.IEnumerator"/> for the collection.</returns>
		public HeaderEnumerator GetEnumerator()
		{
			return new HeaderEnumerator(this);
		}


		/// <summary>
		/// Provides an enumerator that can iterate through the items of the contained in the HeadersCollection.
		/// </summary>
		public class HeaderEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Initializes a new instance of the HeaderEnumerator class.
			/// </summary>
			/// <param name="rowScrollRegions">The HeadersCollection this enumerator will be used on.</param>
			public HeaderEnumerator(HeadersCollection rowScrollRegions) : base(rowScrollRegions)
			{
			}

			/// <summary>
			/// Gets the current object. 
			/// </summary>
			public HeaderBase Current { get { return (HeaderBase)base.Current; } }
		}

		#endregion GetEnumerator
				
		#region CopyTo
		/// <summary>
		/// Copied the objects in this collection to another array
		/// </summary>
		public void CopyTo( HeaderBase[] array, int index )
		{
			base.CopyTo( array, index );
		}
		#endregion

        #region HeadersAccessibleObject

        /// <summary>
        /// An accessible object for exposing a group of headers.
        /// </summary>
        public class HeadersAccessibleObject : AccessibleObjectWrapper
        {
            /// <summary>
            /// row and childBand may be null, depending on the constructor used. band is always set
            /// by every constructor.
            /// </summary>
            private UltraGridRow row;
            private UltraGridBand band;
            private UltraGridChildBand childBand;
            private System.Windows.Forms.AccessibleObject[] headerAccessibleObjects;
            private System.Collections.Generic.List<HeaderBase> headersArray;
            private int columnsVersion = -1;

            /// <summary>
            /// Constructs an instance of AccessibleObject for the specified band.
            /// </summary>
            /// <param name="band">The band whose headers are to be exposed.</param>
            public HeadersAccessibleObject(UltraGridBand band)
            {
                this.band = band;
            }

            /// <summary>
            /// Constructs an instance of AccessibleObject for the specified row.
            /// </summary>
            /// <param name="row">
            /// The parent row of the headers to be exposed. This row's band will be used to access the headers.
            /// </param>
            public HeadersAccessibleObject(UltraGridRow row)
            {
                // row must not be null here, since its Band is read straight away.
                this.row = row;
                this.band = this.row.Band;
            }

            /// <summary>
            /// Constructs an instance of AccessibleObject for the specified child band.
            /// </summary>
            /// <param name="childBand">The chid band whose headers are to be exposed.</param>
            public HeadersAccessibleObject(UltraGridChildBand childBand)
            {
                // The row and band come from the child band, so childBand must not be null.
                this.childBand = childBand;
                this.row = this.childBand.ParentRow;
                this.band = this.childBand.Band;
            }

            #region AccessibleObjectWrapper Overrides

            #region Bounds

            /// <summary>
            /// Gets the bounds of the object, in screen coordinates.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                // Returns Rectangle.Empty when the headers are not displayed in the active scroll
                // regions or have no control. Otherwise it converts the element's clip rectangle
                // to screen coordinates.
                get
                {
                    // get the container of this object
                    UIElement uiElementContainer = this.UIElement;
                    if (uiElementContainer == null)
                        return System.Drawing.Rectangle.Empty;

                    // get the parent grid
                    System.Windows.Forms.Control controlContainer = uiElementContainer.Control;
                    if (controlContainer == null)
                        return System.Drawing.Rectangle.Empty;

                    return controlContainer.RectangleToScreen(uiElementContainer.ClipRect);
                }
            }

            #endregion //Bounds

            #region DefaultAction

            /// <summary>
            /// Gets the default action for the object.
            /// </summary>
            public override string DefaultAction
            {
                get
                {
                    return null;
                }
            }

            #endregion //DefaultAction

            #region Description

            /// <summary>
            /// Gets the description of the object.
            /// </summary>
            public override string Description
            {
                get
                {
                    return null;
                }
            }

            #endregion //Description

            #region DoDefaultAction

            /// <summary>
            /// Performs the default action associated with the object.
            /// </summary>
            public override void DoDefaultAction()
            {
                // Nothing to do
                return;
            }

            #endregion //DoDefaultAction

            #region GetChild

            /// <summary>
            /// Gets a child of the AccessibleObject by its index.
            /// </summary>
            /// <param name="index">The zero-based index of the child to be retrieved.</param>
            /// <returns>An AccessibleObject for the child.</returns>
            public override System.Windows.Forms.AccessibleObject GetChild(int index)
            {
                // Out-of-range indexes return null instead of throwing.
                if (index >= 0 && index < this.Headers.Count)
                    return this.GetAccessibleObjectFor(this.Headers[index]);

                return null;
            }

            #endregion //GetChild

            #region GetChildCount

            /// <summary>
            /// Gets the number of children belonging to an accessible object.
            /// </summary>
            public override int GetChildCount()
            {
                return this.Headers.Count;
            }

            #endregion //GetChildCount

            #region GetFocused

            /// <summary>
            /// Retrieves the object that currently has the keyboard focus.
            /// </summary>
            /// <returns>Always null, since the headers do not take the keyboard focus.</returns>
            public override System.Windows.Forms.AccessibleObject GetFocused()
            {
                return null;
            }
            #endregion //GetFocused

            #region GetMarshallingControl

            /// <summary>
            /// Returns the control. Can be overridden by the consumer
            /// </summary>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                // The grid is reached through band.Layout, so the band must belong to a layout
                // with a grid.
                return this.band.Layout.Grid;
            }
            #endregion //GetMarshallingControl

            #region GetSelected

            /// <summary>
            /// Retrieves the selected child.
            /// </summary>
            public override System.Windows.Forms.AccessibleObject GetSelected()
            {
                return null;
            }
            #endregion //GetSelected

            #region Help

            /// <summary>
            /// Gets the helpstring for the object.
            /// </summary>
            public override string Help
            {
                get
                {
                    return null;
                }
            }

            #endregion //Help

            #region Name

            /// <summary>
            /// Gets the name of the object.
            /// </summary>
            public override string Name
            {
                get
                {
                    // A name set by the caller takes precedence. Null or an empty string falls
                    // back to the localized default.
                    string name = base.Name;
                    if (name != null && name.Length > 0)
                        return name;
                    else
                        return Infragistics.Shared.SR.GetString("AccessibleName_ColumnHeaders");
                }
                set
                {
                    base.Name = value;
                }
            }

            #endregion //Name

            #region Navigate

            /// <summary>
            /// Gets an object that is navigated to from the current object.
            /// </summary>
            /// <param name="navdir">The direction to navigate in.</param>
            /// <returns>An AccessibleObject representing the location specified by navdir.</returns>
            public override System.Windows.Forms.AccessibleObject Navigate(System.Windows.Forms.AccessibleNavigation navdir)
            {
                // When the step lands on a row, the result is that row's accessibility object. A
                // null result means there is no target in that direction.
                UltraGridRow rowResult = null;

                switch (navdir)
                {
                    case System.Windows.Forms.AccessibleNavigation.Up:
                        {
                            // Headers tied to a row step to the neighbouring visible row. Headers
                            // with no row search other bands in the layout's sorted band list.
                            if (this.row != null)
                                rowResult = this.row.GetPrevVisibleRelative(false, true, false);
                            else
                            {
                                // Look through the sorted bands list for a band with the same parent
                                int index = this.band.Layout.SortedBands.Count - 1;
                                for (; index > this.band.Index; index--)
                                {
                                    // A band qualifies only if it has the same parent band and
                                    // already has a column-header accessibility object.
                                    if (this.band.Layout.SortedBands[index].ParentBand == this.band.ParentBand &&
                                        this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject != null)
                                    {
                                        return this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject;
                                    }
                                }
                            }
                            break;
                        }
                    case System.Windows.Forms.AccessibleNavigation.Down:
                        {
                            // With no row, the search runs forward from this band's Index through
                            // SortedBands.
                            if (this.row != null)
                                rowResult = this.row.GetNextVisibleRelative(false, true, false);
                            else
                            {
                                // Look through the sorted bands list for next bands with the same parent
                                int index = this.band.Index + 1;
                                for (; index < this.band.Layout.SortedBands.Count; index++)
                                {
                                    if (this.band.Layout.SortedBands[index].ParentBand == this.band.ParentBand &&
                                        this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject != null)
                                    {
                                        return this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject;
                                    }
                                }

                                // last header, send to last row
                                rowResult = this.band.Layout.GetFirstOrLastRowInGrid(true);
                            }
                            break;
                        }
                    case System.Windows.Forms.AccessibleNavigation.FirstChild:
                    case System.Windows.Forms.AccessibleNavigation.LastChild:
                        {
                            return base.Navigate(navdir);
                        }
                    // Left and Right have no target, so they return null.
                    case System.Windows.Forms.AccessibleNavigation.Left:
                        {
                            break;
                        }
                    case System.Windows.Forms.AccessibleNavigation.Right:
                        {
                            break;
                        }
                    case System.Windows.Forms.AccessibleNavigation.Next:
                        {
                            // Next behaves like Down, except that a band with any parent
                            // qualifies, as long as it has column-header accessibility.
                            if (this.row != null)
                                rowResult = this.row.GetNextVisibleRelative(false, true, false);
                            else
                            {
                                int index = this.band.Index + 1;
                                for (; index < this.band.Layout.SortedBands.Count; index++)
                                {
                                    if (this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject != null)
                                    {
                                        return this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject;
                                    }
                                }

                                // last header, send to last row
                                rowResult = this.band.Layout.GetFirstOrLastRowInGrid(true);
                            }
                            break;
                        }
                    case System.Windows.Forms.AccessibleNavigation.Previous:
                        {
                            if (this.row != null)
                                rowResult = this.row.GetPrevVisibleRelative(false, true, false);
                            else
                            {
                                // Look through the sorted bands list for a band with column headers
                                int index = this.band.Layout.SortedBands.Count - 1;
                                for (; index > this.band.Index; index--)
                                {
                                    if (this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject != null)
                                    {
                                        return this.band.Layout.SortedBands[index].ColHeadersAccessibilityObject;
                                    }
                                }

                                // If no band qualifies, navigation moves to the last sibling of
                                // the row returned by GetFirstOrLastRowInGrid(true).
                                rowResult = this.band.Layout.GetFirstOrLastRowInGrid(true);
                                if (rowResult != null)
                                    rowResult = rowResult.GetSibling(SiblingRow.Last, false);
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                if (rowResult != null)
                {
                    return rowResult.AccessibilityObject;
                }

                return null;
            }

            #endregion //Navigate

            #region Parent

            /// <summary>
            /// Gets the parent of an AccessibleObject.
            /// </summary>
            public override System.Windows.Forms.AccessibleObject Parent
            {
                get
                {
                    // Band-level headers with no row are parented to the grid. Row-level headers
                    // are parented to their row.
                    if (this.row == null)
                    {
                        return this.band.Layout.Grid.AccessibilityObject;
                    }
                    else
                    {
                        return this.row.AccessibilityObject;
                    }
                }
            }

            #endregion //Parent

            #region Role

            /// <summary>
            /// Gets the role of this accessible object.
            /// </summary>
            public override System.Windows.Forms.AccessibleRole Role
            {
                get
                {
                    return System.Windows.Forms.AccessibleRole.Grouping;
                }
            }
            #endregion //Role

            #region Select

            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the accessible object.
            /// </summary>
            public override void Select(System.Windows.Forms.AccessibleSelection flags)
            {
                // no op these are not selectable
            }
            #endregion //Select

            #region State

            /// <summary>
            /// Gets the state of this accessible object.
            /// </summary>
            public override System.Windows.Forms.AccessibleStates State
            {
                get
                {
                    // The header group is always reported as read-only. Select and the Value
                    // setter do nothing.
                    System.Windows.Forms.AccessibleStates states = System.Windows.Forms.AccessibleStates.ReadOnly;
                    return states;
                }
            }
            #endregion //State

            #region Value

            /// <summary>
            /// Gets or sets the value of an accessible object.
            /// </summary>
            public override string Value
            {
                get
                {
                    return null;
                }
                set
                { }
            }
            #endregion //Value

            #region Band

            /// <summary>
            /// Gets an associated band.
            /// </summary>
            public UltraGridBand Band
            {
                get
                {
                    return this.band;
                }
            }
            #endregion //Band

            #region ChildBand

            /// <summary>
            /// Gets an associated child band.
            /// </summary>
            public UltraGridChildBand ChildBand
            {
                get
                {
                    return this.childBand;
                }
            }
            #endregion //ChildBand

            #region Row

            /// <summary>
            /// Gets an associated row.
            /// </summary>
            public UltraGridRow Row
            {
                get
                {
                    return this.row;
                }
            }
            #endregion //Row

            #region UIElement

            /// <summary>
            /// Returns the UI element that displays the headers in the active scroll regions.
            /// </summary>
            public UIElement UIElement
            {
                get
                {
                    //Get the IntersectionElement
                    UIElement interSectionElement = this.band.Layout.UIElementInternal.GetDescendant(typeof(RowColRegionIntersectionUIElement), new object[] { this.band.Layout.ActiveRowScrollRegion, this.band.Layout.ActiveColScrollRegion });
                    if (null == interSectionElement)
                        return null;

                    // Card view exposes the card label area, located through the rows collection.
                    // The choice of collection depends on whether a child band, a row, or neither
                    // was given.
                    if (this.band.CardView)
                    {
                        CardLabelAreaUIElement cardLabel = null;
                        if (null != this.childBand)
                        {
                            cardLabel = interSectionElement.GetDescendant(typeof(CardLabelAreaUIElement), this.childBand.Rows) as CardLabelAreaUIElement;
                        }
                        else if (null != this.row)
                        {
                            cardLabel = interSectionElement.GetDescendant(typeof(CardLabelAreaUIElement), this.row.ParentCollection) as CardLabelAreaUIElement;
                        }
                        else
                        {
                            cardLabel = interSectionElement.GetDescendant(typeof(CardLabelAreaUIElement), this.band.Layout.Rows) as CardLabelAreaUIElement;
                        }
                        return cardLabel;
                    }
                    else
                    {
                        BandHeadersUIElement bandHeaders = null;
                        // Without card view, the band headers element is located by the row when
                        // there is one, and otherwise by the band's header.
                        if (null != this.row)
                        {
                            bandHeaders = interSectionElement.GetDescendant(typeof(BandHeadersUIElement), this.row) as BandHeadersUIElement;
                        }
                        else
                        {
                            bandHeaders = interSectionElement.GetDescendant(typeof(BandHeadersUIElement), this.band.Header) as BandHeadersUIElement;
                        }
                        return bandHeaders;
                    }
                }

            }
            #endregion //UIElement			

            #region Headers

            /// <summary>
            /// Cached list, rebuilt only when Band.ColumnsVersion changes. The order is: band
            /// header, then group headers (only when groups are displayed), then column headers.
            /// Child indexes follow this order.
            /// </summary>
            internal System.Collections.Generic.List<HeaderBase> Headers
            {
                get
                {
                    if (null != this.headersArray && this.columnsVersion == this.Band.ColumnsVersion)
                        return this.headersArray;

                    this.columnsVersion = this.Band.ColumnsVersion;

                    // Accessible objects already created are remembered by their header. After a
                    // rebuild they go back into the new slot of the same header, so the objects
                    // keep their identity.
                    System.Collections.Hashtable barMinimumHeightFeature = null;
                    if (null != this.headersArray && null != this.headerAccessibleObjects)
                    {
                        barMinimumHeightFeature = new System.Collections.Hashtable(this.headersArray.Count);
                        for (int i = 0; i < this.headerAccessibleObjects.Length && i < this.headersArray.Count; i++)
                        {
                            if (null != this.headerAccessibleObjects[i])
                            {
                                barMinimumHeightFeature[this.headersArray[i]] = this.headerAccessibleObjects[i];
                            }
                        }
                    }

                    // The list instance is reused when it exists. Callers holding a reference see
                    // the contents change on rebuild.
                    if (null != this.headersArray)
                        this.headersArray.Clear();
                    else
                        this.headersArray = new System.Collections.Generic.List<HeaderBase>();

                    this.headersArray.Add(Band.Header);
                    if (Band.GroupsDisplayed)
                    {
                        GroupsCollection groups = Band.Groups;
                        for (int i = 0; i < groups.Count; i++)
                        {
                            this.headersArray.Add(groups[i].Header);
                        }
                    }

                    ColumnsCollection columns = Band.Columns;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        this.headersArray.Add(columns[i].Header);
                    }

                    // The slot array is rebuilt together with the list, so both have the same
                    // length. Headers that are new or not yet accessed get a null slot.
                    this.headerAccessibleObjects = new System.Windows.Forms.AccessibleObject[this.headersArray.Count];
                    for (int i = 0; i < this.headersArray.Count; i++)
                    {
                        this.headerAccessibleObjects[i] = barMinimumHeightFeature == null || !barMinimumHeightFeature.ContainsKey(this.headersArray[i]) ? null : barMinimumHeightFeature[this.headersArray[i]] as System.Windows.Forms.AccessibleObject;
                    }

                    return this.headersArray;
                }
            }
            #endregion				//Headers

            #region GetAccessibleObjectFor

            internal System.Windows.Forms.AccessibleObject GetAccessibleObjectFor(HeaderBase header)
            {
                // Reading Headers first rebuilds headerAccessibleObjects when the columns version
                // has changed, so the index is valid for the array read next.
                int index = this.Headers.IndexOf(header);
                if (index >= 0 && index < this.headerAccessibleObjects.Length)
                {
                    System.Windows.Forms.AccessibleObject result = this.headerAccessibleObjects[index];
                    if (result != null)
                        return result;

                    // Created lazily and cached in the slot. A header of any other type leaves the
                    // slot null, and the method returns null for it.
                    if (header is ColumnHeader)
                        result = this.band.Layout.Grid.CreateAccessibilityInstance(new ColumnHeader.ColumnHeaderAccessibleObject(header as ColumnHeader, this));
                    else if (header is GroupHeader)
                        result = this.band.Layout.Grid.CreateAccessibilityInstance(new GroupHeader.GroupHeaderAccessibleObject(header as GroupHeader, this));
                    else if (header is BandHeader)
                        result = this.band.Layout.Grid.CreateAccessibilityInstance(new BandHeader.BandHeaderAccessibleObject(header as BandHeader, this));

                    System.Windows.Forms.AccessibleObject[] acc = this.headerAccessibleObjects;
                    acc[index] = result;
                    return result;
                }

                return null;
            }

            #endregion //GetAccessibleObjectFor

            #endregion AccessibleObjectWrapper Overrides
        }

        #endregion HeadersAccessibleObject
    }
}
