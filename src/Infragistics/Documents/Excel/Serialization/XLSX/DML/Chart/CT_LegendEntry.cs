/*
 * Describes one legend entry, identified by Idx, with an optional delete flag, extensions and an
 * entry-data group. SetProperty routes the index, delete and extension children to their own
 * properties and hands every other property id to Group, which is created on first access. Item
 * holds an untyped object that SetProperty never touches.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_LegendEntry

	/// <summary>
	/// Specifies that a particular legend entry is to be deleted.
	/// </summary>
	internal class CT_LegendEntry : ISupportSetProperty
	{

		#region — Contructor —

		// Default construtor
		public CT_LegendEntry()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Index Reference
		/// </summary>
		public CT_UnsignedInt Idx
		{
			get
			{
				return this.idxField;
			}
			set
			{
				this.idxField = value;
			}
		}

		/// <summary>
		/// Untyped slot; within this class, only these accessors use it.
		/// </summary>
		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}


		/// <summary>
		/// Extension List
		/// </summary>
		public List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		#endregion	// Public Properties

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — Private Properties —

		#region Idx

		private CT_UnsignedInt idxField;

		#endregion	// Idx

		#region Delete

		/// <summary>
		/// Delete Legend Entry
		/// </summary>
		public CT_Boolean Delete { get; set; }

		#endregion	// Delete

		#region ExtLst

		private List<CT_Extension> extLstField;

		#endregion	// ExtLst

		#region Item

		private object itemField;

		#endregion // Item

		#region Group

		/// <summary>
		/// Created by the Group getter on first read, so an entry that never has Group read never
		/// allocates one.
		/// </summary>
		private EG_LegendEntryData _group = null;

		/// <summary>
		/// Returns the group containing <see cref="EG_LegendEntryData"/> element.
		/// </summary>
		public EG_LegendEntryData Group
		{
			get
			{
				// After the first read, the same instance is returned on every later read.
				if (this._group == null)
					this._group = new EG_LegendEntryData();

				return this._group;
			}
		}

		#endregion // Group

		#endregion // Private Properties

		#region ISupportSetProperty

		/// <summary>
		/// Implemented explicitly, so it can be called only through an ISupportSetProperty
		/// reference.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Idx:
					this.Idx = value as CT_UnsignedInt;
					break;

				case ElementPropertyIds.Delete:
					this.Delete = value as CT_Boolean;
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;

				default:
					// Reading Group here creates it even if the id turns out not to belong to it;
					// ids the group does not claim are dropped silently.
					if (this.Group.HasProperty(propId))
						this.Group.SetProperty(propId, value);
					break;
			}
		}

		#endregion // ISupportSetProperty
	}

	#endregion	// CT_LegendEntry
}
