using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class of the collections of sub-objects: the list, the protected Internal* methods that
	/// change it, and the <see cref="All"/> array used by the collection editors.
	/// </summary>
	public abstract class SubObjectsCollectionBase : DisposableObjectCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SubObjectsCollectionBase"/> class.
		/// </summary>
		protected SubObjectsCollectionBase()
		{
		}

		#region Tag

		/// <summary>
		/// The Tag's value (the subclasses copy and deserialize it directly).
		/// </summary>
		protected object tagValue;

		/// <summary>
		/// The name the Tag is serialized under.
		/// </summary>
		protected const string TagSerializationName = "Tag";

		/// <summary>
		/// Gets or sets an object that holds data about this collection.
		/// </summary>
		[DefaultValue(null)]
		[Localizable(false)]
		[Bindable(true)]
		[TypeConverter(typeof(StringConverter))]
		public virtual object Tag
		{
			get { return this.tagValue; }
			set { this.tagValue = value; }
		}

		/// <summary>
		/// Returns true when a Tag is set.
		/// </summary>
		protected internal virtual bool ShouldSerializeTag()
		{
			return this.tagValue != null;
		}

		/// <summary>
		/// Adds the Tag to the serialized values when it is set and can be serialized.
		/// </summary>
		protected void SerializeTag(System.Runtime.Serialization.SerializationInfo info)
		{
			if (this.ShouldSerializeTag() && Infragistics.Shared.Serialization.Utils.IsSafelySerializable(this.tagValue))
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, TagSerializationName, this.tagValue);
		}

		/// <summary>
		/// Reads the Tag back from its serialized entry.
		/// </summary>
		protected void DeserializeTag(System.Runtime.Serialization.SerializationEntry entry)
		{
			this.tagValue = Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty(entry);
		}

		/// <summary>
		/// Adds the Tag under the name to the serialized values when it is set and can be serialized.
		/// </summary>
		protected void SerializeTag(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			if (this.ShouldSerializeTag() && Infragistics.Shared.Serialization.Utils.IsSafelySerializable(this.tagValue))
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, name, this.tagValue);
		}

		/// <summary>
		/// Reads the Tag back from the serialized value of the name.
		/// </summary>
		protected void DeserializeTag(System.Runtime.Serialization.SerializationInfo info, string name)
		{
			this.tagValue = info.GetValue(name, typeof(object));
		}

		#endregion Tag

		#region All

		/// <summary>
		/// Gets or sets the items of the collection as an array.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object[] All
		{
			get
			{
				object[] array = this.CreateArray();
				this.List.CopyTo(array, 0);
				return array;
			}
			set
			{
				if (this.IsReadOnly)
					throw new NotSupportedException();

				this.InternalClear();

				if (value != null)
				{
					foreach (object item in value)
						this.InternalAdd(item);
				}
			}
		}

		/// <summary>
		/// Creates the array that <see cref="All"/> fills; derived classes return an array of their item type.
		/// </summary>
		protected virtual object[] CreateArray()
		{
			return new object[this.Count];
		}

		#endregion All

		#region Internal methods

		/// <summary>Adds an item at the end and returns its index.</summary>
		protected int InternalAdd(object item)
		{
			return this.List.Add(item);
		}

		/// <summary>Inserts an item at the index.</summary>
		protected void InternalInsert(int index, object item)
		{
			this.List.Insert(index, item);
		}

		/// <summary>Removes the item.</summary>
		protected void InternalRemove(object item)
		{
			this.List.Remove(item);
		}

		/// <summary>Removes the item at the index.</summary>
		protected internal void InternalRemove(int index)
		{
			this.List.RemoveAt(index);
		}

		/// <summary>Removes every item.</summary>
		protected void InternalClear()
		{
			this.List.Clear();
		}

		#endregion Internal methods
	}
}
