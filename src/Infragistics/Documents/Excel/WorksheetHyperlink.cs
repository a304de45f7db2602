using System;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	#region WorksheetHyperlink class

	/// <summary>
	/// Represents a hyperlink in a <see cref="Worksheet"/>.
	/// </summary>
	/// <seealso cref="Worksheet"/>
	/// <seealso cref="Worksheet.Hyperlinks"/>
	/// <seealso cref="WorksheetHyperlinkCollection"/>
	public sealed partial class WorksheetHyperlink : IChangeInfoContext, IWorkbookProvider, ISheetProvider
	{




		#region Private Members

		#region Member Variables

		const int DisplayTextID = 0;
		const int SourceAddressID = 1;
		const int SourceCellID = 2;
		const int SourceRegionID = 3;
		const int TargetID = 4;
		const int ToolTipID = 5;
		const int OnVisitedID = 6;
		const int NextID = 7;

		// The maximum number of characters that can be displayed in the display text (as Excel does) is 2084. 
		const int MaxDisplayTextLength = 2084;

		// The maximum number of characters excel displays for a target file is 2076. 
		const int MaxTargetAddressLength = 2076;

		// The maximum number of characters that can be displayed in a tooltip (as Excel does) is 256.
		const int MaxToolTipLength = 256;

		/// <summary>
		/// Built once per type and shared by every instance; the array is indexed by the ID
		/// constants above, so NextID must stay one past the last ID and sizes the array.
		/// </summary>
		static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();


		string _displayText;

		// We need a flag to remember if the source address has been set via a string
		bool _isSourceSpecifiedAsString;

		bool _isSourceRegionRestorePending;

		readonly bool _isSealed;
		string _sourceAddress;
		WorksheetCell _sourceCell;
		WorksheetRegion _sourceRegion;

		WorksheetRegionAddress _sourceRegionAddressSnapshot;

		object _target;

		string _toolTip;
		Worksheet _worksheet;

		#endregion // Member Variables

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetHyperlink"/> class.
		/// </summary>
		/// <param name="sourceAddress">The address of the source region.</param>
		/// <param name="target">The target of the hyperlink.</param>
		/// <param name="displayText">The text to be displayed in the <see cref="WorksheetCell"/> on which the hyperlink is placed.</param>
		/// <param name="toolTip">The tooltip of the hyperlink.</param>
		public WorksheetHyperlink(string sourceAddress, object target, string displayText = null, string toolTip = null)
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceAddress, "sourceAddress");
			this.VerifyTarget(target, "target");
			this.VerifyDisplayText(displayText, "displayText");
			this.VerifyToolTipText(toolTip, "toolTip");

			_displayText = displayText;
			_target = target;
			_toolTip = toolTip;

			// Checks run before any field is written, so a rejected argument leaves nothing half
			// set; the address is stored last because it may apply the display text to the cell.
			this.SetSourceAddressCore(sourceAddress);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetHyperlink"/> class.
		/// </summary>
		/// <param name="sourceCell">The address of the source region.</param>
		/// <param name="target">The target of the hyperlink.</param>
		/// <param name="displayText">The text to be displayed in the <see cref="WorksheetCell"/> on which the hyperlink is placed.</param>
		/// <param name="toolTip">The tooltip of the hyperlink.</param>
		public WorksheetHyperlink(WorksheetCell sourceCell, object target, string displayText = null, string toolTip = null)
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceCell, "sourceCell");
			_displayText = displayText;
			_target = target;
			_toolTip = toolTip;

			// The source cell is set before the target is checked so VerifyTarget can find a
			// worksheet through the cell and reject a target from another workbook.
			this.SetSourceCellCore(sourceCell);

			this.VerifyTarget(target, "target");
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorksheetHyperlink"/> class.
		/// </summary>
		/// <param name="sourceRegion">The source region of the hyperlink.</param>
		/// <param name="target">The target of the hyperlink.</param>
		/// <param name="displayText">The text to be displayed in the <see cref="WorksheetCell"/> on which the hyperlink is placed.</param>
		/// <param name="toolTip">The tooltip of the hyperlink.</param>
		public WorksheetHyperlink(WorksheetRegion sourceRegion, object target, string displayText = null, string toolTip = null)
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull(sourceRegion, "sourceRegion");
			_displayText = displayText;
			_target = target;
			_toolTip = toolTip;

			// As with the cell overload, the region is set first so the workbook check on the
			// target can use the region's worksheet.
			this.SetSourceRegionCore(sourceRegion);

			this.VerifyTarget(target, "target");
		}

		#endregion // Constructor

		#region Internal Constructor

		/// <summary>
		/// Used for links read from a file; when sealed, every public setter throws and the
		/// worksheet is fixed here from the cell rather than by SetWorksheet.
		/// </summary>
		internal WorksheetHyperlink(WorksheetCell sourceCell, string target, string displayText, bool isSealed)
		{
			_displayText = displayText;
			_isSealed = isSealed;
			_target = target;

			this.SetSourceCellCore(sourceCell);
			if (isSealed && sourceCell != null)
				_worksheet = sourceCell.Worksheet;
		}

		#endregion // Internal Constructor

		#region ToString

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
		public override string ToString()
		{
			if (this.DisplayText != null)
				return string.Format("Hyperlink: {0} [{1}]", this.DisplayText, this.TargetAddress);

			return string.Format("Hyperlink: {0}", this.TargetAddress);
		}

		#endregion // ToString

		#region Base Class Overrides

		#region IWorkbookProvider.Workbook

		Workbook IWorkbookProvider.Workbook
		{
			get
			{
				if (this.Worksheet == null)
					return null;

				return this.Worksheet.Workbook;
			}
		} 

		#endregion // IWorkbookProvider.Workbook

		#region IChangeInfoContext.Source

		object IChangeInfoContext.Source
		{
			get { return this; }
		}

		#endregion // IChangeInfoContext.Source 

		#region ISheetProvider.Sheet

		Sheet ISheetProvider.Sheet
		{
			get { return this.Worksheet; }
		}

		#endregion // ISheetProvider.Sheet 

		#endregion // Base Class Overrides

		#region Methods

		// Implemented in WorksheetHyperlink.Xlsx.cs.
		partial void ResolveInvalidTargetLocation();

		#region ApplyToSourceRange

		// We should not change the value of the existing cell, because if we did, this may leave a cell behind if it was cleared.
		// We should only add a value to the cell if the value of the cell is empty.
		private void ApplyToSourceRegion(bool applyCellValue = true, bool applyFormat = true)
		{
			Worksheet worksheet = this.Worksheet;
			if (worksheet == null || worksheet.IsLoading)
				return;

			if (applyCellValue)
			{
				// While detached by SnapshotSourceRegionAddress the live region is null, so the
				// saved address stands in for it; an invalid snapshot means there is nothing to
				// write into.
				WorksheetRegionAddress sourceRangeAddress = _sourceRegion == null
					? _sourceRegionAddressSnapshot
					: _sourceRegion.Address;

				if (sourceRangeAddress.IsValid == false)
					return;

				WorksheetRow startRow = worksheet.Rows[sourceRangeAddress.FirstRowIndex];
				short startColumnIndex = sourceRangeAddress.FirstColumnIndex;

				object currentValue = startRow.GetCellValueRaw(startColumnIndex);
				// An empty cell always takes the link text. A cell that already holds a string is
				// overwritten only when display text is set, so numbers and other values are never
				// replaced.
				if (Utilities.IsNullResolved(currentValue) ||
					(this.DisplayText != null && WorksheetCellBlock.IsStringValue(currentValue)))
				{
					// Only the top left cell of the region gets the text; for a 3 by 2 region only
					// that one cell changes value, though all six get the style.
					startRow.SetCellValue(startColumnIndex, this.DisplayText ?? this.TargetAddress);
				}
			}

			if (applyFormat)
				WorksheetHyperlink.ApplyHyperlinkStyleToRegion(this.SourceRegion);
		}

		internal static void ApplyHyperlinkStyleToRegion(WorksheetRegion region)
		{
			Worksheet worksheet = region.Worksheet;
			if (worksheet.Workbook == null)
				return;

			WorkbookStyleCollection styles = worksheet.Workbook.Styles;

			WorkbookStyle hyperlinkStyle = styles.GetBuiltInStyle(BuiltInStyleType.Hyperlink);
			if (hyperlinkStyle == null)
			{
				// When the workbook has no hyperlink style yet, a clone of the preset one is
				// added, so later calls find it and do not add a duplicate.
				hyperlinkStyle =
					styles.Add(WorkbookStyleCollection.PresetCellStyles.First(s => s.Type == BuiltInStyleType.Hyperlink).Clone(worksheet.Workbook));
			}

			for (int i = region.FirstRow; i <= region.LastRow; i++)
			{
				WorksheetRow row = worksheet.Rows[i];
				for (short j = region.FirstColumnInternal; j <= region.LastColumnInternal; j++)
				{
					row.GetCellFormatInternal(j).Style = hyperlinkStyle;
				}
			}
		}

		#endregion // ApplyToSourceRange

		#region CreateChangeInfo

		/// <summary>
		/// Creates a ChangeInfo for the specified property.
		/// </summary>
		/// <typeparam name="TValue">The strong typed of the property.</typeparam>
		/// <param name="name">The name of the property.</param>
		/// <param name="changeAction">The change action of the property.</param>
		/// <param name="getter">The method which gets the value of the property.</param>
		/// <param name="setter">The method which sets the value of the property.</param>
		/// <param name="setterCore">The core method which sets the value of the property.</param>
		/// <param name="isUndoable">A value indicating whether changes to the property can be undone.</param>
		/// <param name="isTransactional">Gets/sets whether this property should be updated inside a transaction.</param>
		/// <param name="permissionsRequired">Specifies the permissions that are required before the property can be changed.</param>
		/// <returns>A strong typed version of the ChangeInfo class.</returns>
		static ChangeInfo CreateChangeInfo<TValue>(string name, ExcelChangeAction changeAction, Func<WorksheetHyperlink, TValue> getter, Action<WorksheetHyperlink, TValue> setter, Action<WorksheetHyperlink, TValue> setterCore = null,
			bool isUndoable = true, bool isTransactional = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios)
		{
			return new ChangeInfo<WorksheetHyperlink, TValue>(name, changeAction, getter, setter, setterCore, isUndoable, permissionsRequired, isTransactional);
		}

		#endregion  // CreateChangeInfo

		#region CreateChangeInfos

		/// <summary>
		/// Creates the ChangeInfos used to get/set the value of the properties.
		/// </summary>
		/// <returns>An array of <see cref="ChangeInfo"/> objects.</returns>
		static ChangeInfo[] CreateChangeInfos()
		{
			// Slot NextID itself is never filled; the array holds entries 0 through NextID minus
			// one.
			ChangeInfo[] changeInfos = new ChangeInfo[NextID];

			ChangeInfo.PopulateArray(changeInfos, DisplayTextID, CreateChangeInfo<string>("DisplayText", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.DisplayText, (d, v) => d.DisplayText = v, (d, v) => d.SetDisplayTextCore(v), isTransactional: true));

			ChangeInfo.PopulateArray(changeInfos, SourceAddressID, CreateChangeInfo<string>("SourceAddress", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.SourceAddress, (d, v) => d.SourceAddress = v, (d, v) => d.SetSourceAddressCore(v), isTransactional: true));

			ChangeInfo.PopulateArray(changeInfos, SourceCellID, CreateChangeInfo<WorksheetCell>("SourceCell", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.SourceCell, (d, v) => d.SourceCell = v, (d, v) => d.SetSourceCellCore(v), isTransactional: true));

			ChangeInfo.PopulateArray(changeInfos, SourceRegionID, CreateChangeInfo<WorksheetRegion>("SourceRegion", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.SourceRegion, (d, v) => d.SourceRegion = v, (d, v) => d.SetSourceRegionCore(v), isTransactional: true));

			ChangeInfo.PopulateArray(changeInfos, TargetID, CreateChangeInfo<object>("Target", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.Target, (d, v) => d.Target = v));

			ChangeInfo.PopulateArray(changeInfos, ToolTipID, CreateChangeInfo<string>("ToolTip", ExcelChangeAction.WorksheetHyperlink,
				(d) => d.ToolTip, (d, v) => d.ToolTip = v));

			// Visiting never changes a stored value, so the setter does nothing and the entry is
			// not undoable; it exists only to raise a change notification.
			ChangeInfo.PopulateArray(changeInfos, OnVisitedID, CreateChangeInfo<WorksheetHyperlink>("OnVisited", ExcelChangeAction.WorksheetHyperlink,
				(d) => d, (d, v) => { }, isUndoable: false));
			
			return changeInfos;
		}

		#endregion // CreateChangeInfos

		#region GetIsVisitedResolved

		internal bool GetIsVisitedResolved()
		{
			if (this.IsVisited)
				return true;

			// A sealed link cannot store its own visited flag, so its visited state lives in the
			// worksheet's set of visited cells, keyed by the source cell.
			if (this.IsSealed && _sourceCell != null)
			{
				Worksheet worksheet = _sourceCell.Worksheet;
				if (worksheet != null && worksheet.VisitedHyperlinkCells.Contains(_sourceCell))
					return true;
			}
			return false;
		}

		#endregion // GetIsVisitedResolved

		#region GetSourceAddress

		private string GetSourceAddress(WorksheetCell cell)
		{
			// A1 addresses and R1C1 addresses use different formatting flags; with no worksheet
			// the mode falls back to A1.
			if (this.CellReferenceMode == CellReferenceMode.A1)
				return cell.ToString(CellReferenceMode.A1, false, true, true);

			return cell.ToString(CellReferenceMode.R1C1, false, false, false);
		}

		private string GetSourceAddress(WorksheetRegion region)
		{
			if (this.CellReferenceMode == CellReferenceMode.A1)
				return region.ToString(CellReferenceMode.A1, false, true, true);

			return region.ToString(CellReferenceMode.R1C1, false, false, false);
		}

		#endregion // GetSourceAddress

		#region OnVisited

		internal void OnVisited()
		{
			bool needsChangedNotification = false;
			if (this.IsSealed)
			{
				if (_sourceCell != null)
				{
					Worksheet worksheet = _sourceCell.Worksheet;
					if (worksheet != null && worksheet.VisitedHyperlinkCells.Contains(_sourceCell) == false)
					{
						worksheet.VisitedHyperlinkCells.Add(_sourceCell);
						needsChangedNotification = true;
					}
				}
			}
			else

			{
				if (this.IsVisited == false)
				{
					this.IsVisited = true;
					needsChangedNotification = true;
				}
			}

			if (needsChangedNotification)
				((ChangeInfo<WorksheetHyperlink, WorksheetHyperlink>)_ChangeInfos[OnVisitedID]).OnChange(this, this, this);
		}

		#endregion // OnVisited

		#region SetWorksheet

		internal void SetWorksheet(Worksheet value, bool removeStyle = true, bool applyCellValue = true, bool allowSheetToBeNull = false, bool updateSourceRegionAddressSnapshot = true)
		{
			if (value == null && allowSheetToBeNull == false)
				throw new ArgumentNullException("value");

			// The link style is taken off the old cells before the worksheet is dropped;
			// afterwards the range can no longer be reached.
			if (removeStyle && value == null && _worksheet != null)
				this.RemoveStyleFromSourceRange();

			// If the source address was specified as a string, that is the truth. If it is changed, we should respect that.
			// We should not refigure the source range based on it.
			if (_isSourceSpecifiedAsString)
			{
				if (value == null)
				{
					_sourceCell = null;
					_sourceRegion = null;
				}
				else
				{
					_sourceRegion = value.GetRegion(_sourceAddress);
					this.UpdateSourceCellFromRegion();
				}
			}

			// The worksheet is assigned before ApplyToSourceRegion, which does nothing without
			// one.
			_worksheet = value;
			this.ApplyToSourceRegion(applyCellValue, removeStyle);

			if (updateSourceRegionAddressSnapshot)
				this.SnapshotSourceRegionAddress();
		}

		private void RemoveStyleFromSourceRange()
		{
			// Without a live region the saved snapshot address is used, so styles can still be
			// removed while the link is detached.
			Worksheet worksheet = _sourceRegion != null ? _sourceRegion.Worksheet : _worksheet;

			WorksheetRegionAddress sourceRangeRegion = _sourceRegion != null
				? _sourceRegion.Address
				: _sourceRegionAddressSnapshot;
			if (worksheet == null || worksheet.Workbook == null || sourceRangeRegion.IsValid == false)
				return;

			WorkbookStyle normalStyle = worksheet.Workbook.Styles.NormalStyle;

			for (int i = sourceRangeRegion.FirstRowIndex; i <= sourceRangeRegion.LastRowIndex; i++)
			{
				WorksheetRow row = worksheet.Rows[i];
				for (short j = sourceRangeRegion.FirstColumnIndex; j <= sourceRangeRegion.LastColumnIndex; j++)
				{
					row.GetCellFormatInternal(j).Style = normalStyle;
				}
			}
		}

		#endregion // SetWorksheet

		#region RestoreSourceRegionAddress

		internal void RestoreSourceRegionAddress(Worksheet worksheet, WorksheetRegionAddress newAddress)
		{
			// The pending flag is cleared first, so a null worksheet or an invalid address still
			// ends the pending state.
			_isSourceRegionRestorePending = false;

			// If we don't have a worksheet to put this on, we can't use it as a hyperlink.
			if (worksheet == null)
				return;

			if (newAddress.IsValid == false)
				return;

			_sourceRegionAddressSnapshot = newAddress;
			_sourceRegion = newAddress.IsValid
				? worksheet.GetCachedRegion(_sourceRegionAddressSnapshot)
				: null;

			_sourceCell = _sourceRegion != null && _sourceRegion.IsSingleCell
				? worksheet.Rows[_sourceRegionAddressSnapshot.FirstRowIndex].Cells[_sourceRegionAddressSnapshot.FirstColumnIndex]
				: null;

			if (_isSourceSpecifiedAsString && _sourceRegion != null && String.IsNullOrEmpty(_sourceAddress) == false)
			{
				// A string address is rewritten from the restored snapshot so the text follows
				// cells that were moved, not the old location.
				_sourceAddress = _sourceRegionAddressSnapshot.ToString(false, false, worksheet.Workbook.CurrentFormat, CellReferenceMode.A1, null);
			}
		}

		#endregion // RestoreSourceRegionAddress

		#region SetNewSourceRegionAddress

		internal void SetNewSourceRegionAddress(WorksheetRegionAddress newAddress)
		{
			_sourceRegionAddressSnapshot = newAddress;
			// The new address is applied later, on the next SnapshotSourceRegionAddress, which
			// restores it before taking a fresh snapshot.
			_isSourceRegionRestorePending = true;
		}

		#endregion // SetNewSourceRegionAddress

		#region SnapshotSourceRegionAddress

		internal void SnapshotSourceRegionAddress()
		{
			if (_worksheet == null)
				return;

			if (_isSourceRegionRestorePending)
				this.RestoreSourceRegionAddress(_worksheet, _sourceRegionAddressSnapshot);

			// Starts out invalid so a link whose source cannot be found keeps no stale address.
			_sourceRegionAddressSnapshot = WorksheetRegionAddress.InvalidReference;
			if (_sourceRegion != null)
			{
				_sourceRegionAddressSnapshot = _sourceRegion.Address;
			}
			else if (_sourceCell != null)
			{
				_sourceRegionAddressSnapshot = new WorksheetRegionAddress(_sourceCell.Address, _sourceCell.Address);
			}
			else if (_worksheet != null && String.IsNullOrEmpty(_sourceAddress) == false)
			{
				// A string address that fails to parse leaves the snapshot invalid instead of
				// throwing.
				try
				{
					WorksheetRegion temp = _worksheet.GetRegion(_sourceAddress);
					if (temp != null)
					{
						_sourceRegionAddressSnapshot = temp.Address;
					}
				}
				catch (Exception)
				{
				}
			}

			// After the snapshot both live references are dropped; SourceRegion then rebuilds the
			// region from the snapshot while the link is still in the worksheet's collection.
			_sourceRegion = null;
			_sourceCell = null;
		} 

		#endregion // SnapshotSourceRegionAddress

		#region UpdateSourceCellFromRegion

		private void UpdateSourceCellFromRegion()
		{
			WorksheetRegion sourceRange = this.SourceRegion;
			if (sourceRange.IsSingleCell)
			{
				// A live cell that still has a worksheet is kept; a detached or missing one is
				// rebuilt from the region's top left cell.
				if (_sourceCell == null || _sourceCell.Worksheet == null)
					_sourceCell = sourceRange.TopRow.Cells[sourceRange.FirstColumn];
			}
			else
			{
				_sourceCell = null;
			}
		}

		#endregion // UpdateSourceCellFromRegion

		#region VerifyDisplayText

		private void VerifyDisplayText(string displayText, string paramName)
		{
			if (displayText != null && displayText.Length > MaxDisplayTextLength)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DisplayTextTooLongS"), paramName);
		}

		#endregion // VerifyDisplayText

		#region VerifyIsMutable

		private void VerifyIsMutable()
		{
			if (_isSealed)
				throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_HyperlinkSealed"));
		}

		#endregion // VerifyIsMutable

		#region VerifyTarget

		private void VerifyTarget(object target, string paramName)
		{
			if (target == null)
				return;

			// Only a cell, a region, a named reference or a string are accepted as targets; null
			// means no target.
			if (target is WorksheetCell == false &&
				target is WorksheetRegion == false &&
				target is NamedReference == false &&
				target as string == null)
			{
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidTarget"), paramName);
			}

			// The maximum number of characters excel displays for a target file is 2076. 
			if (target as string != null && ((string)target).Length > MaxTargetAddressLength)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TargetTooLong"), paramName);

			// Before the link joins a worksheet, the source cell or region supplies the workbook
			// used to reject targets from another workbook.
			Worksheet worksheet = _worksheet;
			if (worksheet == null)
			{
				if (_sourceCell != null)
					worksheet = _sourceCell.Worksheet;

				else if (_sourceRegion != null)
					worksheet = _sourceRegion.Worksheet;
			}

			if (worksheet != null)
			{
				bool targetFromOtherWorkbook = false;

				NamedReference targetNamedReference = target as NamedReference;
				if (targetNamedReference != null)
					targetFromOtherWorkbook = targetNamedReference.Workbook != worksheet.Workbook;

				else if (target is WorksheetCell)
					targetFromOtherWorkbook = ((WorksheetCell)target).Worksheet != null && ((WorksheetCell)target).Worksheet.Workbook != worksheet.Workbook;
				
				else if (target is WorksheetRegion)
					targetFromOtherWorkbook = ((WorksheetRegion)target).Worksheet != null && ((WorksheetRegion)target).Worksheet.Workbook != worksheet.Workbook;

				if (targetFromOtherWorkbook)
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkTargetFromOtherWorkbook"), paramName);
			}
		}

		#endregion // VerifyTarget

		#region VerifyToolTipText

		private void VerifyToolTipText(string toolTip, string paramName)
		{
			if (toolTip != null && toolTip.Length > MaxToolTipLength)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_ToolTipTooLong"), paramName);
		}

		#endregion // VerifyToolTipText

		#endregion // Methods

		#region Properties

		#region Public Properties

		#region DisplayText

		/// <summary>
		/// Gets or sets the text to be displayed in the <see cref="WorksheetCell"/> on which the <see cref="WorksheetHyperlink"/> is placed.
		/// </summary>
		public string DisplayText
		{
			get { return _displayText; }
			set
			{
				this.VerifyIsMutable();

				// Setting the same text returns early, before the length check and without
				// recording an undoable change.
				if (this.DisplayText == value)
					return;

				this.VerifyDisplayText(value, "value");
				_ChangeInfos[DisplayTextID].UpdateProperty(this, value);
			}
		}

		private void SetDisplayTextCore(string value)
		{
			_displayText = value;

			// Only the cell value is updated here; the style was already applied when the source
			// was set.
			this.ApplyToSourceRegion(true, false);
		}

		#endregion // DisplayText

		#region IsSealed

		/// <summary>
		/// Gets whether the <see cref="WorksheetHyperlink"/> is sealed and cannot be modified.
		/// </summary>
		public bool IsSealed
		{
			get { return _isSealed; }
		}

		#endregion // IsSealed

		#region SourceAddress

		/// <summary>
		/// Gets or sets the address of the first cell or region on which the <see cref="WorksheetHyperlink"/> is placed.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the specified cell/region does not exist, a cell/region will be created there when setting the property, 
		/// otherwise the existing <see cref="WorksheetCell"/> in that location will be displayed as a hyperlink.</p>
		/// <p class="body">Cells which have data or formulas in them can also contain a hyperlink.</p>
		/// </remarks>
		public string SourceAddress
		{
			get
			{
				if (_worksheet != null)
				{
					this.UpdateSourceCellFromRegion();

					if (_sourceCell != null)
						_sourceAddress = GetSourceAddress(_sourceCell);
					else if (_sourceRegion != null)
						_sourceAddress = GetSourceAddress(_sourceRegion);
				}

				return _sourceAddress;
			}
			set
			{
				this.VerifyIsMutable();
				
				// A source set from a cell or region still records a change even when its address
				// text is the same, so the string flag gets set.
				if (_isSourceSpecifiedAsString && this.SourceAddress == value)
					return;

				_ChangeInfos[SourceAddressID].UpdateProperty(this, value);
			}
		}

		private void SetSourceAddressCore(string value)
		{
			// When the text matches the current address, only the mode switches to string; the
			// cached cell and region are cleared so they are parsed again from the text.
			if (this.SourceAddress == value)
			{
				// If the current address is valid, we should set this flag because it just means the address is different now.
				// Also, we should clear the source cell and region again because they are dirty since we set the source.
				_isSourceSpecifiedAsString = true;
				_sourceCell = null;
				_sourceRegion = null;
				return;
			}

			if (_worksheet == null)
			{
				_sourceAddress = value;
				_sourceCell = null;
				_sourceRegion = null;
			}
			else
			{
				// The style is removed from the old range before the new region is parsed, while
				// the old address is still known.
				this.RemoveStyleFromSourceRange();

				WorksheetRegion sourceRegion = _worksheet.GetRegion(value);
				_sourceAddress = value;
				_sourceRegion = sourceRegion;

				// A single cell region also keeps its cell, so SourceCell is not null for one cell
				// addresses.
				if (_sourceRegion.IsSingleCell)
				{
					_sourceCell = _sourceRegion.TopRow.Cells[_sourceRegion.FirstColumn];
				}
				else
				{
					_sourceCell = null;
				}
			}

			_isSourceSpecifiedAsString = true;

			this.ApplyToSourceRegion();
		}

		#endregion // SourceAddress

		#region SourceCell

		/// <summary>
		/// Gets or sets the <see cref="WorksheetCell"/> on which the <see cref="WorksheetHyperlink"/> is placed.
		/// </summary>
		public WorksheetCell SourceCell
		{
			get
			{
				if (_worksheet != null)
					this.UpdateSourceCellFromRegion();

				return _sourceCell;
			}
			set
			{
				this.VerifyIsMutable();

				// A matching cell still passes through when the source was a string, so the mode
				// switches back to cell based.
				if (_isSourceSpecifiedAsString == false && _sourceCell == value)
					return;

				Infragistics.Documents.Core.Utilities.VerifyNotNull(value, "value");
				// Once attached, the source must stay on the same worksheet as the link.
				if (_worksheet != null && value.Worksheet != _worksheet)
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SourceFromOtherWorksheetThanHyperlink"), "value");

				_ChangeInfos[SourceCellID].UpdateProperty(this, value);
			}
		}

		private void SetSourceCellCore(WorksheetCell value)
		{
			if (_sourceCell == value)
			{
				// We should clear this flag when setting the cell value, not when the value is set to the same one.
				_isSourceSpecifiedAsString = false;
				return;
			}

			if (_worksheet != null)
				this.RemoveStyleFromSourceRange();

			_sourceCell = value;
			_sourceAddress = GetSourceAddress(_sourceCell);
			// The region is taken from the cell so region based code such as styling and snapshots
			// works for single cell links too.
			_sourceRegion = _sourceCell.GetCachedRegion();

			_isSourceSpecifiedAsString = false;

			this.ApplyToSourceRegion();
		}

		#endregion // SourceCell

		#region SourceRegion

		/// <summary>
		/// Gets or sets the <see cref="WorksheetRegion"/> on which the <see cref="WorksheetHyperlink"/> is placed.
		/// </summary>
		public WorksheetRegion SourceRegion
		{
			get
			{
				// A detached link that is still in its worksheet's collection returns a region
				// built from the snapshot without storing it, so the live reference stays null
				// until a restore.
				if (_sourceRegion == null && _worksheet != null && _sourceRegionAddressSnapshot.IsValid && _worksheet.Hyperlinks.Contains(this))
					return _worksheet.GetCachedRegion(_sourceRegionAddressSnapshot);

				return _sourceRegion;
			}
			set
			{
				this.VerifyIsMutable();

				if (_isSourceSpecifiedAsString == false && _sourceRegion == value)
					return;

				Infragistics.Documents.Core.Utilities.VerifyNotNull(value, "value");
				if (_worksheet != null && value.Worksheet != _worksheet)
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_SourceFromOtherWorksheetThanHyperlink"), "value");

				_ChangeInfos[SourceRegionID].UpdateProperty(this, value);
			}
		}

		private void SetSourceRegionCore(WorksheetRegion value)
		{
			if (_sourceRegion == value)
			{
				// We should clear this flag when setting the region, not when the value is set to the same one.
				_isSourceSpecifiedAsString = false;
				return;
			}

			if (_worksheet != null)
				this.RemoveStyleFromSourceRange();
			
			_sourceRegion = value;

			_sourceAddress = GetSourceAddress(_sourceRegion);
			this.UpdateSourceCellFromRegion();

			_isSourceSpecifiedAsString = false;

			this.ApplyToSourceRegion();
		}

		#endregion // SourceRegion

		#region Target

		/// <summary>
		/// Gets or sets the target of the <see cref="WorksheetHyperlink"/>.
		/// </summary>
		/// <param name="Target">
		/// <p class="body">Specify a <b>string</b> to for a target with a NamedReference, a URL to a document or webpage or an empty string to specify the same workbook as the address's target.</p>
		/// <p class="body">You can also use a <b>NamedReference</b>, a <b>WorksheetCell</b> or a <b>WorksheetRegion</b> to set a target within the same workbook at these objects locations.</p>
		/// </param>
		/// <remarks>
		/// <p class="body">Valid Targets are WorksheetCells, WorksheetRegions, NamedRefrences, and Urls.</p>
		/// </remarks>
		public object Target
		{
			get
			{
				// A target whose location could not be resolved (WorksheetHyperlink.Xlsx.cs).
				this.ResolveInvalidTargetLocation();

				return _target;
			}
			set
			{
				this.VerifyIsMutable();

				if (_target == value)
					return;

				this.VerifyTarget(value, "value");
				// Setting a target by hand ends any pending repair of an unresolved location.
				this.IsInvalidTargetLocation = false;

				// The last argument of UpdateField is passed as false here.
				_ChangeInfos[TargetID].UpdateField(this, ref _target, value, false);
			}
		}

		#endregion // Target

		#endregion // Public Properties

		#region Public Derived Properties

		/// <summary>
		/// Gets or sets the address of the <see cref="Target"/> of the <see cref="WorksheetHyperlink"/> when the target is a <b>string</b>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Specify a URL to a document or webpage or an empty string to specify the same workbook as the address's target.</p>
		/// <p class="body">You can also use a <b>NamedReference</b>, a <b>WorksheetCell</b> or a <b>WorksheetRegion</b> to set a target within the same workbook at these objects locations.</p>
		/// </remarks>
		public string TargetAddress
		{
			get
			{
				string target = this.Target as string;
				if (target != null)
					return target;

				WorksheetCell targetCell = this.Target as WorksheetCell;
				if (targetCell != null)
					return targetCell.ToString(CellReferenceMode.A1, true, true, true);
				
				WorksheetRegion region = this.Target as WorksheetRegion;
				if (region != null)
					return region.ToString(CellReferenceMode.A1, true, true, true);

				NamedReference name = this.Target as NamedReference;
				if (name != null)
					return name.ToString();

				return null;
			}
			set { this.Target = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="WorksheetCell"/> which is the <see cref="Target"/> of the <see cref="WorksheetHyperlink"/> when the target is a <b>WorksheetCell</b>.
		/// </summary>
		public WorksheetCell TargetCell
		{
			get { return this.Target as WorksheetCell; }
			set { this.Target = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="NamedReference"/> which is the <see cref="Target"/> of the <see cref="WorksheetHyperlink"/> when the target is a <b>NamedReference.</b>
		/// </summary>
		public NamedReference TargetNamedReference
		{
			get { return this.Target as NamedReference; }
			set { this.Target = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="WorksheetRegion"/> which is the <see cref="Target"/> of the <see cref="WorksheetHyperlink"/> when the target is a <b>WorksheetRegion.</b>
		/// </summary>
		public WorksheetRegion TargetRegion
		{
			get { return this.Target as WorksheetRegion; }
			set { this.Target = value; }
		}

		#endregion // Public Derived Properties

		#region Public Internal Properties

		#region ToolTip

		/// <summary>
		/// Gets or sets the tooltip that displays when the mouse pauses over a hyperlink.
		/// </summary>
		public string ToolTip
		{
			get { return _toolTip; }
			set
			{
				this.VerifyIsMutable();
				this.VerifyToolTipText(value, "value");

				// The tooltip has no equality shortcut; every set goes through UpdateField after
				// the length check.
				_ChangeInfos[ToolTipID].UpdateField(this, ref _toolTip, value, false);
			}
		}

		#endregion // ToolTip

		#region Worksheet

		/// <summary>
		/// Returns the worksheet that contains <see cref="WorksheetHyperlink"/>.
		/// </summary>
		public Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion // Worksheet

		#endregion // Public Internal Properties

		#region Internal Properties

		#region CellReferenceMode

		private CellReferenceMode CellReferenceMode
		{
			get
			{
				if (_worksheet != null)
					return _worksheet.CellReferenceMode;

				// With no worksheet, addresses are always formatted in A1 mode.
				return CellReferenceMode.A1;
			}
		}

		#endregion // CellReferenceMode

		#region IsInvalidTargetLocation

		internal bool IsInvalidTargetLocation
		{
			get;
			set;
		}

		#endregion // IsInvalidTargetLocation

		#region IsVisited

		private bool IsVisited
		{
			get;
			set;
		}

		#endregion // IsVisited

		#region SourceRegionAddressSnapshot

		internal WorksheetRegionAddress SourceRegionAddressSnapshot
		{
			get { return _sourceRegionAddressSnapshot; }
		}

		#endregion // SourceRegionAddressSnapshot

		#endregion // Internal Properties

		#endregion // Properties




	}

	#endregion // WorksheetHyperlink class

}
