/*
 * Abstract base for conditional formats that carry their own differential cell format and a
 * numeric cached value. CellFormat and CellFormatData are created lazily from the owning workbook,
 * so both stay null while Workbook is null. The cached value is reset to NaN whenever a cell in
 * the format's regions changes or the format is removed. InitializeFrom copies the source's format
 * data into this instance's workbook.
 */
using System.Collections.Generic;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Base class for the <see cref="IConditionalFormat"/> members.
	/// </summary>
	public abstract class ConditionalFormatBase : ConditionBase, IWorksheetCellFormatProxyOwner
	{
		#region Member Variables
		private ConditionalFormatOwnedFormatProxy _cellFormatProxy;
		private WorksheetCellFormatData _cellFormatData;
		/// <summary>
		/// NaN means no value is cached; DirtyCachedValues restores this state.
		/// </summary>
		private double _cachedValue = double.NaN;
		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		protected ConditionalFormatBase() { }

		/// <summary>
		/// Regions and condition type are handed to ConditionBase unchanged.
		/// </summary>
		internal ConditionalFormatBase( IList<WorksheetRegion> regions, FormatConditionType conditionType )
			: base( regions, conditionType )
		{
		}			
		#endregion //Constructor

		#region Base method override

		#region OnCellInRegionChanged
		internal override void OnCellInRegionChanged()
		{
			this.DirtyCachedValues();
		} 
		#endregion //OnCellInRegionChanged

		#region OnRemoved
		/// <summary>
		/// The base removal runs before the cache is cleared, so the cached value is NaN once
		/// removal finishes.
		/// </summary>
		internal override void OnRemoved()
		{
			base.OnRemoved();
			this.DirtyCachedValues();
		}
		#endregion //OnRemoved 

		#endregion //Base method override

		#region Properties

		#region Public Properties

		#region CellFormat
		/// <summary>
		/// Gets the <see cref="IWorksheetCellFormat"/> that is used to format the cells that meet the criteria specified by this <see cref="IConditionalFormat"/>.
		/// </summary>
		/// <value>Specifies the formatting that is used to format the cells that meets the criteria defined by this <see cref="IConditionalFormat"/>.</value>
		public IWorksheetCellFormat CellFormat
		{
			get
			{
				// Created on first access only. If Workbook is null, null is returned and nothing
				// is stored, so a later call tries again.
				if ( _cellFormatProxy == null )
				{
					Workbook wb = this.Workbook;
					if ( wb != null )
						_cellFormatProxy = new ConditionalFormatOwnedFormatProxy( wb.DifferentialCellFormats, this );
				}

				return _cellFormatProxy;
			}
		} 
		#endregion //CellFormat	
	
		#endregion //Public Properties

		#region Internal Properties

		#region CachedValue
		internal double CachedValue
		{
			get
			{
				return _cachedValue;
			}
			set
			{
				_cachedValue = value;
			}
		}
		#endregion //CachedValue

		#region CellFormatData
		internal WorksheetCellFormatData CellFormatData
		{
			get
			{
				// The same lazy pattern applies: the differential format data is created only when
				// a workbook exists. Use HasCellFormatData to check for it without creating it.
				if ( _cellFormatData == null && null != this.Workbook )
					_cellFormatData = this.Workbook.CreateNewWorksheetCellFormatInternal( WorksheetCellFormatType.DifferentialFormat );
				return _cellFormatData;
			}
			set
			{
				_cellFormatData = value;
			}
		}

		#endregion //CellFormatData

		#region HasCellFormatData
		/// <summary>
		/// Reads the field directly, so unlike CellFormatData it never creates format data.
		/// </summary>
		internal bool HasCellFormatData
		{
			get
			{
				return null != _cellFormatData;
			}
		}

		#endregion //HasCellFormatData

		#endregion //Internal Properties	

		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region DirtyCachedValues
		internal override void DirtyCachedValues()
		{
			_cachedValue = double.NaN;
		}
		#endregion //DirtyCachedValues

		#region InitializeFrom
		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			// The source must be a ConditionalFormatBase, because s is dereferenced without a
			// check.
			ConditionalFormatBase s = source as ConditionalFormatBase;

			// When the source has no format data, this instance keeps whatever data it already
			// had. The clone is made against this workbook.
			if ( s._cellFormatData != null )
				_cellFormatData = s._cellFormatData.CloneInternal( this.Workbook, keepSourceFormatting );
		}
		#endregion //InitializeFrom

		#endregion //Internal Methods

		#endregion //Methods	
	
		#region IWorksheetCellFormatProxyOwner Members

		/// <summary>
		/// Returning null means no neighbouring format is used to resolve borders.
		/// </summary>
		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution( WorksheetCellFormatProxy sender, CellFormatValue borderValue )
		{
			return null;
		}

		/// <summary>
		/// Value-change notifications from the proxy have no effect on this owner.
		/// </summary>
		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged( WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options )
		{
			// default implementation does nothing
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging( WorksheetCellFormatProxy sender, CellFormatValue values )
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions( WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions )
		{
		}

		#endregion
	}
}
