using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Called when a property of a sub-object (or of one of its own sub-objects) has changed.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	/// <summary>
	/// Called when a sub-object is disposed.
	/// </summary>
	public delegate void SubObjectDisposedEventHandler(SubObjectBase subObject);

	/// <summary>
	/// Base class of the objects that notify their owner of property changes through
	/// <see cref="SubObjectPropChanged"/> and carry a <see cref="Tag"/>.
	/// </summary>
	public abstract class SubObjectBase : DisposableObject
	{
		#region NotifyId

		/// <summary>
		/// Ids of the changes that the base classes notify.
		/// </summary>
		public enum NotifyId
		{
			/// <summary>The key of a keyed sub-object changed.</summary>
			Key,

			/// <summary>The Tag changed.</summary>
			Tag,
		}

		#endregion NotifyId

		#region Member Variables

		/// <summary>
		/// The Tag's value (the subclasses copy and deserialize it directly).
		/// </summary>
		protected object tagValue;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private SubObjectPropChangeEventHandler subObjectPropChanged;
		private SubObjectDisposedEventHandler subObjectDisposed;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SubObjectBase"/> class.
		/// </summary>
		protected SubObjectBase()
		{
		}

		#endregion Constructor

		#region Events

		/// <summary>
		/// Fired when a property of this object or of one of its sub-objects has changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged = (SubObjectPropChangeEventHandler)Delegate.Combine(this.subObjectPropChanged, value); }
			remove { this.subObjectPropChanged = (SubObjectPropChangeEventHandler)Delegate.Remove(this.subObjectPropChanged, value); }
		}

		/// <summary>
		/// Fired when this object is disposed.
		/// </summary>
		public event SubObjectDisposedEventHandler SubObjectDisposed
		{
			add { this.subObjectDisposed = (SubObjectDisposedEventHandler)Delegate.Combine(this.subObjectDisposed, value); }
			remove { this.subObjectDisposed = (SubObjectDisposedEventHandler)Delegate.Remove(this.subObjectDisposed, value); }
		}

		#endregion Events

		#region Tag

		/// <summary>
		/// Gets or sets an object that holds data about this object.
		/// </summary>
		[LocalizedDescription("LD_SubObjectBase_P_Tag")]
		[DefaultValue(null)]
		[Localizable(false)]
		[Bindable(true)]
		[TypeConverter(typeof(StringConverter))]
		public virtual object Tag
		{
			get { return this.tagValue; }
			set
			{
				if (this.tagValue != value)
				{
					this.tagValue = value;
					this.NotifyPropChange(NotifyId.Tag);
				}
			}
		}

		/// <summary>
		/// Returns true when a Tag is set.
		/// </summary>
		protected internal virtual bool ShouldSerializeTag()
		{
			return this.tagValue != null;
		}

		/// <summary>
		/// Clears the Tag.
		/// </summary>
		public virtual void ResetTag()
		{
			this.Tag = null;
		}

		/// <summary>
		/// The name the Tag is serialized under.
		/// </summary>
		protected const string TagSerializationName = "Tag";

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
		/// Takes the Tag of the object this one is initialized from, without a change notification.
		/// </summary>
		protected void InitializeTag(object tag)
		{
			this.tagValue = tag;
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

		#region ShouldSerialize / Reset

		/// <summary>
		/// Returns true when any property of this object differs from its default.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			return this.ShouldSerializeTag();
		}

		/// <summary>
		/// Resets the properties of this object to their defaults.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetTag();
		}

		#endregion ShouldSerialize / Reset

		#region Notification

		/// <summary>
		/// Returns true when anything listens to <see cref="SubObjectPropChanged"/>.
		/// </summary>
		protected bool HasListeners
		{
			get { return this.subObjectPropChanged != null; }
		}

		/// <summary>
		/// A handler that calls <see cref="OnSubObjectPropChanged"/>; hooked to the
		/// SubObjectPropChanged event of the objects this one owns.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Called when a sub-object hooked with <see cref="SubObjectPropChangeHandler"/> has changed.
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		/// <summary>
		/// Notifies the listeners that a property of this object has changed.
		/// </summary>
		public void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Notifies the listeners that a property of this object has changed because of the change
		/// described by <paramref name="trigger"/>.
		/// </summary>
		public void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			this.OnObjectPropChanged(new PropChangeInfo(this, propId, trigger));
		}

		/// <summary>
		/// Passes a change of a child object on to the listeners as it is.
		/// </summary>
		public void NotifyPropChange(PropChangeInfo propChange)
		{
			this.OnObjectPropChanged(propChange);
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/>. Overrides should call the base.
		/// </summary>
		protected virtual void OnObjectPropChanged(PropChangeInfo propChange)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if (handler != null)
				handler(propChange);
		}

		#endregion Notification

		#region OnDispose

		/// <summary>
		/// Raises <see cref="SubObjectDisposed"/> and drops the listeners.
		/// </summary>
		protected override void OnDispose()
		{
			SubObjectDisposedEventHandler handler = this.subObjectDisposed;

			if (handler != null)
				handler(this);

			this.subObjectDisposed = null;
			this.subObjectPropChanged = null;
		}

		#endregion OnDispose
	}
}
