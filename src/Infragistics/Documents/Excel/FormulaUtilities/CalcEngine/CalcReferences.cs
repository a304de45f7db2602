using System;
using System.Collections.Generic;

using Infragistics.Documents.Excel.CalcEngine;
using System.Collections;

namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
    #region MultiSheetRegionCalcReference Class
	
	/// <summary>
    /// Instanciates a reference that refers to a regions across one to many 
    /// worksheets
	/// </summary>
    internal sealed class MultiSheetRegionCalcReference : RefBase
    {
        #region Nested classes

        private class MultiSheetRegionReferencesCollection : IExcelCalcReferenceCollectionEx
        {
            #region Data Members

            private MultiSheetRegionCalcReference reference;

            #endregion

            #region Constructor

            public MultiSheetRegionReferencesCollection(MultiSheetRegionCalcReference reference)
            {
                this.reference = reference;
            }

            #endregion

            #region IEnumerable<IExcelCalcReference> Members

            public IEnumerator<IExcelCalcReference> GetEnumerator()
            {
                // This is an iterator, so the regions are read lazily as enumeration proceeds.
                foreach (WorksheetRegion region in reference.regionGroup)
                {
                    yield return region.CalcReference;
                }
            }

            #endregion

            #region IEnumerable Members

            IEnumerator IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<IExcelCalcReference>)this).GetEnumerator();
            }

            #endregion
        }

        #endregion // Nested classes

        #region Private Members

        Worksheet firstWorksheetReference;
        Worksheet lastWorksheetReference;
        MultiSheetRegionReferencesCollection references;
        WorksheetRegionAddress regionAddress;
		List<WorksheetRegion> regionGroup;
		ExcelCalcValue value;

		#endregion // Private Members

		#region Constructor

		public MultiSheetRegionCalcReference(Worksheet firstWorksheetReference,
			Worksheet lastWorksheetReference, WorksheetRegionAddress regionAddress)
		{
            this.firstWorksheetReference = firstWorksheetReference;
			this.lastWorksheetReference = lastWorksheetReference;

            this.regionAddress = regionAddress;

			var worksheets = this.firstWorksheetReference.Workbook.Worksheets;
            // Number of sheets in the span, counting both ends: first at index 2 and last at index
            // 4 gives 3. Only the first sheet's workbook is indexed, so the last sheet must be in
            // the same workbook and must not come before the first.
            int sheetCount = this.lastWorksheetReference.Index - this.firstWorksheetReference.Index + 1;

			this.regionGroup = new List<WorksheetRegion>(sheetCount);
            ArrayProxy[] arrayProxies = new ArrayProxy[sheetCount];

			// sheetIndex walks workbook positions while arrayIndex counts from zero, so
			// regionGroup and arrayProxies stay in the same sheet order.
			for (int sheetIndex = this.firstWorksheetReference.Index, arrayIndex = 0; sheetIndex <= this.lastWorksheetReference.Index;
				sheetIndex++, arrayIndex++)
			{
				var currentWorksheet = worksheets[sheetIndex];

				WorksheetRegion region = currentWorksheet.GetCachedRegion(regionAddress);
				this.regionGroup.Add(region);

				// The proxies are built once here and wrapped in a single value, which
				// ValueInternal returns on every read.
				arrayProxies[arrayIndex] = new RegionCalcReference.RegionArrayProxy(region);
			}

            // Create the value for the reference
			//
            this.value = new ExcelCalcValue(arrayProxies);
            // The collection reads regionGroup through this owner on each enumeration, so it must
            // be created after the list is filled.
            this.references = new MultiSheetRegionReferencesCollection(this);
        }

		#endregion // Constructor

		#region Base class overrides

		#region ColumnIndex

		/// <summary>
		/// Returns the zero based index of the first column for this reference.
		/// </summary>
		public sealed override short ColumnIndex
		{
            get { return this.regionAddress.FirstColumnIndex; }
		}

		#endregion // ColumnIndex

		#region ContainsReference

		/// <summary>
		/// Determines if this reference is, or contains, the specified reference.
		/// </summary>
		/// <param name="inReference">The reference to search.</param>
		/// <returns>True if this reference is or contains the specified reference.</returns>
		public sealed override bool ContainsReference( IExcelCalcReference inReference )
		{
			IList<WorksheetRegion> coll = CalcUtilities.GetRegionGroup(inReference);

			int count = coll.Count;

			for (int i = 0; i < count; i++)
			{
				WorksheetRegion region = coll[i];

                // Regions on sheets outside the span are skipped, not treated as a mismatch.
                if (region.Worksheet.Index < this.firstWorksheetReference.Index ||
                    this.lastWorksheetReference.Index < region.Worksheet.Index)
                    continue;

                // A partial overlap on any one sheet is enough to return true. An empty group
                // returns false.
                if (region.Address.IntersectsWith(this.regionAddress))
					return true;
			}

			return false;
		}
		#endregion // ContainsReference

		#region Context
		/// <summary>
		/// Returns a list of <see cref="WorksheetRegion">WorksheetRegion</see> instances
		/// for each of the worksheets in this reference.
		/// </summary>
        public override object Context
		{
			get
			{
				// The live list is returned, not a copy, so changes made by a caller show up in
				// this reference.
				return this.regionGroup;
			}
		}
		#endregion // Context

		#region ElementName

		/// <summary>
		/// Returns the element reference text (i.e. "Sheet1:Sheet2!A1:B3").
		/// </summary>
		public sealed override string ElementName
		{
			get
			{
				return Utilities.CreateReferenceString(
					null,
                    this.firstWorksheetReference.Name,
                    this.lastWorksheetReference.Name) + this.regionAddress.ToString(false, false, this.firstWorksheetReference.CurrentFormat, CellReferenceMode.A1, null);
			}
		}
		#endregion // ElementName

		#region EqualsReferenceHelper

		/// <summary>
		/// See base class.
		/// </summary>
		/// <param name="resolvedReference"></param>
		/// <returns></returns>
		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
			MultiSheetRegionCalcReference otherReference = resolvedReference as MultiSheetRegionCalcReference;

			if ( null == otherReference )
				return false;

			if (this.firstWorksheetReference == otherReference.firstWorksheetReference &&
                this.lastWorksheetReference == otherReference.lastWorksheetReference)
                return this.regionAddress.Equals(otherReference.regionAddress);

            return false;
		}
		#endregion // EqualsReferenceHelper

		#region GetHashCode

		/// <summary>
		/// See base class.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
            // The << operator binds tighter than ^, so this is first ^ (last << 1) ^ (address << 2).
            // The shifts stop a swapped first and last sheet from giving the same hash. The region
            // address's hash matches the address comparison in
            // EqualsReferenceHelper.
            return this.firstWorksheetReference.GetHashCode() ^
                this.lastWorksheetReference.GetHashCode() << 1 ^
                this.regionAddress.GetHashCode() << 2;
		}
		#endregion // GetHashCode

		#region GetRegionGroup

		/// <summary>
		/// Returns the <see cref="WorksheetRegion"></see> instances of this reference, one for each worksheet.
		/// </summary>
		public sealed override IList<WorksheetRegion> GetRegionGroup()
		{
			return this.regionGroup;
		}
		#endregion // GetRegionGroup 
        
		#region IsEnumerable

		/// <summary>
		/// Indicates whether this reference represents multiple references or one reference
		/// </summary>
		/// <value>Will return true if this reference represents more than one reference</value>
		public sealed override bool IsEnumerable
		{
			get { return true; }
		}

		#endregion // IsEnumerable

		#region IsSubsetReference
		/// <summary>
		/// Determines if this reference is contained by, or a subset of, the specified reference.
		/// </summary>
		/// <param name="inReference">The reference to search.</param>
		/// <returns>True if this reference is contained by or a subset of the specified reference.</returns>
		public sealed override bool IsSubsetReference( IExcelCalcReference inReference )
		{
			IList<WorksheetRegion> coll = CalcUtilities.GetRegionGroup(inReference);

			int count = coll.Count;

			for (int i = 0; i < count; i++)
			{
				WorksheetRegion region = coll[i];

                // Every region of inReference must sit on a sheet inside the span, or the whole
                // test fails.
                if (region.Worksheet.Index < this.firstWorksheetReference.Index ||
                    this.lastWorksheetReference.Index < region.Worksheet.Index)
                    return false;

                // The test passes only if each region of inReference covers this block on its
                // sheet. An empty group returns true.
                if (region.Address.Contains(this.regionAddress))
					continue;

                return false;
			}

			return true;
		}
		#endregion // IsSubsetReference

		#region References
        /// <summary>
        /// Gets the collection of references (columns, rows, regions) that make up this reference.
        /// </summary>
        public sealed override IExcelCalcReferenceCollectionEx References
        {
            get { return this.references; }
        }

		#endregion // References

		#region Row

		/// <summary>
		/// Returns the first row of this reference on the first worksheet.
		/// </summary>
		public sealed override WorksheetRow Row
		{
            // Only the first worksheet is used. The other sheets in the span are ignored here.
            get { return this.firstWorksheetReference.Rows[this.regionAddress.FirstRowIndex]; }
		}
		#endregion // Row


		#region ValueInternal
		protected sealed override ExcelCalcValue ValueInternal
		{

			get
			{
				return this.value;
			}
		}
		#endregion // ValueInternal

		#endregion // Base class overrides
	}

	#endregion //MultiSheetRegionCalcReference Class

    #region NamedCalcReferenceBase Class

    /// <summary>
    /// The base calc reference class for defined names.
    /// </summary>
    internal abstract class NamedCalcReferenceBase : RefBase
    {
        #region Base class overrides

        public sealed override short ColumnIndex
        {
            get
            {
                // -1 means a defined name has no column of its own.
                return -1;
            }
        }

        public sealed override bool IsNamedReference
        {
            get
            {
                return true;
            }
        }

        public sealed override WorksheetRow Row
        {
            get
            {
                // A defined name has no row, so null is returned rather than a row on some sheet.
                return null;
            }
        }

        #endregion
    }

    #endregion

    #region NamedCalcReferenceUnconnected Class

    /// <summary>
    /// The class that wraps a reference that is defined as a name in the workbook, but
    /// which hasn't been connected to an actual reference class instance yet.
    /// </summary>
    internal class NamedCalcReferenceUnconnected : NamedCalcReferenceBase
    {
        #region NamedCalcReferenceUnconnected()

        public NamedCalcReferenceUnconnected(NamedReferenceUnconnected namedReference)
        {
            this._namedReference = namedReference;
        }

        #endregion

        #region Private Members

        private NamedReferenceUnconnected _namedReference;

        #endregion

        #region Base class overrides

        #region ContainsReference

        public sealed override bool ContainsReference(IExcelCalcReference inReference)
        {
            // An unconnected name has no cells to overlap, so containment reduces to equality.
            return this.Equals(inReference);
        }

        #endregion

        #region Context

        /// <summary>
        /// Returns the unconnected name object.
        /// </summary>
        public override object Context
        {
            get
            {
                return this._namedReference;
            }
        }

        #endregion

        #region ElementName

        public sealed override string ElementName
        {
            get
            {
                return this._namedReference.ToString();
            }
        }

        #endregion

        #region EqualsReferenceHelper

        /// <summary>
        /// See base class.
        /// </summary>
        /// <param name="resolvedReference"></param>
        /// <returns></returns>
        protected override bool EqualsReferenceHelper(IExcelCalcReference resolvedReference)
        {
            NamedCalcReferenceUnconnected other =
				resolvedReference as NamedCalcReferenceUnconnected;

            if (other == null)
                return false;

            // Two unconnected references match only when their wrapped name objects are equal,
            // whichever wrapper holds them.
            return this._namedReference.Equals(other._namedReference);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// See base class.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
			return this._namedReference.GetHashCode();
        }
        #endregion

        #region IsSubsetReference

        public sealed override bool IsSubsetReference(IExcelCalcReference inReference)
        {
            // As with ContainsReference, a name with no target can only be a subset of itself.
            return this.Equals(inReference);
        }

        #endregion

        #region ValueInternal

        protected sealed override ExcelCalcValue ValueInternal
        {
            get
            {
                // Every read yields a new #NAME? error value, because the name has no target to
                // evaluate.
                return new ExcelCalcValue(ExcelCalcErrorValue.NameError);
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region RegionCalcReference Class

    
    /// <summary>
    /// A calc reference to a single worksheet region.
    /// </summary>
    internal sealed class RegionCalcReference : RegionCalcReferenceBase
	{
		#region Nested Types

		/// <summary>
		/// A simple cell array implementation that exposes the values of a region.
		/// </summary>
		internal class RegionArrayProxy : RegionArrayProxyBase
		{
            private WorksheetRegion region;

            public RegionArrayProxy(WorksheetRegion region)
            {
                this.region = region;
            }

            public override WorksheetRegion Region
            {
                get { return this.region; }
            }
		}
		#endregion // Nested Types
		
		#region Constructor
		public RegionCalcReference( WorksheetRegion region )
		{
			this.regionArrayProxy = new RegionArrayProxy(region);
			// The hash is taken once from the region, so it stays fixed for the life of this
			// reference.
			this.cachedHashCode = region.GetHashCode();
		}
		#endregion //Constructor

		#region Private/Internal Variables

        private int                     cachedHashCode;
		private RegionArrayProxy		regionArrayProxy;
		
		#endregion // Private/Internal Variables

        internal override bool ContainsColumnsOverride(short firstColumn, short lastColumn)
        {
            // The test is delegated to the region's address, so it checks columns only and ignores
            // rows.
            return this.Region.Address.ContainsColumns(firstColumn, lastColumn);
        }

        #region Base Overrides

        #region ElementName

        /// <summary>
		/// Returns the element reference text (i.e. "A1", "$A1:F$1", etc.).
		/// </summary>
		public sealed override string ElementName
		{
			get
			{
				return this.regionArrayProxy.Region.ToString(CellReferenceMode.A1, true);
			}
		}

#endregion // ElementName

		#region IntersectsWithColumnsOverride

		/// <summary>
        /// Returns true if the reference intersects with the specified columns.
		/// </summary>
        /// <param name="firstColumn">The zero based index of the first column to test.</param>
        /// <param name="lastColumn">The zero based index of the last column to test.</param>
		internal override bool IntersectsWithColumnsOverride(short firstColumn, short lastColumn)
		{
            return this.Region.Address.IntersectsWithColumns(firstColumn, lastColumn);
        }

		#endregion // IntersectsWithColumnsOverride

		#region EqualsReferenceHelper

		/// <summary>
		/// See base class.
		/// </summary>
		/// <param name="resolvedReference"></param>
		/// <returns></returns>
		protected override bool EqualsReferenceHelper( IExcelCalcReference resolvedReference )
		{
            RegionCalcReference other = resolvedReference as RegionCalcReference;

            if (other == null)
				return false;

            // Regions are compared with ==, so equality depends on WorksheetRegion's own operator
            // and matches the cached region hash.
            return this.Region == other.Region;
		}
		#endregion // EqualsReferenceHelper

		#region GetHashCode

		/// <summary>
		/// See base class.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
            return this.cachedHashCode;
		}
		#endregion // GetHashCode

		#region ValueInternal
		protected sealed override ExcelCalcValue ValueInternal
		{
			get
			{
                // Each read wraps the same proxy in a new value, so values seen by callers reflect
                // the region's current cells.
                return new ExcelCalcValue(this.regionArrayProxy);
			}
		}
		#endregion // ValueInternal

		#endregion // Base Overrides

		#region Public Properties

		#region Region
		/// <summary>
		/// Gets the region that this reference refers to.
		/// </summary>
		public override WorksheetRegion Region
		{
			get
			{
				return this.regionArrayProxy.Region;
			}
		}
		#endregion //Region

		#endregion // Public Properties 
	}	
	#endregion //RegionCalcReference Class	
}
