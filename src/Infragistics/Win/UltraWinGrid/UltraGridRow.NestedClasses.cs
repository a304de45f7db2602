#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinGrid
{
	#region UltraGridRow.RowAccessibleObject

	public partial class UltraGridRow : ActivateableGridItemBase, IUIElementTextProvider, IUIElementProvider, Infragistics.Shared.ISparseArrayMultiItem, Infragistics.Shared.ISparseArrayItem
	{
		#region RowAccessibleObject

		/// <summary>
		/// Control AccessibleObject implementation for UltraGridRow.
		/// </summary>
		public partial class RowAccessibleObject : AccessibleObjectWrapper
		{
			#region Navigate
			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UltraGridRow resultRow = null;

				switch (navdir)
				{
					case AccessibleNavigation.Up:
						resultRow = this.row.GetPrevVisibleRelative(false, true, false);
						break;
					case AccessibleNavigation.Down:
						resultRow = this.row.GetNextVisibleRelative(false, true, false);
						break;
					// Left and Right have no row target, so they return null.
					case AccessibleNavigation.Left:
						break;
					case AccessibleNavigation.Right:
						break;
					case AccessibleNavigation.Next:
						resultRow = this.row.GetNextVisibleRelative(false, true, false);
						break;
					case AccessibleNavigation.Previous:
						resultRow = this.row.GetPrevVisibleRelative(false, true, false);
						break;
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						// Group-by rows, and rows with no visible column in the active column
						// scroll region, fall back to the base navigation for FirstChild and
						// LastChild.
						if (!(this.row is UltraGridGroupByRow))
						{
							UltraGridColumn resultColumn = null;

							if (navdir == AccessibleNavigation.FirstChild)
								resultColumn = this.row.Band.GetFirstVisibleCol(this.row.Layout.ActiveColScrollRegion, true);
							else
								resultColumn = this.row.Band.GetLastVisibleCol(this.row.Layout.ActiveColScrollRegion, true);

							if (resultColumn != null)
								return this.row.Cells[resultColumn].AccessibilityObject;
						}
						return base.Navigate(navdir);
				}

				if (resultRow != null)
					return resultRow.AccessibilityObject;
                
				return null;

			}
			#endregion // Navigate

			#region Parent
			/// <summary>
			/// Gets the accessible object's parent.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject Parent 
			{
				get 
				{
                    // Rows in the root band have no parent child band, so their parent is the
                    // grid's top-level rows accessible object.
                    UltraGridChildBand parentBand = this.row.ParentChildBand;
                    if (parentBand == null)
                        return this.row.Layout.Grid.Rows.RowsAccessibleObject;
					
                    return parentBand.RowsCollectionAccessibilityObject;
				}
			}
			#endregion // Parent

			#region Role
			/// <summary>
			/// Returns a role of the accessible object.
			/// </summary>
			public override AccessibleRole Role 
			{
				get 
				{
					return AccessibleRole.Row;
				}
			}
			#endregion // Role

			#region Select
			/// <summary>
			/// AccSelect
			/// </summary>
			public override void Select(AccessibleSelection flags)
			{
				// Selection is handled by the kind of host control. UltraGrid honours each flag on
				// its own, in this order: add or extend, focus, remove, take. Drop-downs only
				// switch SelectedRow between this row and null.
				UltraGridRow row = this.row;
				UltraGridBase baseControl = row.Layout.Grid;
				ISelectionManager selectionManager = baseControl as ISelectionManager;
				ISelectionStrategy strategy = selectionManager != null ? selectionManager.GetSelectionStrategy( row ) : null;

				// Either the selectionManager is null or the stratey is null,
				// then this mean that the grid doesn`t support any selection strategies,
				// so exit without doing anything
				if ( selectionManager == null || strategy == null )
					return;

				// Only the extended strategy without discontiguous selection clears the previous
				// selection when a row is added, so AddSelection does not build a multi-row
				// selection in that mode.
				bool clearPrevious = ( strategy is SelectionStrategyExtended )	&&
					! ( (SelectionStrategyExtended)strategy ).IsDiscontiguousAllowed;

				if ( baseControl is UltraGrid)
				{
					UltraGrid grid = (UltraGrid)baseControl;

					if( ( AccessibleSelection.AddSelection	== ( AccessibleSelection.AddSelection & flags )) ||
						( AccessibleSelection.ExtendSelection==( AccessibleSelection.ExtendSelection& flags)))
					{
						if ( row.Selectable )
						{
							if ( strategy.IsSingleSelect )
							{
								grid.InternalSelectItem( row, true, true );
							}
							else
							{
                                // For multi-select strategies, the row is selected only if it fits
                                // with the current selection and the maximum number of selected
                                // items would not be exceeded; otherwise Add and Extend do
                                // nothing.
                                if ( selectionManager.IsItemSelectableWithCurrentSelection(row)
                                    && !selectionManager.IsMaxSelectedItemsExceeded(row) )
                                {
					                if( ( AccessibleSelection.ExtendSelection == ( AccessibleSelection.ExtendSelection & flags )))
						            {
							            grid.InternalSelectRange( row, false, true );
						            }
						            else
						            {
							            grid.InternalSelectItem( row, clearPrevious, true );
						            }
                                }
							}
						}
					}

					if( ( AccessibleSelection.TakeFocus			== ( AccessibleSelection.TakeFocus			& flags)))
					{
                        // Activate may not succeed, for example when activation is cancelled, so
                        // the pivot is set only if the row really became active.
                        row.Activate();
                        if (row.IsActiveRow)
                            selectionManager.SetPivotItem(row, false);

					}
                    
					if( ( AccessibleSelection.RemoveSelection	== ( AccessibleSelection.RemoveSelection	& flags)))
					{
						grid.InternalSelectItem( row, clearPrevious, false );
					}

					// TakeSelection clears any other selection, and does nothing for a row that
					// cannot be selected.
					if( ( AccessibleSelection.TakeSelection		== ( AccessibleSelection.TakeSelection		& flags)))
					{
						if ( row.Selectable )
						{
							grid.InternalSelectItem( row, true, true );
						}
					}
				}
				else if ( baseControl is UltraDropDownBase )
				{
					if( ( AccessibleSelection.AddSelection		== ( AccessibleSelection.AddSelection		& flags)) ||
						( AccessibleSelection.ExtendSelection	== ( AccessibleSelection.ExtendSelection	& flags))||
						( AccessibleSelection.TakeSelection		== ( AccessibleSelection.TakeSelection		& flags))||
						( AccessibleSelection.TakeFocus			== ( AccessibleSelection.TakeFocus			& flags)))
					{
						( (UltraDropDownBase)baseControl ).SelectedRow = row;
					}

					// Runs after the set above, so passing both TakeFocus and RemoveSelection
					// leaves the drop-down with no selected row.
					if( ( AccessibleSelection.RemoveSelection	== ( AccessibleSelection.RemoveSelection	& flags)))
					{
						( (UltraDropDownBase)baseControl ).SelectedRow = null;
					}
				}

			}
			#endregion // Select

			#region State

			/// <summary>
			/// Gets the state of the accessible object.
			/// </summary>
			public override AccessibleStates State 
			{
				get 
				{
					// Hidden and disabled rows report only Invisible or Unavailable, with none of
					// the other states. Every other row is always marked ReadOnly.
					if ( this.row.HiddenResolved )
						return AccessibleStates.Invisible;
                        
					if ( this.row.ActivationResolvedInternal == Activation.Disabled )
						return AccessibleStates.Unavailable;
                        
					AccessibleStates states = AccessibleStates.ReadOnly;

					if (this.row.Selectable)
						states |= AccessibleStates.Selectable;

					if (this.row.Selected)
						states |= AccessibleStates.Selected;
					
					// The row shows as focused only when the grid has focus and no cell is active;
					// when a cell is active, focus is reported for that cell instead.
					if (this.row.IsActiveRow)
					{
						UltraGridCell activeCell = this.row.band.Layout.ActiveCell;
						if (activeCell == null && this.row.band.Layout.Grid.Focused)
							states |= AccessibleStates.Focused;
					}

					if (this.row.HasExpansionIndicator)
					{
						if (this.row.Expanded)
							states |= AccessibleStates.Expanded;
						else
							states |= AccessibleStates.Collapsed;
					}

					// For card rows in compressed card style, compression is reported as Collapsed
					// or Expanded. This can add to the flag from the expansion indicator, so both
					// Expanded and Collapsed may be set.
					if (this.row.IsCard)
					{
						if (this.row.IsCardStyleCompressed)
						{
							if (this.row.IsCardCompressed)
								states |= AccessibleStates.Collapsed;
							else
								states |= AccessibleStates.Expanded;
						}
					}

					return states;
				}
			}
			#endregion // State

			#region Value
			/// <summary>
			/// Gets and sets the value of an accessible object.
			/// </summary>
			public override string Value 
			{
				get 
				{
					string description = this.row.Description;
					// An empty description is reported as null, so no empty value is exposed.
					if ( description != null && description.Length > 0 )
						return description;
                
					return null;
				}
				set 
				{}
			}
			#endregion // Value

			#region Row
			/// <summary>
			/// Returns the row for which this object is providing accessibility services.
			/// </summary>
			public UltraGridRow Row
			{
				get
				{
					return this.row;
				}
			}
			#endregion // Row
		}

		#endregion // RowAccessibleObject

        public class UltraGridRowDataErrorInfo : Infragistics.Shared.SubObjectBase, System.ComponentModel.IDataErrorInfo
        {
            #region Constructor


            internal UltraGridRowDataErrorInfo(UltraGridRow row)
            {
                this.row = row;
            }
            #endregion //Constructor

            #region Private Variables

            UltraGridRow row = null;
            string rowError = string.Empty;

            Dictionary<UltraGridColumn, string> columnErrors = null;

            int columnsCollectionVersion;

            #endregion //Private Variables

            #region Private Properties

            private Dictionary<UltraGridColumn, string> ColumnErrors
            {
                get
                {
                    if (this.columnErrors == null)
                        this.columnErrors = new Dictionary<UltraGridColumn, string>();

                    return this.columnErrors;
                }
            }

            /// <summary>
            /// A row error is enough on its own. Otherwise the columns are synchronized first, so
            /// errors kept for removed columns do not count; an entry holding null or an empty
            /// string is not treated as an error.
            /// </summary>
            private bool HasErrors
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.RowError))
                        return true;

                    if (this.columnErrors == null || this.columnErrors.Count == 0)
                        return false;

                    // Must run before the loop; it may remove keys from columnErrors, so it cannot
                    // be called while those keys are being enumerated.
                    this.SynchronizeWithColumnsCollection();

                    foreach (UltraGridColumn col in this.columnErrors.Keys)
                    {
                        string error = this.ColumnErrors[col];

                        if (!String.IsNullOrEmpty(error))
                            return true;
                    }

                    return false;
                }
            }

            #endregion //Private Properties

            #region Column Public Methods

            /// <summary>
            /// Retrieves the error associated with a column for an ultragrid data row.
            /// </summary>
            /// <param name="columnIndex">columnIndex – The index of the column to get the error for.</param>
            /// <returns></returns>
            public string GetColumnError(int columnIndex)
            {
                UltraGridColumn col = this.row.Band.columns[columnIndex];
                return this.GetColumnError(col);
            }

            /// <summary>
            /// Retrieves the error associated with a column for an ultragrid data row.
            /// </summary>
            /// <param name="columnKey">columnKey – The Key of the column to get the error for.</param>
            /// <returns></returns>
            public string GetColumnError(string columnKey)
            {
                // Synchronizes before the key lookup so the version is current. The overload
                // taking a column synchronizes again, but that second call returns at the version
                // check.
                this.SynchronizeWithColumnsCollection();

                UltraGridColumn col = this.row.Band.columns[columnKey];
                return this.GetColumnError(col);
            }

            /// <summary>
            /// Retrieves the error associated with a column for an ultragrid data row.
            /// </summary>
            /// <param name="column">column – The UltraGridColumn object to get the error for.</param>
            /// <returns></returns>
            public string GetColumnError(UltraGridColumn column)
            {
                this.SynchronizeWithColumnsCollection();

                this.VerifyColumnIsValid(column);

                string error;
                // A valid column with no stored error gives String.Empty, never null.
                bool success = this.ColumnErrors.TryGetValue(column, out error);
                if (success)
                    return error;
                else
                    return String.Empty;
            }

            /// <summary>
            /// Retrieves all columns in an error state for an UltraGridRow data error object.
            /// </summary>
            /// <returns></returns>
            private UltraGridColumn[] GetColumnsInError()
            {
                List<UltraGridColumn> errorCols = new List<UltraGridColumn>();

                this.SynchronizeWithColumnsCollection();

                // When no column error was ever set, the band's columns are not scanned at all.
                // Chaptered columns are skipped, so they are never reported as being in error.
                if (this.columnErrors != null)
                {
                    foreach (UltraGridColumn col in this.row.Band.Columns)
                    {
                        if (col.IsChaptered)
                            continue;

                        string error = this.GetColumnError(col);
                        if (!String.IsNullOrEmpty(error))
                        {
                            errorCols.Add(col);
                        }
                    }
                }
                return errorCols.ToArray();
            }

            /// <summary>
            /// Sets the error for a column specified by its index for an UltraGridRow data error object.
            /// </summary>
            /// <param name="columnIndex">columnIndex – The index of the column for setting the error.</param>
            /// <param name="error">error – The error string for the column.</param>
            public void SetColumnError(int columnIndex, string error)
            {
                UltraGridColumn col = this.row.Band.Columns[columnIndex];
                this.SetColumnError(col, error);
            }

            /// <summary>
            /// Sets the error for a column specified by its Key for an UltraGridRow data error object.
            /// </summary>
            /// <param name="columnKey">columnKey – The Key of the column to set the error.</param>
            /// <param name="error">error – The error string for the column.</param>
            public void SetColumnError(string columnKey, string error)
            {
                UltraGridColumn col = this.row.Band.columns[columnKey];
                this.SetColumnError(col, error);
            }

            /// <summary>
            /// Sets the error for a column specified by its column object for an UltraGridRow data error object.
            /// </summary>
            /// <param name="column">column – The UltraGridColumn object to set the error.</param>
            /// <param name="error">error – The error string for the column.</param>
            public void SetColumnError(UltraGridColumn column, string error)
            {
                this.SynchronizeWithColumnsCollection();

                this.VerifyColumnIsValid(column);

                // Overwrites any earlier error for the column. Setting null or an empty string
                // keeps the entry, but HasErrors and GetColumnsInError treat it as no error.
                this.ColumnErrors[column] = error;

                this.NotifyPropChange(PropertyIds.DataErrorInfoColumnError);
            }

            #endregion //Column Public Methods

            #region Row Public Methods

            /// <summary>
            /// Clears the error information for both the row and the individual row cells.
            /// </summary>
            public void ClearErrors()
            {
                // Clearing the row error goes through the RowError setter, so a notification is
                // raised only if the row error actually changes. Clearing the column errors raises
                // none and does not touch columnsCollectionVersion.
                this.ResetRowError();
                this.ColumnErrors.Clear();
            }

            /// <summary>
            /// Gets and sets a general error string that is not specific to any UltraGridColumn for an UltraGridRow data error object.
            /// </summary>
            public string RowError
            {
                get
                {
                    return this.rowError;
                }

                set
                {
                    // An ordinal, case-sensitive comparison: an equal value is ignored and raises
                    // no notification. Null and an empty string are different, so switching
                    // between them does notify.
                    if (String.Compare(this.rowError, value, false) == 0)
                        return;

                    this.rowError = value;
                    this.NotifyPropChange(PropertyIds.DataErrorInfoRowError);
                }
            }

            /// <summary>
            /// Resets the rowError string to empty.
            /// </summary>
            public void ResetRowError()
            {
                this.RowError = String.Empty;
            }

            #endregion // Row Public Methods

            #region Synchronization

            private void SynchronizeWithColumnsCollection()
            {
                // Early out when there are no changes to the columns.
                // This method is called from private and public methods,
                // so the early out needs to happen here in order to prevent
                // calling SynchronizeWithColumnsCollection multiple times per
                // method call if it has already been called by that method.
                if (this.row.BandInternal.ColumnsVersion == this.columnsCollectionVersion)
                    return;

                UltraGridBand band = this.row.BandInternal;

                // We still reset the ColumnsVersion
                // even if we aren't caching any errors.
                if (this.columnErrors == null || this.columnErrors.Count == 0)
                {
                    this.columnsCollectionVersion = band.ColumnsVersion;
                    return;
                }

                ColumnsCollection cols = band.Columns;

                int colCount = cols.Count;

                //If the columns collection is blank the collumnsCollectionVerion member should just be synchronized 
                //and the ColumnErrors collection should be cleared.
                if (0 == colCount)
                {
                    this.columnsCollectionVersion = band.ColumnsVersion;
                    this.columnErrors.Clear();
                    return;
                }

                //The code goes through the column errors collection and checks if the error refers to a column that no longer exists in which case
                //the error is removed. Otherwise the collection would accumulate many errors bound to columns that no longer exist.
                UltraGridColumn[] columns = new UltraGridColumn[this.ColumnErrors.Keys.Count];
                this.ColumnErrors.Keys.CopyTo(columns, 0);

                foreach (UltraGridColumn column in columns)
                {
                    if (!cols.Contains(column))
                    {
                        this.columnErrors.Remove(column);
                    }
                }

                // The version is stored only after pruning, so if Contains throws partway through,
                // the next call prunes again.
                this.columnsCollectionVersion = band.ColumnsVersion;
            }

            /// <summary>
            /// Throws ArgumentException when the column does not belong to this row's band. Errors
            /// are therefore only ever stored for columns of the current band, and stale keys are
            /// removed by SynchronizeWithColumnsCollection.
            /// </summary>
            private void VerifyColumnIsValid(UltraGridColumn column)
            {
                if (!this.row.Band.Columns.Contains(column))
                    throw new System.ArgumentException(SR.GetString("LE_DataErrorInfo_ColumnNotInBand", column.Key));
            }

            #endregion Synchronization

            #region IDataErrorInfo Members

            string System.ComponentModel.IDataErrorInfo.Error
            {
                get { return this.RowError; }
            }

            string System.ComponentModel.IDataErrorInfo.this[string columnKey]
            {
                get { return this.GetColumnError(columnKey); }
            }

            #endregion //IDataErrorInfo Members

        }

        public class ResolvedUltraGridRowDataErrorInfo : System.ComponentModel.IDataErrorInfo
        {
            #region Constructor
            internal ResolvedUltraGridRowDataErrorInfo(UltraGridRow row)
            {
                this.row = row;
            }
            #endregion //Constructor

            #region Private Variables

            UltraGridRow row = null;

            #endregion //Private Variables

            #region Private Properties

            private System.ComponentModel.IDataErrorInfo GridRowDataErrorInfo
            {
                get
                {
                    // Checks HasDataErrorInfo before reading DataErrorInfo, so resolving errors
                    // does not go through the row's DataErrorInfo property when HasDataErrorInfo
                    // is false.
                    if (!this.row.HasDataErrorInfo)
                        return null;

                    return row.DataErrorInfo;
                }
            }

            private System.ComponentModel.IDataErrorInfo ListObjectDataErrorInfo
            {
                get
                {
                    return this.row.ListObject as System.ComponentModel.IDataErrorInfo;
                }
            }

            #endregion //Private Properties

            #region Public Properties

            public bool HasErrors
            {
                get
                {
                    if (!String.IsNullOrEmpty(this.RowError))
                        return true;

                    foreach (UltraGridColumn col in this.row.Band.Columns)
                    {
                        if (col.IsChaptered)
                            continue;

                        string error = ((System.ComponentModel.IDataErrorInfo)this)[col.Key];
                        if (!String.IsNullOrEmpty(error))
                            return true;
                    }

                    return false;
                }
            }

            public string RowError
            {
                get
                {
                    return ((System.ComponentModel.IDataErrorInfo)this).Error;
                }
            }
            #endregion //Public Properties

            #region Public Methods

            public string GetColumnError(int columnIndex)
            {
                UltraGridColumn col = this.row.Band.columns[columnIndex];
                return this.GetColumnError(col);
            }

            public string GetColumnError(UltraGridColumn column)
            {
                return this.GetColumnError(column.Key);
            }

            public string GetColumnError(string columnKey)
            {
                //Get the error from either the Ultra source (with precedence) or the list object.
                return ((System.ComponentModel.IDataErrorInfo) this)[columnKey];
            }

            public UltraGridColumn[] GetColumnsInError()
            {
                List<UltraGridColumn> errorCols = new List<UltraGridColumn>();

                foreach (UltraGridColumn col in this.row.Band.Columns)
                {
                    if (col.IsChaptered)
                        continue;

                    string error = ((System.ComponentModel.IDataErrorInfo)this)[col.Key];
                    if (!String.IsNullOrEmpty(error))
                    {
                        errorCols.Add(col);
                    }
                }

                return errorCols.ToArray();
            }
            #endregion //Public Methods

            #region IDataErrorInfo Members
            /// <summary>
            /// Uses the same precedence as the indexer: a non-empty row error from the grid hides
            /// the list object's error. If neither source has one, the list object's value is
            /// returned, or null when the list object does not implement IDataErrorInfo.
            /// </summary>
            string System.ComponentModel.IDataErrorInfo.Error
            {
                get
                {
                    string error = null;

                    System.ComponentModel.IDataErrorInfo rowErrorInfo = this.GridRowDataErrorInfo;
                    if (null != rowErrorInfo)
                        error = rowErrorInfo.Error;

                    if (!String.IsNullOrEmpty(error))
                        return error;

                    System.ComponentModel.IDataErrorInfo listErrorInfo = this.ListObjectDataErrorInfo;
                    if (null != listErrorInfo)
                        error = listErrorInfo.Error;

                    return error;
                }
            }

            /// <summary>
            /// Resolves a column error in a fixed order: the grid row's own error info wins, and
            /// the bound list object is asked only when the grid has nothing for that key. For
            /// example, if the grid holds "Required" and the list object holds "Too long" for the
            /// same key, "Required" is returned.
            /// </summary>
            string System.ComponentModel.IDataErrorInfo.this[string columnKey]
            {
                get
                {
                    string error = null;

                    System.ComponentModel.IDataErrorInfo rowErrorInfo = this.GridRowDataErrorInfo;
                    if (null != rowErrorInfo)
                        error = rowErrorInfo[columnKey];

                    // The Ultra Grid Row trumps all
                    if (!String.IsNullOrEmpty(error))
                        return error;

                    System.ComponentModel.IDataErrorInfo listErrorInfo = this.ListObjectDataErrorInfo;
                    if (null != listErrorInfo)
                    {
                        //Only get error if the column is bound to a list. Getting an error for an unbound column
                        //will force the config list to be generated, which could be very expensive for large lists.
                        UltraGridColumn col = this.row.Cells[columnKey].Column;
                        // Only bound columns are passed to the list object; for unbound columns
                        // the list object is never asked, and the result stays null unless the
                        // grid supplied an error.
                        if (col.IsBound)
                            error = listErrorInfo[columnKey];
                    }
                    // The result can be null as well as empty, so callers test with
                    // String.IsNullOrEmpty rather than comparing with String.Empty.
                    return error;
                }
            } 
            #endregion //IDataErrorInfo Members
        }
	}
	#endregion // UltraGridRow.RowAccessibleObject

	#region RowAutoPreviewUIElement


	/// <summary>
	/// The UI Element class for a RowAutoPreview.
	/// </summary>
    public class RowAutoPreviewUIElement : UIElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		internal RowAutoPreviewUIElement( UIElement parent, Rectangle rect ) : base( parent )
		{
			this.rectValue			= rect;
		}

		/// <summary>
		/// Returns the resolved border style.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.Row.Band.BorderStyleRowResolved;
			}
		}
		
		/// <summary>
		/// Returns the row object
		/// </summary>
		public UltraGridRow Row
		{
			get
			{
				return (UltraGridRow)this.Parent.GetContext( typeof( UltraGridRow ) );
			}
		}
		/// <summary>
		/// Initializes the appearance for this element.
		/// </summary>
		/// <param name="appearance">An AppearanceData struct to be populated with appearance settings.</param>
		/// <param name="requestedProps">Identifies which properties are being requested.</param>
        protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Row.ResolveAppearance( ref appearance, ref requestedProps, true, false, false );
		}
		/// <summary>
		/// Override called to position child elements (text).
		/// </summary>
		protected override void PositionChildElements()
		{
			// Get the current collection
			//
			UIElementsCollection oldChildElements = this.ChildElements;

			// Since we are about to modify the collection clear the
			// cache
			//
			childElementsCollection = null;

			string text = null;
			
				text = Row.Description;

			// Reuse or create a TextUIElement
			//
			TextUIElement textElem = (TextUIElement)UIElement.ExtractExistingElement( (ArrayList)oldChildElements,
				typeof( TextUIElement ),
				true );
			
			if ( textElem==null )
				textElem = new TextUIElement( this, text );
			else
				textElem.Text = text;

			textElem.MultiLine = true;
			textElem.WrapText = true;

			// Position the element
			//
			Rectangle textRect = this.rectValue;
			// Both offsets are zero, so only the row border thickness moves the text. The inset is
			// applied on both sides: with a border of 1 and a width of 100, the text starts at X +
			// 1, is 98 wide, and Y gets one more pixel for the separator line.
			int cellPreviewBorderThickness = 0;

			int padding = 0;

			int rowBorderThickness = this.Row.Layout.GetBorderThickness( this.Row.Band.BorderStyleRowResolved );
			textRect.X			+= padding + cellPreviewBorderThickness + rowBorderThickness;
			textRect.Width		-= 2 * ( padding + cellPreviewBorderThickness + rowBorderThickness );
			textRect.Height		-= 2 * rowBorderThickness;
			// +1 for separator of preview area
			textRect.Y			+= 1 + padding + rowBorderThickness;

			int indent = 0;
			if ( null != this.Row )
				indent = this.Row.Band.AutoPreviewIndentation;
			// The indentation is applied only when it is positive and smaller than the width left
			// after the border insets. For example, with a width of 98 an indent of 20 gives a
			// width of 78, while an indent of 98 or more is ignored.
			if ( indent > 0 && indent < textRect.Width )
			{
				textRect.Offset( indent, 0 );
				textRect.Width -= indent;
			}

			textElem.Rect = textRect;

			this.ChildElements.Add( textElem );
		}

		/// <summary>
		/// Returns a Border3DSide enumeration value indicating which sides of the row should be affected
		/// by the BorderStyle setting.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom;
			}
		}

		/// <summary>
		/// Returns the UI role to use when retrieving style properties for borders.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns <see cref="StyleUtils.Role.RowPreview"/></p>
		/// </remarks>
		public override UIRole UIRole
		{
			get
			{
				return StyleUtils.GetRole( Row.BandInternal, StyleUtils.Role.RowPreview );
			}
		}
	}
	#endregion RowAutoPreviewUIElement
}
