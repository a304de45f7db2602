using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Contains options specific to the parent <see cref="Workbook"/> object.
	/// </summary>
	/// <remarks>
	/// <p class="body">This object has the following options that can be set: <see cref="BoundsInTwips"/>, <see cref="FirstVisibleTabIndex"/>, <see cref="Minimized"/>. Properties not specifically listed here are inherited from <see cref="WindowOptions"/>.</p> 
	/// </remarks>
	/// <seealso cref="Workbook.WindowOptions"/>
	/// <seealso cref="WorkbookWindowOptions"/>
	/// <seealso cref="WorksheetWindowOptions"/>
	/// <seealso cref="WindowOptions"/>
	public class WorkbookWindowOptions : WindowOptions
	{
		#region Constants
		/// <summary>
		/// These IDs index _ChangeInfos, so their values must match the entry order in
		/// CreateChangeInfos.
		/// </summary>
		private const int BoundsInTwipsID = 0;
		private const int FirstVisibleTabIndexID = 1;
		private const int MinimizedID = 2;
		/// <summary>
		/// One past the last ID used in this class.
		/// </summary>
		private const int NextID = 3;
		#endregion //Constants

		#region Member Variables

		private int firstVisibleTabIndex;
		private bool minimized;
		private int selectedSheetIndex;
		/// <summary>
		/// Default bounds in twips (1440 per inch) are origin 1000,1000 and size 15000 by 10000,
		/// about 10.4 by 6.9 inches. Reset assigns the same rectangle, so keep the two in step.
		/// </summary>
		private System.Drawing.Rectangle boundsInTwips = new System.Drawing.Rectangle(1000, 1000, 15000 , 10000);

		#endregion //Member Variables

		#region Constructor
		internal WorkbookWindowOptions(Workbook workbook)
			: base(workbook)
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		internal override bool AllowNullSelectedSheet
		{
			// A null selected sheet is allowed only while the workbook has no sheets.
			get { return this.Workbook.Sheets.Count == 0; }
		}

		internal override DisplayOptionsBase GetDisplayOptionsForSheet(Sheet sheet)
		{
			return sheet.DisplayOptionsInternal;
		}

		/// <summary>
		/// Resets all properties on the instance to their default values;
		/// </summary>
		public override void Reset()
		{
			this.boundsInTwips = new System.Drawing.Rectangle(1000, 1000, 15000, 10000);
			this.firstVisibleTabIndex = 0;
			this.minimized = false;
			this.selectedSheetIndex = 0;

			base.Reset();
		}

		internal override void ResetSelection()
		{
			// When we reset the selection of the window options, we need to update the 
			// flag of what sheet is selected.
			//
			foreach (Sheet sheet in this.Workbook.Sheets)
				sheet.IsTabSelected = sheet == this.SelectedSheet;
		}

		#endregion //Base Class Overrides

		#region Properties

		/// <summary>
		/// Bounds of the workbook in twips.
		/// </summary>
		public System.Drawing.Rectangle BoundsInTwips 
		{ 
			get { return this.boundsInTwips; } 
			set
			{
				// An unchanged value returns early, skipping both validation and the change info
				// update.
				if (boundsInTwips != value)
				{
					// Only width and height are checked, so a negative X or Y is accepted.
					if (value.Width < 0 || value.Height < 0)
						throw new ArgumentException(Utilities.GetString("LE_ArgumentException_WidthHeightWindowBounds"), "value");

					_ChangeInfos[WorkbookWindowOptions.BoundsInTwipsID].UpdateField(
						this, ref this.boundsInTwips, value);
				}
			} 
		}

		/// <summary>
		/// The zero-based index of the first tab displayed in the tab bar. May be affected by tab bar scrolling. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The zero-based index of the first tab displayed in the bar of sheet tabs along the bottom of the window. This attribute may be affected by tab bar scrolling. For example, if a workbook contains 10 worksheets and the first tab in the tab bar is Sheet5, the fTabsVisible attribute would have the value 4 (corresponding to the sheet tab index counting from zero).</p> 
		/// </remarks>
		public int FirstVisibleTabIndex
		{
			get { return this.firstVisibleTabIndex; }
			set
			{
				if (this.firstVisibleTabIndex != value)
				{
					// Only the lower bound is checked here; there is no check against the sheet
					// count.
					if (value < 0)
						throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_FirstVisibleTabIndex"));

					_ChangeInfos[WorkbookWindowOptions.FirstVisibleTabIndexID].UpdateField(
						this, ref this.firstVisibleTabIndex, value);
				}
			}
		}

		/// <summary>
		/// Returns or sets whether the workbook window is minimized.
		/// </summary>
		/// <remarks>
		/// <p class="body">If true, the workbook window is minimized. <see cref="VisibleState"/> and Minimized are set independently.</p> 
		/// </remarks>
		public bool Minimized
		{
			get { return this.minimized; }
			set
			{
				if (value != this.minimized)
				{
					_ChangeInfos[WorkbookWindowOptions.MinimizedID].UpdateField(
						this, ref this.minimized, value);
				}
			}
		}

		internal int SelectedSheetIndex
		{
			get { return this.selectedSheetIndex; }
			// Unlike the public properties, this setter has no validation and bypasses the change
			// infos.
			set { this.selectedSheetIndex = value; }
		}

		#region _ChangeInfos

		/// <summary>
		/// Built once per type and shared by every instance.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos = CreateChangeInfos();

		private static ChangeInfo CreateChangeInfo<TValue>(string name,
			Func<WorkbookWindowOptions, TValue> getter, Action<WorkbookWindowOptions, TValue> setter,
			Action<WorkbookWindowOptions, TValue> setterCore = null, bool isUndoable = false,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
		{
			return new ChangeInfo<WorkbookWindowOptions, TValue>(name, ExcelChangeAction.WindowOptions, getter, setter, setterCore, isUndoable, permissionsRequired);
		}

		private static ChangeInfo[] CreateChangeInfos()
		{
			// None of these changes is undoable, and none needs worksheet permissions.
			var changeInfos = new ChangeInfo[]
			{
				CreateChangeInfo("BoundsInTwips",
					d=>d.BoundsInTwips,
					(d,v)=>d.BoundsInTwips = v,
					isUndoable: false,
					permissionsRequired: WorksheetPermissions.None),
				CreateChangeInfo("FirstVisibleTabIndex",
					d=>d.FirstVisibleTabIndex,
					(d,v)=>d.FirstVisibleTabIndex = v,
					isUndoable: false,
					permissionsRequired: WorksheetPermissions.None),
				CreateChangeInfo("Minimized",
					d=>d.Minimized,
					(d,v)=>d.Minimized = v,
					isUndoable: false,
					permissionsRequired: WorksheetPermissions.None),
			};

			return changeInfos;
		}
		#endregion //_ChangeInfos

		#endregion //Properties
	}
}
