using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region SectionsCollection Class

	/// <summary>
	/// A read-only collection of the sections that make up a mask.
	/// </summary>
	public class SectionsCollection : SubObjectsCollectionBase
	{
		#region Member Variables

		private MaskInfo maskInfo;

		#endregion //Member Variables

		#region Constructor

		internal SectionsCollection()
		{
		}

		/// <summary>
		/// Must be called before MaskedEdit is read. Until then MaskInfo is null and MaskedEdit
		/// returns null.
		/// </summary>
		internal void Initialize(MaskInfo maskInfo)
		{
			this.maskInfo = maskInfo;
		}

		#endregion //Constructor

		#region Properties

		internal EditorWithMask MaskedEdit
		{
			get
			{
				if (this.MaskInfo == null)
					return null;

				return this.MaskInfo.MaskEditor;
			}
		}

		internal MaskInfo MaskInfo
		{
			get
			{
				return this.maskInfo;
			}
		}

		/// <summary>
		/// Returns the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Returns true since the collection can not be modified by the user.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the section at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the section.</param>
		public SectionBase this[int index]
		{
			get
			{
				return (SectionBase)this.GetItem(index);
			}
		}

		/// <summary>
		/// True when any section is an hour, minute or second section; a date-only mask gives
		/// false.
		/// </summary>
		internal bool HasTimePortion
		{
			get
			{
				for (int i = 0, count = this.Count; i < count; i++)
				{
					SectionBase section = this[i];
					if (section is HourSection || section is MinuteSection || section is SecondSection)
						return true;
				}

				return false;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// The section is added first, then given this collection as its owner, then subscribed to.
		/// Clear unsubscribes the same handler.
		/// </summary>
		internal void Add(SectionBase section)
		{
			this.InternalAdd(section);
			section.InitSectionsCollection(this);
			section.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		/// <summary>
		/// Copies the sections into the specified array starting at the specified index.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="arrayIndex">The index in the array at which copying starts.</param>
		public void CopyTo(SectionBase[] array, int arrayIndex)
		{
			base.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Called when a property of one of the sections changes.
		/// </summary>
		/// <param name="info">Information about the change.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo info)
		{
			if (info.Source is SectionBase)
				this.NotifyPropChange(PropertyIds.Section, info);
		}

		private void Clear()
		{
			// Every section is unhooked before the list is emptied, so removed sections stop
			// raising notifications into this collection.
			for (int i = 0, count = this.Count; i < count; i++)
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalClear();
		}

		/// <summary>
		/// Unhooks the sections and clears the collection when disposed.
		/// </summary>
		protected override void OnDispose()
		{
			this.Clear();
			base.OnDispose();
		}

		/// <summary>
		/// Each section is cloned against the new collection so that it belongs to the clone rather
		/// than to this one. Characters are not copied here.
		/// </summary>
		internal SectionsCollection InternalClone(MaskInfo maskInfo)
		{
			SectionsCollection clone = new SectionsCollection();
			clone.Initialize(maskInfo);

			for (int i = 0, count = this.Count; i < count; i++)
			{
				SectionBase section = this[i].InternalClone(clone);
				clone.Add(section);
			}

			return clone;
		}

		/// <summary>
		/// Returns a copy of the collection including the characters of the editable positions.
		/// </summary>
		/// <returns>A copy of the sections collection.</returns>
		public SectionsCollection Clone()
		{
			SectionsCollection clone = this.InternalClone(this.MaskInfo);

			DisplayCharBase cloneChar = clone.Count > 0 && clone[0].DisplayChars.Count > 0
				? clone[0].DisplayChars[0]
				: null;

			DisplayCharBase sourceChar = this.Count > 0 && this[0].DisplayChars.Count > 0
				? this[0].DisplayChars[0]
				: null;

			// Walks both character chains in step through NextDisplayChar, across section
			// boundaries, and copies only editable characters. It stops at the end of the shorter
			// chain, and an empty collection copies nothing.
			while (cloneChar != null && sourceChar != null)
			{
				if (cloneChar.IsEditable)
					cloneChar.Char = sourceChar.Char;

				cloneChar = cloneChar.NextDisplayChar;
				sourceChar = sourceChar.NextDisplayChar;
			}

			return clone;
		}

		internal int GetNumberSectionCount()
		{
			int count = 0;

			foreach (SectionBase section in this)
			{
				if (EditorWithMask.IsSectionNumeric(section))
					count++;
			}

			return count;
		}

		#endregion //Methods
	}

	#endregion //SectionsCollection Class
}
