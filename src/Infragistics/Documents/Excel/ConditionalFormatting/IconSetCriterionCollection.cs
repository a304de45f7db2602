/*
 * Holds the per-icon criteria of an icon-set conditional format in an array whose length follows
 * the icon set. InitializeCriteria builds or re-initializes that array from the icon set's icons
 * and then notifies the owner. The constructor runs InitializeCriteria, so the owner must be set
 * first. Criteria report property changes through OnCriterionPropertyChanged, which forwards them
 * to the owner except during initialization or worksheet loading. Formula iteration, shifting and
 * cross-sheet checks walk the array in index order, and enumeration hands out a read-only
 * snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// Encapsulates a list of <see cref="IconCriterion"/> instances.
	/// </summary>
	public class IconSetCriterionCollection : IEnumerable<IconCriterion>, ISupportFormulaShifts
	{
		#region Constructor

		internal IconSetCriterionCollection(IconSetConditionalFormat owner, FormatConditionIconSet iconSet)
		{
			// The owner is required because InitializeCriteria, run below, ends by notifying it,
			// and criteria forward their changes to it.
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			_owner = owner;

			// Must come after _owner is stored, since InitializeCriteria calls the owner's
			// notification method.
			this.InitializeCriteria(iconSet);
		}
		#endregion //Constructor

		#region Constants

		private const int MAX_ITEMS = 5;

		#endregion //Constants

		#region Member Variables

		private IconSetConditionalFormat _owner;
		/// <summary>
		/// Can stay null when the icon set yields no icons, because equal counts of zero skip
		/// allocation, or when SetItems is given null; Count reports 0 for null.
		/// </summary>
		private IconCriterion[] _items;
		/// <summary>
		/// True only while InitializeCriteria runs; OnCriterionPropertyChanged checks it to ignore
		/// changes the criteria raise while being set up.
		/// </summary>
		private bool _isInitializing;

		#endregion //Member Variables

		#region Properties
		#region Public Properties

		#region Indexer

		/// <summary>
		/// Returns the item at the specified index
		/// </summary>
		public IconCriterion this[int index]
		{
			get
			{
				return _items[index];
			}
		}
		#endregion //Indexer

		#region Count

		/// <summary>
		/// Returns the number of criteria in this collection.
		/// </summary>
		public int Count
		{
			get
			{
				if ( _items == null )
				{
					return 0;
				}

				return _items.Length;
			}
		}

		#endregion //Count

		#region HasCustomIcon

		/// <summary>
		/// Returns true if any icon in the collection does not use the default icon.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property returns true of any of the criteria in this collection is not set to the default icon.</p>
		/// </remarks>
		/// <seealso cref="IconCriterion.Icon"/>
		/// <seealso cref="IconCriterion.IsCustom"/>
		internal bool HasCustomIcon
		{
			get
			{
				// Goes through the snapshot enumerator, so a null array yields no items and the
				// result is false.
				foreach(IconCriterion item in this)
				{
					if (item.IsCustom)
						return true;
				}

				return false;
			}
		} 

		#endregion //HasCustomIcon
		#endregion //Public Properties			

		#region Internal Properties

		#region Owner

		internal IconSetConditionalFormat Owner
		{
			get { return _owner; }
		}

		#endregion //Owner

		#endregion //Internal Properties
		#region Private Properties

		#region HasExternalReference
		internal bool HasCrossSheetReference
		{
			get
			{
				Worksheet localSheet = this.Owner.Worksheet;

				IconCriterion[] items = _items;
				for ( int i = 0; i < items.Length; i++ )
				{
					IconCriterion item = items[i];

					if (item != null)
					{
						if (ConditionBase.HasCrossSheetReferenceHelper(item.Formula, localSheet))
						{
							return true;
						}
					}
				}

				return false;
			}
		} 
		#endregion //HasExternalReference
		#endregion //Private Properties

		#endregion //Properties
		#region Methods
		#region Internal Methods
		internal IconSetCriterionCollection Clone(IconSetConditionalFormat targetOwner, FormatConditionIconSet iconSet)
		{
			// The constructor already fills result with default criteria for iconSet and notifies
			// targetOwner. When this collection has items, they are then replaced by clones of
			// this collection's criteria, each given result as its collection.
			IconSetCriterionCollection result = new IconSetCriterionCollection(targetOwner, iconSet);

			if (_items != null)
			{
				result._items = new IconCriterion[ _items.Length ];
				for (int i = 0; i < _items.Length; i++)
				{
					result._items[i] = _items[i].Clone(result);
				}
			}

			return result;
		}

		#region ClearCachedValues
		internal void ClearCachedValues()
		{
			if (_items != null)
			{
				foreach(IconCriterion item in _items)
				{
					item.ClearCache();
				}
			}
		}
		#endregion //ClearCachedValues	

		#region InitializeCriteria
		internal void InitializeCriteria(FormatConditionIconSet iconSet)
		{
			// Set before any criterion is created or re-initialized, so their property-change
			// notifications are not forwarded to the owner.
			_isInitializing = true;

			FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons(iconSet, false);
			int newIconCount = icons.Length;
			int currentIconCount = _items != null ? _items.Length : 0;

			// Same count: the existing criterion objects are kept and re-initialized in place with
			// the new icon set and icons; only null slots get new criteria.
			if (newIconCount == currentIconCount)
			{
				// Initialize the existing items properly.
				for(int i=0; i<currentIconCount; i++)
				{
					IconCriterion item=_items[i];
					if(item==null)
					{
						item = new IconCriterion(this, i, iconSet, icons[i]);
						// The default threshold is i times 100/count, where 100/count is integer
						// division. With 3 icons the step is 33, giving 0, 33 and 66 percent; with
						// 5 icons it gives 0, 20, 40, 60 and 80.
						item.InternalConditionValue.SetValue(
							(Math.Round((double)i*(100/currentIconCount))),
							FormatConditionValueType.Percentage);
						_items[i]=item;
					}
					else
					{
						item.Initialize(iconSet, icons[i], i);
					}
				}
			}
			else
			{
				// Different count: the whole array is replaced, so the earlier criteria are
				// dropped and every slot gets a new criterion with the same percentage thresholds.
				_items = new IconCriterion[newIconCount];

				for (int i = 0; i < newIconCount; i++)
				{
					IconCriterion item = new IconCriterion(this, i, iconSet, icons[i]);
					item.InternalConditionValue.InitializeValue(Math.Round((double)i*(100/newIconCount)),
							FormatConditionValueType.Percentage);
					_items[i] = item;
				}
			}

			_isInitializing = false;
			// Runs once on both paths, after the flag is cleared.
			_owner.NotifyWorkbookOnConditonalFormatChanged();
		} 
		#endregion //InitializeCriteria	
	
		#region IterateFormulas
		internal void IterateFormulas(Action<Worksheet, Formula> callback)
		{
			int count = this.Count;
			for (int i = 0; i < count; i++)
			{
				// Bounded by Count, so a null array makes this a no-op.
				_items[i].IterateFormulas(callback);
			}
		}
		#endregion //IterateFormulas	

		#region OnUndoIconSet
		internal void OnUndoIconSet(IconCriterion[] criteria)
		{
			int count = criteria.Length;

			// An empty snapshot leaves the current criteria untouched.
			if (count == 0)
				return;

			_items = new IconCriterion[count];
			for (int i = 0; i < count; i++)
			{
				// Each restored criterion is cloned with this collection as its parent, so the
				// given array is not stored itself. No owner notification is raised here.
				_items[i] = criteria[i].Clone(this);
			}
		} 
		#endregion //OnUndoIconSet	

		#region ReverseOrderOfIcons

		internal void ReverseOrderOfIcons()
		{
			if (_items == null)
				return;

			int count = _items.Length;

			if (count == 0)
				return;

			// Only the icons move; each criterion keeps its position and its other settings. With
			// icons A, B, C the criteria end up showing C, B, A.
			List<FormatConditionIcon> icons = new List<FormatConditionIcon>(count);

			for (int i = 0; i < count; i++)
				icons.Add(_items[i].Icon);

			icons.Reverse();

			for (int i = 0; i < count; i++)
				_items[i].InitializeIcon(icons[i]);

			_owner.NotifyWorkbookOnConditonalFormatChanged();
		} 

		#endregion //ReverseOrderOfIcons	
	
		#region SetItems

		internal void SetItems(IconCriterion[] items)
		{
			// Stores the given array as is, with no count check, cloning or owner notification.
			_items = items;
		}

		#endregion //SetItems

		#region OnCriterionPropertyChanged
		internal void OnCriterionPropertyChanged(IconCriterion sender, string propertyName)
		{
			// don't let the criterion "clean" the formatting just because this
			// was initialized from the format set
			if (_isInitializing)
				return;

			// Changes are also dropped when there is no owner, when the owner has no worksheet, or
			// while that worksheet is loading.
			if (_owner == null || _owner.Worksheet == null || _owner.Worksheet.IsLoading)
				return;

			_owner.OnCriterionPropertyChanged(sender, propertyName);
		} 
		#endregion //OnCriterionPropertyChanged	

		#endregion //Internal Methods	

		#region Private Methods
		#region ISupportFormulaShifts.ShiftFormulas
		void ISupportFormulaShifts.ShiftFormulas(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			int count = this.Count;
			for (int i = 0; i < count; i++)
			{
				// Each criterion shifts its own formula with the same callback and operation, in
				// index order.
				_items[i].ShiftFormulasImpl(callback, shiftOperation, operationOverride);
			}
		}

		string ISupportFormulaShifts.UndoFormulaShift(object context, string originalFormula)
		{
			return null;
		}
		#endregion //ISupportFormulaShifts.ShiftFormulas
		#endregion //Private Methods
		#endregion //Methods
		#region Interfaces

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable<IconCriterion>)this).GetEnumerator();
		}

		#endregion

		#region IEnumerable<IconCriterion> Members

		IEnumerator<IconCriterion> IEnumerable<IconCriterion>.GetEnumerator()
		{
			// Copies the current items into a list and wraps it read-only. Callers can't change
			// the collection through the enumerator, and a later replacement of the array doesn't
			// affect an enumeration already in progress.
			int count = this.Count;
			List<IconCriterion> list = new List<IconCriterion>(count);
			for (int i = 0; i < count; i++ )
				list.Add(this[i]);

			return new ReadOnlyCollection<IconCriterion>(list).GetEnumerator();
		}

		#endregion
		#endregion //Interfaces

	}
}
