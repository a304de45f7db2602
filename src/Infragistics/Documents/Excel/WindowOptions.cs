namespace Infragistics.Documents.Excel
{
	using System;
	using System.Text;
	using System.ComponentModel;

	/// <summary>
	/// Contains workbook level options.
	/// </summary>
	/// <p>
	/// This object whose base class is <see cref="WindowOptions"/> is returned by the <see cref="Workbook.WindowOptions"/> of a Workbook.
	/// </p>
	/// <p>
	/// Note that since this class implements <see>INotifyPropertyChanged</see> you can
	/// listen to the <see>INotifyPropertyChanged.PropertyChanged</see> event to determine when 
	/// a property of this object changes.
	/// </p>
	/// 
	/// <seealso cref="Workbook.WindowOptions"/>
	/// <seealso cref="INotifyPropertyChanged"/>
	/// <seealso cref="INotifyPropertyChanged.PropertyChanged"/>




	public abstract class WindowOptions : IChangeInfoContext, IWorkbookProvider, ISheetProvider, INotifyPropertyChanged, IRaisePropChangeEvent
	{
		#region Workbook

		private Workbook workbook;
		#endregion 


		#region This group of private memebers is used for serialization of the object
		/// <summary>
		/// Each ID is an index into _ChangeInfos, so the values must stay contiguous from zero and
		/// unique.
		/// </summary>
		private const int ResetID					= 0;
		private const int ObjectDisplayStyleID		= 1;
		private const int ScrollBarsID				= 2;
		private const int SelectedSheetID			= 3;
		private const int TabBarVisibleID			= 4;
		private const int TabBarWidthID				= 5;




		/// <summary>
		/// Sizes the change-info array; it must stay one past the highest ID or PopulateArray
		/// indexes past the end.
		/// </summary>
		private const int NextID					= 6;





#region ChangeInfos for the objects properties

		#region DocumentsChangeInfoFile UI.WindowOptionsChangeInfos.cs

		/// <summary>
		/// Builds one change-info entry per ID, giving its name plus a getter and setter that
		/// undo/redo uses to read and restore the property.
		/// </summary>
		static ChangeInfo[] CreateChangeInfos()
		{
			#region Changeinfo array

				ChangeInfo[] changeInfos = new ChangeInfo[NextID];

				#region ChangeInfos

							// Reset has no single field to restore; getter and setter only pass
							// the owner through so Reset can post one change for the whole object.
							ChangeInfo.PopulateArray(changeInfos, ResetID, CreateChangeInfo<WindowOptions>("Reset",
							delegate(WindowOptions owner)
							{
								return owner;
							},

							delegate(WindowOptions owner, WindowOptions value)
							{

							}
							, null
							, false
							, WorksheetPermissions.None
							));


							ChangeInfo.PopulateArray(changeInfos, ObjectDisplayStyleID, CreateChangeInfo<ObjectDisplayStyle>("ObjectDisplayStyle",
							delegate(WindowOptions owner)
							{
								return owner.ObjectDisplayStyle;
							},

							delegate(WindowOptions owner, ObjectDisplayStyle value)
							{
								owner.ObjectDisplayStyle = value;
							}
							, null
							, false
							, WorksheetPermissions.None
							));


							ChangeInfo.PopulateArray(changeInfos, ScrollBarsID, CreateChangeInfo<ScrollBars>("ScrollBars",
							delegate(WindowOptions owner)
							{
								return owner.ScrollBars;
							},

							delegate(WindowOptions owner, ScrollBars value)
							{
								owner.ScrollBars = value;
							}
							, null
							, false
							, WorksheetPermissions.None
							));


							ChangeInfo.PopulateArray(changeInfos, SelectedSheetID, CreateChangeInfo<Sheet>("SelectedSheet",
							delegate(WindowOptions owner)
							{
								return owner.SelectedSheet;
							},

							delegate(WindowOptions owner, Sheet value)
							{
								// Restoring through the public setter re-runs the workbook,
								// visibility and null checks and clears the pane selection.
								owner.SelectedSheet = value;
							}
							, null
							, false
							, WorksheetPermissions.None
							));


							ChangeInfo.PopulateArray(changeInfos, TabBarVisibleID, CreateChangeInfo<bool>("TabBarVisible",
							delegate(WindowOptions owner)
							{
								return owner.TabBarVisible;
							},

							delegate(WindowOptions owner, bool value)
							{
								owner.TabBarVisible = value;
							}
							, null
							, false
							, WorksheetPermissions.None
							));


							ChangeInfo.PopulateArray(changeInfos, TabBarWidthID, CreateChangeInfo<int>("TabBarWidth",
							delegate(WindowOptions owner)
							{
								return owner.TabBarWidth;
							},

							delegate(WindowOptions owner, int value)
							{
								owner.TabBarWidth = value;
							}
							, null
							, false
							, WorksheetPermissions.None
							));

				#endregion ChangeInfos
			#endregion Changeinfo array

			return changeInfos;
		}
		private static ChangeInfo CreateChangeInfo<TValue>(string name,
			Func<WindowOptions, TValue> getter, Action<WindowOptions, TValue> setter,
			Action<WindowOptions, TValue> setterCore = null,
			bool isUndoable = false,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			// Every entry is tagged with the WindowOptions change action, whatever property it
			// covers.
			return new ChangeInfo<WindowOptions, TValue>(name, ExcelChangeAction.WindowOptions, getter, setter, setterCore,
				isUndoable, permissionsRequired, false, null, null);
		}
		#endregion DocumentsChangeInfoFile
		/// <summary>
		/// Built once for the type and shared by all instances; the ID constants above must already
		/// be set, which const fields always are.
		/// </summary>
		static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();
		#endregion ChangeInfos for the objects properties

		#endregion This group of private memebers is used for serialization of the object

		#region This block of methods is a part of the code generated for each public property
		private ObjectDisplayStyle objectDisplayStyle;
		#endregion This block of methods is a part of the code generated for each public property

		#region This block of methods is a part of the code generated for each public property
		private ScrollBars scrollBars = ScrollBars.Both;
		#endregion This block of methods is a part of the code generated for each public property

		#region This block of methods is a part of the code generated for each object-derived public property
		private Sheet selectedSheet;
		#endregion This block of methods is a part of the code generated for each object-derived public property

		#region This block of methods is a part of the code generated for each public property
		private bool tabBarVisible = true;
		#endregion This block of methods is a part of the code generated for each public property

		#region This block of methods is a part of the code generated for each public property
		/// <summary>
		/// 600 on the 0 to 1000 scale gives 60% of the scroll-bar area to the tabs and 40% to the
		/// scroll bar.
		/// </summary>
		private int tabBarWidth = defaultTabBarWidth;
		internal const int defaultTabBarWidth = 600;
		#endregion This block of methods is a part of the code generated for each public property

		#region Constructor/Destructor
		
		
		
		
		


internal WindowOptions(Workbook workbook)
		{
			this.workbook = workbook;
			
		}

#endregion Constructor/Destructor

		#region Abstract Members

		/// <summary>
		/// May return null; null display options count as visible both when selecting and when
		/// verifying.
		/// </summary>
		internal abstract DisplayOptionsBase GetDisplayOptionsForSheet(Sheet sheet);

		/// <summary>
		/// When false, SelectedSheet can never be set to null and Reset selects the first sheet.
		/// </summary>
		internal abstract bool AllowNullSelectedSheet { get; }

		#endregion Abstract Members

		#region Methods


#region Reset

		/// <summary>
 		/// Returns all of the property values to their factory defaults.
		/// </summary>
		/// 
		public virtual void Reset()
		{
			objectDisplayStyle = Infragistics.Documents.Excel.ObjectDisplayStyle.ShowAll;
			scrollBars = Infragistics.Documents.Excel.ScrollBars.Both;
			tabBarVisible = true;
			tabBarWidth = WindowOptions.defaultTabBarWidth;

			// With null not allowed, Reset indexes Sheets[0], so the workbook must hold at least
			// one sheet.
			if (this.AllowNullSelectedSheet)
				this.selectedSheet = null;
			else
				this.selectedSheet = this.Workbook.Sheets[0]; // Default to selecting first sheet.


			// Setup the undo/redo and notifications.
			//
			((ChangeInfo<WindowOptions, WindowOptions>)_ChangeInfos[ResetID]).OnChange(this, this, this);
		}

#endregion Reset


#endregion Methods

		#region WindowOptions Specific Methods 

		/// <summary>
		/// Fields are copied straight, skipping validation, undo recording and change
		/// notifications.
		/// </summary>
		internal void InitializeFrom(WindowOptions windowOptions, bool canCopySelectedWorksheet)
		{
			//
			//	NOTE : ChangeInfo thingies disabled on purpose.
			//
			this.objectDisplayStyle = windowOptions.objectDisplayStyle;
			this.scrollBars			= windowOptions.scrollBars;
            this.tabBarVisible      = windowOptions.tabBarVisible;
            this.tabBarWidth        = windowOptions.tabBarWidth;

            // A null source selection never clears the current one, and the selected sheet is
            // copied only when the caller permits it.
            if (canCopySelectedWorksheet && null != windowOptions.selectedSheet)
            {
                this.selectedSheet = windowOptions.selectedSheet;
                this.ResetSelection();
            }
		}


        /// <summary>
        /// Called after the SelectedSheet is set to allow the derived class to reset their WorksheetPaneSelection
        /// objects to match the selected sheet.
        /// </summary>
        internal virtual void ResetSelection() { } 


		/// <summary>
		/// Checks run in order: null, then workbook ownership, then visibility; nothing changes
		/// unless all pass.
		/// </summary>
		internal void SetSelectedSheet(Sheet value, bool clearExistingSelection)
		{
			// Setting the sheet already selected does nothing, not even resetting the selection.
			if (this.selectedSheet != value)
			{
				if (null == value && false == this.AllowNullSelectedSheet)
					throw new ArgumentNullException("value", Utilities.GetString("LE_ArgumentNullException_SelectedWorksheet"));

				if (value != null)
				{
					if (value.Workbook != workbook)
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SelectedWorksheetFromOtherWorkbook"), "value");

					DisplayOptionsBase displayOptions = this.GetDisplayOptionsForSheet(value);
					if (null != displayOptions && WorksheetVisibility.Visible != displayOptions.Visibility)
						throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_HiddenWorksheetCannotBeSelected"));
				}

				// The previous sheet is kept so it can be told it lost selection once the field
				// has changed.
				Sheet old = this.selectedSheet;

				_ChangeInfos[SelectedSheetID].UpdateField(this, ref this.selectedSheet, value);

				// Notify the sheet that was selected before, that it has been unselected. 
				// Notify the sheet that is currently selected of the change.
				//
				if (null != old)
					old.OnSelectedChanged();

				// The old sheet hears of the change before the new one, and both hear only after
				// the field is updated.
				if (null != this.selectedSheet)
					this.selectedSheet.OnSelectedChanged();

				// The pane selection is reset only after both sheets have been notified.
				if (clearExistingSelection)
					this.ResetSelection();
			}
		}

		#endregion WindowOptions Specific Methods

		#region Properties




		#region ObjectDisplayStyle

		/// <summary>
		/// Retrieves or sets the object display style. 
		/// </summary>
		/// <value> </value>
		/// <exception cref="InvalidEnumArgumentException">This property defaults to ObjectDisplayStyle.ShowAll.</exception>
		/// <remarks>
		/// <para class="body">
		/// NOTE: Object display style is not included in the current .NET spreadsheet object model.
		/// <br />
		/// Setting this property on this object is actually the same as setting it on the <see cref="Infragistics.Documents.Excel.WorksheetDisplayOptions.ObjectDisplayStyle"/> object.
		/// </para>
		/// <seealso cref="Workbook.WindowOptions"/>
		/// <seealso cref="Infragistics.Documents.Excel.ObjectDisplayStyle"/>
		/// </remarks>
		public ObjectDisplayStyle ObjectDisplayStyle 
		{ 
			get
			{
				return this.objectDisplayStyle;
			}

			set 
			{ 
				if (this.objectDisplayStyle != value)
				{
					// Checked only once the value differs, so an undefined value equal to the
					// current one is never rejected.
					if (!Enum.IsDefined(typeof(ObjectDisplayStyle), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ObjectDisplayStyle));

					_ChangeInfos[ObjectDisplayStyleID].UpdateField(this, ref this.objectDisplayStyle, value); 
				}
			}
		}

		#endregion ObjectDisplayStyle


		#region ScrollBars

		/// <summary>
		/// Retrieves or sets which scroll bars should be available when a document is served for viewing in the browser.
		/// </summary>
		/// <value> </value>
		///<exception cref="InvalidEnumArgumentException">This property defaults to BOTH, indicating that both the horizontal and vertical scroll bars will be shown.</exception>
		///
		/// <remarks>
		/// <para class="body">
		/// Value is from the ScrollBars enumeration which includes members of BOTH, HORIZONTAL, VERTICAL and NONE.</para>
		/// <see cref="Infragistics.Documents.Excel.ScrollBars"/>
		/// </remarks>
		///
		public ScrollBars ScrollBars 
		{ 
			get
			{
				return this.scrollBars;
			}

			set 
			{ 
				if (this.scrollBars != value)
				{
					if (false == Enum.IsDefined(typeof(ScrollBars), value))
						throw new InvalidEnumArgumentException("value", (int)value, typeof(ScrollBars));

					_ChangeInfos[ScrollBarsID].UpdateField(this, ref this.scrollBars, value); 
				}
			}
		}

		#endregion ScrollBars


		#region SelectedSheet

		/// <summary>
		/// The currently selected Sheet.
		/// </summary>
		/// 
		/// <seealso cref="Infragistics.Documents.Excel.Workbook.WindowOptions"/>
		/// <seealso cref="SelectedWorksheet"/>
		/// 
		/// <exception cref="ArgumentException">If the sheet does not belong to this Workbook.</exception>
		/// <exception cref="InvalidOperationException">If the Sheet is hidden and therefore cannot be selected.</exception>
		///
		public Sheet SelectedSheet
		{
			get
			{
				// We need make sure that the value of the selected sheet is
				// valid, meaning that it's visible (or there are no unhidden
				// sheets).
				//
				this.VerifySelectedSheet();
				return this.selectedSheet;
			}
			set
			{
				SetSelectedSheet(value, true);
			}
		}

		/// <summary>
		/// Returns the raw field with no visibility correction, unlike SelectedSheet.
		/// </summary>
		internal Sheet SelectedSheetInternal 
		{
			get
			{
				return this.selectedSheet;
			}
		}

		#endregion SelectedSheet

		#region VerifySelectedSheet

		/// <summary>
		/// Moves a hidden selection to the nearest visible sheet, looking after it first, then
		/// before it; if none is visible the hidden sheet stays selected.
		/// </summary>
		private void VerifySelectedSheet()
		{
			Sheet selectedSheet = this.selectedSheet;

			// A sheet whose display options are null is treated as visible.
			DisplayOptionsBase displayOptions = selectedSheet != null ? this.GetDisplayOptionsForSheet(selectedSheet) : null;
			if (null == displayOptions || WorksheetVisibility.Visible == displayOptions.Visibility)
				return;

			// Select the next visible sheet
			//
			int index = selectedSheet.SheetIndex;
			// A negative index with no sheets left means the selected sheet was removed with the
			// last one, so the selection becomes null.
			if (index < 0 && 0 == this.workbook.Sheets.Count)
			{
				this.selectedSheet = null;
				return;
			}

			// Example: hidden sheet at index 2 of 5 tries 3 and 4, then 1 and 0.
			int start = index + 1;
			for (int i = start; i < this.workbook.Sheets.Count; i++)
			{
				selectedSheet = this.workbook.Sheets[i];

				displayOptions = this.GetDisplayOptionsForSheet(selectedSheet);
				// Here, unlike at the top of the method, display options are dereferenced without
				// a null check.
				if (displayOptions.Visibility == WorksheetVisibility.Visible)
				{
					this.selectedSheet = selectedSheet;
					return;
				}
			}

			// Otherwise select the previous visible sheet
			//
			start = index - 1;
			for (int i = start; i >= 0; i--)
			{
				selectedSheet = this.workbook.Sheets[i];

				displayOptions = this.GetDisplayOptionsForSheet(selectedSheet);
				if (displayOptions.Visibility == WorksheetVisibility.Visible)
				{
					this.selectedSheet = selectedSheet;
					return;
				}
			}
		}

		#endregion VerifySelectedSheet

		#region SelectedWorksheet

		/// <summary>
		/// The currently selected Worksheet.
		/// </summary>
		/// 
		/// <seealso cref="Infragistics.Documents.Excel.Workbook.WindowOptions"/>
		/// <seealso cref="SelectedSheet"/>
		/// 
		/// <exception cref="ArgumentException">If the worksheet does not belong to this Workbook.</exception>
		/// <exception cref="InvalidOperationException">If the Worksheet is hidden and therefore cannot be selected.</exception>
		///
		public Worksheet SelectedWorksheet
		{
			get
			{
				// Null when the selected sheet is not a worksheet, even though a sheet is
				// selected.
				return this.SelectedSheet as Worksheet;
			}
			set
			{
				// A null Worksheet goes through the same null check as SelectedSheet.
				this.SelectedSheet = value;
			}
		}

		#endregion SelectedWorksheet


		#region TabBarVisible

		/// <summary>
		/// Retrieves or sets whether the TabBar is visible.
		/// </summary>
		/// <value> </value>
		/// 
		/// <remarks>
		/// <seealso cref="Infragistics.Documents.Excel.Workbook"/>
		/// </remarks>
		/// 
		public bool TabBarVisible 
		{ 
			get
			{
				return this.tabBarVisible;
			}

			set 
			{ 
				if (value != this.tabBarVisible)
					_ChangeInfos[TabBarVisibleID].UpdateField(this, ref this.tabBarVisible, value); 
			}
		}

		#endregion TabBarVisible


		#region TabBarWidth

		/// <summary>
		/// Retrieves or sets the TabBarWidth; this value controls how wide the tab bar appears in relation to the horizontal scroll bar.
		/// </summary>
		/// <value> </value>
		/// 
		/// <exception cref="ArgumentOutOfRangeException">The value set must be between 0 and 1000.</exception>
		/// <exception cref="InvalidEnumArgumentException">The value can only be one of the enumerated values.</exception>
		/// <remarks>
		/// <p class="body">The tab bar width is expressed as a value between 0 and 1000, but should not exceed 600. This property defaults to 600, meaning that 60% of the space available to display the horizontal scroll bar is devoted to the tab bar, and the remaining 40% is devoted to the horizontal scroll bar.</p>
		/// <seealso cref="Infragistics.Documents.Excel.Workbook"/>
		/// </remarks>
		/// 
		public int TabBarWidth 
		{ 
			get
			{
				return this.tabBarWidth;
			}
			set 
			{ 
				if (tabBarWidth != value)
				{
					// Range is inclusive on both ends, 0 through 1000.
					if (0 > value || value > 1000)
						throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_TabBarWidth"));

					_ChangeInfos[TabBarWidthID].UpdateField(this, ref this.tabBarWidth, value); 
				}
			}
		}

		#endregion TabBarWidth
	



		#region Workbook

        internal Workbook Workbook
        {
            get { return this.workbook; }
        }

        #endregion Workbook

        #endregion Properties

		#region Events

		#region INotifyPropertyChanged

		/// <summary>
		/// Occurs after a specific property's value changes and enables a client to listen for changes to a specific object property's values.
		/// </summary>
		/// 
		/// <seealso cref="System.ComponentModel.PropertyChangedEventHandler"/>
		/// <seealso cref="System.ComponentModel.PropertyChangedEventArgs"/>
		///
		public event PropertyChangedEventHandler PropertyChanged;

		// Call this whenever a property changes.
		private void RaisePropertyChanged(string propname)
		{
			if (this.PropertyChanged != null)
			{
				// Track the SelectedWorksheet
				//
				if (propname == "SelectedSheet")
					RaisePropertyChanged("SelectedWorksheet");

				this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propname));
			}
		}
		#endregion INotifyPropertyChanged

		#endregion Events

		#region Workbook




		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		#endregion Workbook

		#region Sheet




		Sheet ISheetProvider.Sheet
		{
			// Always null, because these options belong to the workbook rather than to any one
			// sheet.
			get { return null; }
		}


		#endregion Sheet

        #region IChangeInfoContext Members

        object IChangeInfoContext.Source
        {
            get { return this; }
        }

        #endregion

        #region IRaisePropChangeEvent Members

        void IRaisePropChangeEvent.RaisePropertyChanged(string property)
        {
            this.RaisePropertyChanged(property);
        }

        #endregion
    }
}
