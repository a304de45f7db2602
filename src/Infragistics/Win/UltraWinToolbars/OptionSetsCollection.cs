using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The option sets of a toolbars manager, by key.
	/// </summary>
	[ListBindable(false)]
	public class OptionSetsCollection : KeyedSubObjectsCollectionBase
	{
		#region Member Variables

		private UltraToolbarsManager toolbarsManager;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates the option sets collection of a toolbars manager.
		/// </summary>
		public OptionSetsCollection(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

		#endregion // Constructor

		#region Base Class Overrides

		public override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		public override bool AllowEmptyKeys
		{
			get { return false; }
		}

		protected override int InitialCapacity
		{
			get { return 5; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.OptionSets, propChange);
		}

		protected override void OnDispose()
		{
			foreach (OptionSet optionSet in this)
				optionSet.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();
			base.OnDispose();
		}

		#endregion // Base Class Overrides

		#region Properties

		/// <summary>
		/// The option set at the index.
		/// </summary>
		public OptionSet this[int index]
		{
			get { return (OptionSet)this.GetItem(index); }
		}

		/// <summary>
		/// The option set with the key.
		/// </summary>
		public OptionSet this[string key]
		{
			get { return (OptionSet)this.GetItem(key); }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds an option set; its key must not be in the collection yet.
		/// </summary>
		public int Add(OptionSet optionSet)
		{
			if (optionSet == null)
				throw new ArgumentNullException("optionSet");

			this.ValidateKeyDoesNotExist(optionSet.Key);

			optionSet.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			int index = this.InternalAdd(optionSet);
			this.NotifyPropChange(PropertyIds.OptionSets);

			return index;
		}

		/// <summary>
		/// Adds an option set with the key.
		/// </summary>
		public OptionSet Add(string key)
		{
			OptionSet optionSet = new OptionSet(key);
			this.Add(optionSet);
			return optionSet;
		}

		/// <summary>
		/// Removes the option set.
		/// </summary>
		public void Remove(OptionSet optionSet)
		{
			if (optionSet == null)
				return;

			optionSet.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove(optionSet);
			this.NotifyPropChange(PropertyIds.OptionSets);
		}

		/// <summary>
		/// Removes the option set at the index.
		/// </summary>
		public void RemoveAt(int index)
		{
			this.Remove(this[index]);
		}

		/// <summary>
		/// Removes every option set.
		/// </summary>
		public void Clear()
		{
			foreach (OptionSet optionSet in this)
				optionSet.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();
			this.NotifyPropChange(PropertyIds.OptionSets);
		}

		/// <summary>
		/// Hands the collection to the manager it belongs to.
		/// </summary>
		internal void Initialize(UltraToolbarsManager toolbarsManager)
		{
			this.toolbarsManager = toolbarsManager;
		}

		/// <summary>
		/// Returns a type-safe enumerator.
		/// </summary>
		public new OptionSetEnumerator GetEnumerator()
		{
			return new OptionSetEnumerator(this);
		}

		#endregion // Methods

		#region OptionSetEnumerator

		/// <summary>
		/// Enumerates the option sets of an <see cref="OptionSetsCollection"/>.
		/// </summary>
		public class OptionSetEnumerator : DisposableObjectEnumeratorBase
		{
			/// <summary>
			/// Creates an enumerator over the collection.
			/// </summary>
			public OptionSetEnumerator(OptionSetsCollection optionSets)
				: base(optionSets)
			{
			}

			/// <summary>
			/// The current option set.
			/// </summary>
			public new OptionSet Current
			{
				get { return (OptionSet)((IEnumerator)this).Current; }
			}
		}

		#endregion // OptionSetEnumerator
	}
}
