/*
 * Keeps a worksheet's hyperlinks in an ordered list and sends each add, remove and clear through
 * change records whose setters reverse the change. Insert and RemoveAtHelper are the two paths
 * that change membership. Both call OnBeforeChange, change the list, attach or detach the link
 * with SetWorksheet, then call OnChangeProcessed and, for a non-null before result, OnAfterChange.
 * The static _ChangeInfos array is built once and maps the Add, Remove and Shift ids to records
 * whose setters are UndoAdd, UndoRemove and ShiftChangeContext.Undo. PerformShift moves or drops
 * links when cells shift and records a single Shift change; undoing that records the inverse
 * shift. Each link carries an address snapshot: removal saves it, and undo inserts put it back.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;

#endregion // Using directives

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A collection of <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlinks</see>.
	/// </summary>
	/// <seealso cref="Infragistics.Documents.Excel.WorksheetHyperlink.Remove">WorksheetHyperlink.Remove Method</seealso>
	/// <seealso cref="Infragistics.Documents.Excel.Worksheet.Hyperlinks">Worksheet.Hyperlinks Property</seealso>
	public sealed class WorksheetHyperlinkCollection : ICollection<WorksheetHyperlink>
	{
		#region Constants

		/// <summary>
		/// These are slots in _ChangeInfos: AddID, RemoveID and ShiftID are slots 0 to 2, and
		/// NextID equals the array length of three.
		/// </summary>
		private const int AddID = 0;
		private const int RemoveID = 1;
		private const int ShiftID = 2;
		private const int NextID = 3;

		#endregion // Constants

		#region Static Fields

		/// <summary>
		/// Each record is shared by every collection instance, so the setters read the collection
		/// from the context they receive, never from the record.
		/// </summary>
		private static readonly ChangeInfo[] _ChangeInfos;

		#endregion  // Static Fields

		#region Static Constructor

		static WorksheetHyperlinkCollection()
		{
			_ChangeInfos = CreateChangeInfos();
		}

		#endregion  // Static Constructor

		#region Member Variables

		/// <summary>
		/// Order matters because add and remove contexts store a link's index, which UndoRemove
		/// uses to put the link back in the same place.
		/// </summary>
		private readonly List<WorksheetHyperlink> _hyperlinks;
		/// <summary>
		/// Owning sheet; Insert rejects links whose source cell or region sits on any other
		/// worksheet.
		/// </summary>
		private readonly Worksheet _worksheet;

		#endregion  // Member Variables

		#region Constructor

		internal WorksheetHyperlinkCollection(Worksheet worksheet)
		{
			_hyperlinks = new List<WorksheetHyperlink>();
			_worksheet = worksheet;
		}

		#endregion  // Constructor

		#region Properties

		#region PublicProperties

		#region Count

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <seealso cref="WorksheetHyperlinkCollection.this[int]"/>
		public int Count { get { return _hyperlinks.Count; } }

		#endregion  // Count

		#region this[int]

		/// <summary>
		/// Gets the <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> at the specified index.
		/// </summary>
		public WorksheetHyperlink this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1; with three links, index 3 throws.
				if (index < 0 || this.Count <= index)
					throw Utilities.CreateArgumentOutOfRangeException(
						"index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex")
					);

				return _hyperlinks[index];
			}
		}

		#endregion  // this[int]

		#endregion  // PublicProperties

		#region InterfaceImplementations

		#region ICollection<WorksheetHyperlink>

		void ICollection<WorksheetHyperlink>.CopyTo(WorksheetHyperlink[] array, int arrayIndex)
		{
			// Delegates to List.CopyTo, which throws when the array is too small from arrayIndex
			// on.
			_hyperlinks.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Reports writable so callers using the interface can reach Add, Remove and Clear.
		/// </summary>
		bool ICollection<WorksheetHyperlink>.IsReadOnly { get { return false; } }

		#endregion  // ICollection<WorksheetHyperlink>

		#region IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion  // IEnumerable

		#endregion  // InterfaceImplementations

		#endregion  // Properties

		#region Methods

		#region Public Methods

		#region Add(WorksheetHyperlink)

		/// <summary>
		/// Adds the specified <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> to the end of this collection.
		/// </summary>
		/// <param name="hyperlink">A valid WorksheetHyperlink object.</param>
		/// <exception cref="InvalidOperationException"><paramref name="hyperlink"/> already belongs to a collection.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="hyperlink"/> is null.</exception>
		/// <seealso cref="WorksheetHyperlinkCollection.Insert(int, WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.Remove(WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlink"/>
		public void Add(WorksheetHyperlink hyperlink)
		{
			// Appending is an insert at index Count, which Insert's range check (index <= Count)
			// accepts, so validation and the Add change record are the same as for Insert.
			this.Insert(this.Count, hyperlink);
		}

		#endregion // Add(WorksheetHyperlink)

		#region Clear

		/// <summary>
		/// Clears the collection of <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> objects.
		/// </summary>
		/// <seealso cref="WorksheetHyperlinkCollection.Remove(WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.RemoveAt(int)"/>
		public void Clear()
		{
            // A transaction is opened only when there is something to remove; for an empty
            // collection the handle is null and the end call below does nothing.
            object transactionalChangeHandle = (this._hyperlinks.Count != 0)
                ? this.OnTransactionalChangeBegin(ExcelChangeAction.ClearHyperlinks)
                : null;

            // Remove items from the end of our list.
            //
			for (int i = _hyperlinks.Count - 1; i >= 0; i--)
                this.RemoveAtHelper(i);

            // Closes the transaction opened above, and only when its handle is non-null.
            this.OnTransactionalChangeEnd(transactionalChangeHandle);
		}

		#endregion // Clear

		#region Contains

		/// <summary>
		/// Determines if the collection contains the specifed <see cref="WorksheetHyperlink"/> object.
		/// </summary>
		/// <param name="hyperlink">A valid WorksheetHyperlink object.</param>
		/// <returns><b>True</b> if the collection contains the specified WorksheetHyperlink object.</returns>
		public bool Contains(WorksheetHyperlink hyperlink)
		{
			// Uses List.Contains, so a null argument just returns false.
			return _hyperlinks.Contains(hyperlink);
		}

		#endregion // Contains

		#region GetEnumerator

		/// <summary>
		/// Returns an IEnumerator object that contains all the <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> objects in this collection.
		/// </summary>
		/// <returns>IEnumerator object.</returns>
		public IEnumerator<WorksheetHyperlink> GetEnumerator()
		{
			// The List enumerator throws if the list changes during enumeration, so callers must
			// not add or remove links while iterating.
			return _hyperlinks.GetEnumerator();
		} 

		#endregion // GetEnumerator

		#region Insert

		/// <summary>
		/// Inserts the specifed <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> object at the given index.
		/// </summary>
		/// <param name="index">The zero-based index where the hyperlink should be inserted.</param>
		/// <param name="hyperlink">A valid WorksheetHyperlink object.</param>
		/// <exception cref="ArgumentNullException"><paramref name="hyperlink"/> is null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.-or-</para>
		/// <para><paramref name="index"/> is greater than <see cref="WorksheetHyperlinkCollection.Count">Count</see>.</para>
		/// </exception>
		/// <see cref="WorksheetHyperlinkCollection.Add(WorksheetHyperlink)"/>
		/// <see cref="WorksheetHyperlinkCollection.Remove(WorksheetHyperlink)"/>
		/// <see cref="WorksheetHyperlink"/>
		public void Insert(int index, WorksheetHyperlink hyperlink)
		{
			// Public inserts are never undo inserts, so SetWorksheet is asked to refresh the
			// link's address snapshot.
			this.Insert(index, hyperlink, false);
		} 

		#endregion // Insert

		#region Remove

		/// <summary>
		/// Removes the specified <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> from the workbook.
		/// </summary>
		/// <param name="hyperlink">A valid WorksheetHyperlink object.</param>
		/// <returns><b>True</b> if the hyperlink was removed from the collection.</returns>
		/// <seealso cref="WorksheetHyperlinkCollection.Add(WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.Insert(int, WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.RemoveAt(int)"/>
		public bool Remove(WorksheetHyperlink hyperlink)
		{
			// A linear search; a link that is not present, null included, returns false and
			// records no change.
			int index = _hyperlinks.IndexOf(hyperlink);

			if(index < 0)
				return false;

			// No range check is needed because the index came from IndexOf.
			this.RemoveAtHelper(index);
			return true;
		} 

		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// <para>Removes the <see cref="Infragistics.Documents.Excel.WorksheetHyperlink">WorksheetHyperlink</see> from the specified zero-based index.</para>
		/// </summary>
		/// <param name="index">A zero-based integer index.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <para><paramref name="index"/> is less than zero.-or-</para>
		/// <para><paramref name="index"/> is equal to or greater than <see cref="WorksheetHyperlinkCollection.Count">Count</see>.</para>
		/// </exception>
		/// <seealso cref="WorksheetHyperlinkCollection.Add(WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.Insert(int, WorksheetHyperlink)"/>
		/// <seealso cref="WorksheetHyperlinkCollection.Remove(WorksheetHyperlink)"/>
		public void RemoveAt(int index)
		{
			// Same range as the indexer; RemoveAtHelper itself does no checking.
			if (index < 0 || this.Count <= index)
				throw Utilities.CreateArgumentOutOfRangeException(
					"index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex")
				);

			this.RemoveAtHelper(index);
		} 

		#endregion // RemoveAt

		#endregion // Public Methods

		#region Internal Methods

		/// <summary>
		/// Resets every link still in the list to its stored snapshot address; links deleted in
		/// PerformShift have already left the list and are skipped.
		/// </summary>
		internal void OnAfterShiftOperationEnded()
		{
			foreach (WorksheetHyperlink hyperlink in this)
			{
				// Restore the source region address to make sure that the last
				// time the operations handler OnAfterShiftOperationEnded()
				// method is invoked the link is still in the expected state.
				//
				hyperlink.RestoreSourceRegionAddress(_worksheet, hyperlink.SourceRegionAddressSnapshot);
			}
		}

		/// <summary>
		/// Takes a snapshot of each link's address. Outside undo it shifts that address, removing
		/// and detaching links whose region is deleted and moving the others, then records a single
		/// Shift change listing both groups.
		/// </summary>
		internal void PerformShift(CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			// deleted holds the link, its index in the list before the shift, and its old address;
			// modified holds the link and its old address. Both are created lazily and stay null
			// when empty.
			List<Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>> deleted = null;
			List<Tuple<WorksheetHyperlink, WorksheetRegionAddress>> modified     = null;

			for (int i = 0; i < _hyperlinks.Count; i++)
			{
				WorksheetHyperlink hyperlink = _hyperlinks[i];
				// The snapshot is taken even during an undo, so OnAfterShiftOperationEnded always
				// has an address to restore.
				hyperlink.SnapshotSourceRegionAddress();

				if (operationOverride == null || !operationOverride.IsUndoOperation)
				{
					WorksheetRegionAddress sourceRegionAddress = hyperlink.SourceRegionAddressSnapshot;
					// Shifts a local copy, so the snapshot keeps the pre-shift address.
					ShiftAddressResult shiftResult = shiftOperation.ShiftRegionAddress(ref sourceRegionAddress, false);

					if (shiftResult.DidShift)
					{
						if (shiftResult.IsDeleted)
						{
							// Keep track of the deleted items and stop managing the
							// cached state of their source region address.
							//
							if (deleted == null)
								deleted = new List<Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>>();

							// i is the position in the shrinking list, so adding the number
							// already deleted gives the original position. With A,B,C,D and B and
							// C deleted, B gives 1+0=1 and C, which then sits at i=1, gives 1+1=2.
							deleted.Add(Tuple.Create(hyperlink, i + deleted.Count, hyperlink.SourceRegionAddressSnapshot));

							_hyperlinks.RemoveAt(i);
							hyperlink.SetWorksheet(null, removeStyle: true, allowSheetToBeNull: true);

							// Step back so the link that slid into slot i is examined next.
							i--;
						}
						else
						{
							if (modified == null)
								modified = new List<Tuple<WorksheetHyperlink, WorksheetRegionAddress>>();

							modified.Add(Tuple.Create(hyperlink, hyperlink.SourceRegionAddressSnapshot));
							// The tuple keeps the pre-shift address that Undo puts back.
							hyperlink.SetNewSourceRegionAddress(sourceRegionAddress);
						}
					}
				}
			}

			// During an undo only snapshots are taken and no change is recorded; the Shift
			// record's own Undo handles the list.
			if (operationOverride != null && operationOverride.IsUndoOperation)
				return;

			var preventUndoUnitCreation = _worksheet.Workbook.PreventUndoUnitCreation;
			// Undo unit creation is allowed for the moment even if the workbook is suppressing it,
			// so the Shift change is always offered; the old flag is put back afterwards.
			_worksheet.Workbook.PreventUndoUnitCreation = false;

			// A forward shift never adds links; only the inverse context built by Undo fills the
			// added slot.
			ShiftChangeContext context = new ShiftChangeContext(this, deleted, modified, added: null);
			var changeInfo = (ChangeInfo<ShiftChangeContext, object>)_ChangeInfos[WorksheetHyperlinkCollection.ShiftID];
			// The values are null because the Shift getter returns null and its setter ignores the
			// value and calls Undo on the context.
			changeInfo.OnChange(context, null, null);

			_worksheet.Workbook.PreventUndoUnitCreation = preventUndoUnitCreation;
		}

		#endregion  // Internal Methods

		#region Private Methods

		#region CreateChangeInfo

		/// <summary>
		/// Wraps a record for CollectionChangeContext; unless overridden it is undoable,
		/// transactional and needs EditObjects and EditScenarios permission.
		/// </summary>
		private static ChangeInfo CreateChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<CollectionChangeContext, TValue> getter,
			Action<CollectionChangeContext, TValue> setter,
			Action<CollectionChangeContext, TValue> setterCore = null,
			bool isUndoable = true,
			bool isTransactional = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios)
		{
			return new ChangeInfo<CollectionChangeContext, TValue>(
				name,
				changeType,
				getter,
				setter,
				setterCore,
				isUndoable,
				permissionsRequired,
				isTransactional);
		}

		#endregion  // CreateChangeInfo

		#region CreateShiftChangeInfo

		/// <summary>
		/// Same as CreateChangeInfo, but for ShiftChangeContext.
		/// </summary>
		private static ChangeInfo CreateShiftChangeInfo<TValue>(
			string name,
			ExcelChangeAction changeType,
			Func<ShiftChangeContext, TValue> getter,
			Action<ShiftChangeContext, TValue> setter,
			Action<ShiftChangeContext, TValue> setterCore = null,
			bool isUndoable = true,
			bool isTransactional = true,
			WorksheetPermissions permissionsRequired = WorksheetPermissions.EditObjects | WorksheetPermissions.EditScenarios)
		{
			return new ChangeInfo<ShiftChangeContext, TValue>(
				name,
				changeType,
				getter,
				setter,
				setterCore,
				isUndoable,
				permissionsRequired,
				isTransactional);
		}

		#endregion  // CreateShiftChangeInfo

		#region CreateChangeInfos

		private static ChangeInfo[] CreateChangeInfos()
		{
			// Three slots, one for each id below NextID.
			var ra = new ChangeInfo[3];

			ChangeInfo.PopulateArray(ra, AddID, CreateChangeInfo<WorksheetHyperlink>(
				name       : "Add",
				changeType : ExcelChangeAction.AddHyperlink,
				getter     : d => d._hyperlink,
				setter     : UndoAdd
			));

			ChangeInfo.PopulateArray(ra, RemoveID, CreateChangeInfo<WorksheetHyperlink>(
				name       : "Remove",
				changeType : ExcelChangeAction.RemoveHyperlink,
				getter     : d => d._hyperlink,
				setter     : UndoRemove
			));

			// The Shift record carries no value: its getter yields null and its setter reverses
			// the shift from the context.
			ChangeInfo.PopulateArray(ra, ShiftID, CreateShiftChangeInfo<object>(
				name       : "Shift",
				changeType : ExcelChangeAction.RemoveHyperlink,
				getter     : d => null,
				setter     : (d, v) => d.Undo()
			));

			return ra;
		}

		#endregion  // CreateChangeInfos

		#region Insert

		/// <summary>
		/// Accepts index 0 to Count inclusive. It rejects a null link, a link that already has a
		/// worksheet, and a link whose source cell or region is on another worksheet; those last
		/// three checks throw the same ArgumentException.
		/// </summary>
		internal void Insert(int index, WorksheetHyperlink hyperlink, bool isUndo)
		{
			if (index < 0 || this.Count < index)
				throw Utilities.CreateArgumentOutOfRangeException(
					"index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_CollectionIndex")
				);

			if (hyperlink == null)
				throw new ArgumentNullException("hyperlink");

			if (hyperlink.Worksheet != null)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

			WorksheetCell sourceCell = hyperlink.SourceCell;
			if (sourceCell != null && sourceCell.Worksheet != _worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

			WorksheetRegion sourceRegion = hyperlink.SourceRegion;
			if (sourceRegion != null && sourceRegion.Worksheet != _worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_HyperlinkAlreadyOwned"), "hyperlink");

			// If this is an undo operation then restore the source region address
			// of the hyperlink to the address it had when the hyperlink was removed
			// from a collection. It is important to restore the address before we
			// set link's worksheet.
			//
			if (isUndo)
				hyperlink.RestoreSourceRegionAddress(_worksheet, hyperlink.SourceRegionAddressSnapshot);

			ChangeInfo changeInfo = _ChangeInfos[WorksheetHyperlinkCollection.AddID];
			// Called before the list changes; a non-null result means OnAfterChange must run once
			// the change is done.
			object changeResult = changeInfo.OnBeforeChange(_worksheet.Workbook, _worksheet, changeInfo.Name);

			// The context stores the insert index, but UndoAdd finds the link by identity instead.
			CollectionChangeContext context = new CollectionChangeContext(this, hyperlink, index);
			this._hyperlinks.Insert(index, hyperlink);
			// Passing !isUndo means only ordinary inserts ask SetWorksheet to update the snapshot,
			// so an undo keeps the address it has just restored.
			hyperlink.SetWorksheet(_worksheet, removeStyle: true, updateSourceRegionAddressSnapshot: !isUndo);

            changeInfo.OnChangeProcessed(context, oldValue: null, newValue: hyperlink);

            if (changeResult != null)
                changeInfo.OnAfterChange(_worksheet.Workbook, changeResult);
		}

		#endregion  // Insert

		#region OnTransactionalChangeBegin

		/// <summary>
		/// Returns null when there is no workbook or the workbook has no owner, which turns
		/// OnTransactionalChangeEnd into a no-op.
		/// </summary>
		private object OnTransactionalChangeBegin(ExcelChangeAction changeType)
		{
			Workbook workbook = _worksheet.Workbook;

			return (workbook == null || !workbook.HasOwner) ? null
				: workbook.OnTransactionalChangeBegin(_worksheet, changeType);
		}

		#endregion  // OnTransactionalChangeBegin

		#region OnTransactionalChangeEnd

		private void OnTransactionalChangeEnd(object beginReturnValue)
		{
			if (beginReturnValue != null)
			{
				Workbook workbook = _worksheet.Workbook;

				if (workbook != null)
					workbook.OnTransactionalChangeEnd(beginReturnValue);
			}
		}

		#endregion  // OnTransactionalChangeEnd

		#region RemoveAtHelper

		/// <summary>
		/// Callers must pass a valid index. The context captures the index before removal, and the
		/// snapshot is taken before detaching, so UndoRemove can put the link back at the same
		/// place and address.
		/// </summary>
		internal void RemoveAtHelper(int index, bool removeHyperlinkStyle = true)
		{
			WorksheetHyperlink link = _hyperlinks[index];
			ChangeInfo changeInfo = _ChangeInfos[WorksheetHyperlinkCollection.RemoveID];
			CollectionChangeContext context = new CollectionChangeContext(this, link, index);
			object result = changeInfo.OnBeforeChange(_worksheet.Workbook, _worksheet, changeInfo.Name);

			this._hyperlinks.RemoveAt(index);
			link.SnapshotSourceRegionAddress();
			link.SetWorksheet(null, removeStyle: removeHyperlinkStyle, allowSheetToBeNull: true);

            changeInfo.OnChangeProcessed(context, oldValue: link, newValue: null);

            if (result != null)
                changeInfo.OnAfterChange(_worksheet.Workbook, result);
		}

		#endregion  // RemoveAtHelper

		#region Undo

		/// <summary>
		/// Looks the link up by identity because later changes may have moved it, and does nothing
		/// if it is gone. Going through RemoveAt means the undo is itself recorded as a Remove
		/// change.
		/// </summary>
		private static void UndoAdd(CollectionChangeContext context, WorksheetHyperlink oldHyperlink)
		{
			int index = context._collection._hyperlinks.IndexOf(context._hyperlink);

			if (index >= 0)
				context._collection.RemoveAt(index);
		}

		private static void UndoRemove(CollectionChangeContext context, WorksheetHyperlink oldHyperlink)
		{
			// Re-inserts at the recorded index with isUndo set, which restores the snapshot
			// address first; Insert throws if that index now exceeds Count.
			context._collection.Insert(context._index, context._hyperlink, isUndo: true);
		}

		#endregion  // Undo

		#endregion  // Private Methods

		#endregion  // Methods

		#region Nested Structures

		#region CollectionChangeContext

		/// <summary>
		/// Holds what an add or remove needs to be reversed: the collection, the link, and its
		/// index at the time. Workbook, Sheet and Source all resolve through the collection's
		/// worksheet.
		/// </summary>
		private struct CollectionChangeContext : IChangeInfoContext
		{
			#region Constructor

			internal CollectionChangeContext(WorksheetHyperlinkCollection collection, WorksheetHyperlink hyperlink, int index)
			{
				_collection = collection;
				_hyperlink = hyperlink;
				_index = index;
			}

			#endregion  // Constructor

			#region Fields

			internal readonly int _index;
			internal readonly WorksheetHyperlinkCollection _collection;
			internal readonly WorksheetHyperlink _hyperlink;

			#endregion  // Fields

			#region IChangeInfoContext

			public Workbook Workbook
			{
				get { return _collection._worksheet.Workbook; }
			}

			public Sheet Sheet
			{
				get { return _collection._worksheet; }
			}

			public object Source
			{
				get { return _collection._worksheet; }
			}

			#endregion  // IChangeInfoContext
		}

		#endregion  // CollectionChangeContext

		#region ShiftChangeContext

		/// <summary>
		/// Holds what a shift changed, split into deleted, modified and added links, so Undo can
		/// reverse each group.
		/// </summary>
		private struct ShiftChangeContext : IChangeInfoContext
		{
			#region Constructor

			internal ShiftChangeContext(
				WorksheetHyperlinkCollection collection,
				List<Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>> deleted,
				List<Tuple<WorksheetHyperlink, WorksheetRegionAddress>> modified,
				List<WorksheetHyperlink> added)
			{
				_collection = collection;
				// ToArray copies each list, so later changes to the caller's lists do not affect
				// the record; null still means that group is empty.
				_deleted    = (deleted != null) ? deleted.ToArray() : null;
				_modified   = (modified != null) ? modified.ToArray() : null;
				_added      = (added != null) ? added.ToArray() : null;
			}

			#endregion  // Constructor

			#region Fields

			internal readonly WorksheetHyperlinkCollection _collection;
			internal readonly Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>[] _deleted;
			internal readonly Tuple<WorksheetHyperlink, WorksheetRegionAddress>[] _modified;
			internal readonly WorksheetHyperlink[] _added;

			#endregion  // Fields

			#region Methods

			/// <summary>
			/// Removes the links in _added, re-inserts the links in _deleted at their recorded
			/// positions, and puts back the addresses in _modified. It then records an inverse
			/// Shift, so undoing that record repeats the original shift.
			/// </summary>
			internal void Undo()
			{
				Worksheet worksheet = (Worksheet)this.Sheet;

				// If the sheet is null then we should not have been registered
				// with the undo context. Ignore the undo action in this case.
				//
				if (worksheet == null)
					return;

				bool oldPreventUndoUnitCreation = this.Workbook.PreventUndoUnitCreation;
				this.Workbook.PreventUndoUnitCreation = false;

				// Links this undo re-inserts are collected here and become the inverse record's
				// added group; links it removes go into addedHyperlinks, which becomes the inverse
				// deleted group.
				List<WorksheetHyperlink> deletedHyperlinks   = (_deleted  != null) ? new List<WorksheetHyperlink>(_deleted.Length) : null;
				List<Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>> addedHyperlinks = (_added    != null) ? new List<Tuple<WorksheetHyperlink, int, WorksheetRegionAddress>>(_added.Length) : null;
				List<Tuple<WorksheetHyperlink, WorksheetRegionAddress>> modifiedHyperlinks = (_modified != null) ? new List<Tuple<WorksheetHyperlink, WorksheetRegionAddress>>(_modified.Length) : null;


				// Walk the array of hyperlinks that were added and remove them
				// from the collection.
				//
				if (_added != null)
				{
					foreach (WorksheetHyperlink hyperlink in _added)
					{
						int index = _collection._hyperlinks.IndexOf(hyperlink);

						if (index >= 0)
						{
							_collection._hyperlinks.RemoveAt(index);
							hyperlink.SnapshotSourceRegionAddress();
							hyperlink.SetWorksheet(null, removeStyle: true, allowSheetToBeNull: true);
							// Uses the same index-plus-count rule as PerformShift to record
							// positions in the list as it was before these removals.
							addedHyperlinks.Add(Tuple.Create(hyperlink, index + addedHyperlinks.Count, hyperlink.SourceRegionAddressSnapshot));
						}
					}
				}

				// Walk the array of deleted hyperlinks and restore them.
				//
				if (_deleted != null)
				{
					foreach (Tuple<WorksheetHyperlink, int, WorksheetRegionAddress> value in _deleted)
					{
						WorksheetHyperlink hyperlink = value.Item1;

						// Positions were recorded in ascending order, so inserting in that order
						// rebuilds the original layout: B goes in at 1, then C at 2.
						_collection._hyperlinks.Insert(value.Item2, hyperlink);
						// The address is restored before SetWorksheet, and the snapshot is not
						// updated, which follows the ordering rule in Insert.
						hyperlink.RestoreSourceRegionAddress((Worksheet)this.Sheet, value.Item3);
						hyperlink.SetWorksheet(_collection._worksheet, removeStyle: true, updateSourceRegionAddressSnapshot: false);
						deletedHyperlinks.Add(hyperlink);
					}
				}

				if (_modified != null)
				{
					foreach (Tuple<WorksheetHyperlink, WorksheetRegionAddress> value in _modified)
					{
						WorksheetHyperlink hyperlink = value.Item1;
						// Keeps the current address so the inverse record can restore it.
						var cachedAddress = hyperlink.SourceRegionAddressSnapshot;
						hyperlink.RestoreSourceRegionAddress((Worksheet)this.Sheet, value.Item2);
						modifiedHyperlinks.Add(Tuple.Create(hyperlink, cachedAddress));
					}
				}

				// Arguments are passed crosswise: links removed here are passed as deleted, and
				// links restored here are passed as added.
				var context = new ShiftChangeContext(_collection, addedHyperlinks, modifiedHyperlinks, deletedHyperlinks);
				var changeInfo = (ChangeInfo<ShiftChangeContext, object>)WorksheetHyperlinkCollection._ChangeInfos[WorksheetHyperlinkCollection.ShiftID];
				changeInfo.OnChange(context, null, null);

				// Puts back the suppression flag that was read before the undo began.
				this.Workbook.PreventUndoUnitCreation = oldPreventUndoUnitCreation;
			}

			#endregion  // Methods

			#region IChangeInfoContext

			public Workbook Workbook
			{
				get { return _collection._worksheet.Workbook; }
			}

			public Sheet Sheet
			{
				get { return _collection._worksheet; }
			}

			public object Source
			{
				get { return _collection._worksheet; }
			}

			#endregion  // IChangeInfoContext
		}

		#endregion  // ShiftChangeContext

		#endregion  // Nested Structures
	}
}
