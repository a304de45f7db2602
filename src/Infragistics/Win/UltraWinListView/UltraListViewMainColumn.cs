using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewMainColumn

	/// <summary>
	/// Class that defines the vital properties of the main column in a <b>UltraListView</b>. This object is associated with a single <b>UltraListView</b>.
	/// </summary>
	/// <seealso cref="UltraListView"/>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable()]
	public class UltraListViewMainColumn : UltraListViewColumnBase, ISerializable, System.Runtime.Serialization.IDeserializationCallback
	{
		#region Instance Data Members

		/// <summary>
		/// Set by the internal constructor or InitControl; stays null for a column made with the
		/// public constructor, so Control returns null until the owning list view attaches it.
		/// </summary>
		private UltraListView control;
		/// <summary>
		/// Created lazily by ItemAppearance, so HasItemAppearance and ShouldSerializeItemAppearance
		/// report false until the property is first read or assigned.
		/// </summary>
		private AppearanceHolder itemAppearanceHolder;

		#endregion Instance Data Members

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <b>UltraListViewMainColumn</b> class.
		/// </summary>
		public UltraListViewMainColumn()
		{
		}

		internal UltraListViewMainColumn(string key, UltraListView control) : base(key)
		{
			this.control = control;
		}

		#endregion Construction

		#region Protected Properties/Methods

		#region Control

		/// <summary>
		/// Gets the <b>UltraListView</b> instance that is using this column. <b>Null</b> if the column isn't hosted by a UltraListView.
		/// </summary>
		/// <seealso cref="UltraListView"/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override UltraListView Control
		{
			get
			{
				return this.control;
			}
		}

		#endregion Control

		#region ItemAppearance

		/// <summary>
		/// Specifies the appearance settings of items in this <b>UltraListViewMainColumn</b>.
		/// </summary>
		[LocalizedDescription("UltraListViewMainColumn_P_ItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ItemAppearance
		{
			get
			{
				if (this.itemAppearanceHolder == null)
				{
					this.itemAppearanceHolder = new AppearanceHolder();
					// The handler is attached when the holder is created here, but a holder
					// restored by the deserialization constructor gets it only in
					// OnDeserialization.
					this.itemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The holder is bound to the control's shared Appearances collection only once a
				// control is known; a column read before InitControl gets a holder with no
				// collection, and a later read binds it.
				if (this.itemAppearanceHolder.Collection == null && this.Control != null)
					this.itemAppearanceHolder.Collection = this.Control.Appearances;

				return this.itemAppearanceHolder.Appearance;
			}
			set
			{
				if (this.itemAppearanceHolder == null)
				{
					this.itemAppearanceHolder = new AppearanceHolder();
					this.itemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.itemAppearanceHolder.Collection == null && this.Control != null)
					this.itemAppearanceHolder.Collection = this.Control.Appearances;

				// Assigning the appearance already held raises no property change.
				if (value != this.itemAppearanceHolder.Appearance)
				{
					this.itemAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.ItemAppearance);
				}
			}
		}

		/// <summary>
		/// Returns true if ItemAppearance isn't null and has properties actually set on it.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasItemAppearance
		{
			get
			{
				if (this.itemAppearanceHolder != null)
					return this.itemAppearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Returns true if any properties of ItemAppearance should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeItemAppearance()
		{
			if (this.HasItemAppearance)
				return this.itemAppearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Resets the ItemAppearance to an uninitialized state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetItemAppearance()
		{
			if (this.HasItemAppearance)
			{
				this.itemAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.ItemAppearance);
			}
		}

		#endregion ItemAppearance

		#region Reset

		/// <summary>
		/// Resets all properties to their default value.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			this.ResetItemAppearance();
		}

		#endregion Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the properties on this object have been set and need to be serialized. Default is false.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || this.ShouldSerializeItemAppearance();
		}

		#endregion ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property on a sub-object assigned to this one has been modified.
		/// </summary>
		/// <param name="propChange">Object providing access to information about the property that was changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Unused means "no change to forward"; a sub-object change whose PropId is not a
			// PropertyIds value is still passed to the base class.
			PropertyIds propId = PropertyIds.Unused;
			// Handle appearance prop change
			if (propChange.Source is AppearanceBase &&
				this.HasItemAppearance &&
				propChange.Source == this.itemAppearanceHolder.RootAppearance)
			{
				propId = PropertyIds.ItemAppearance;
			}
			else if (propChange.PropId is PropertyIds)
			{
				propId = (PropertyIds)propChange.PropId;
			}

			if (propId != PropertyIds.Unused)
			{
				this.NotifyPropChange(propId, propChange);
			}

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion OnSubObjectPropChanged

		#region InitControl

		internal void InitControl(UltraListView control)
		{
			// The control is assigned before InitializeValueList runs, so that call already sees
			// the owning list view.
			this.control = control;

			this.InitializeValueList();
		}

		#endregion InitControl

		#endregion Protected Properties/Methods

		#region ToString

		/// <summary>
		/// Returns the text representation of this object.
		/// </summary>
		public override string ToString()
		{
			return this.TextResolved;
		}
		#endregion //ToString

		#region Serialization

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{

			base.GetObjectData( info, context );

			// If any properties on this object don't have default values, add it to 
			// the SerializationInfo
			if ( this.ShouldSerializeItemAppearance( ) )
			{
				Utils.SerializeProperty( info, "ItemAppearance", this.itemAppearanceHolder );
			}
		}

		/// <summary>
		/// Called during deserialization to initialize the object with the serialized data.
		/// </summary>
		protected UltraListViewMainColumn( SerializationInfo info, StreamingContext context )
			: 
			base( info, context )
		{
			// Entries are matched by name in any order; names this class does not know, including
			// those handled by the base constructor, fall to the default branch and are ignored.
			SerializationInfoEnumerator e = info.GetEnumerator();
			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;
				String strEntry = entry.Name;

									// private property
				switch ( strEntry )
				{
					case "ItemAppearance":
					{	
						// The restored holder has no property-change handler yet;
						// OnDeserialization attaches it once the whole object graph is rebuilt.
						this.itemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					}
					default:
						// unknown serialization tag
						break;
				}
			}
		}

		void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
		{
			// The handler is attached here instead of in the constructor because the holder read
			// in the constructor may not be fully deserialized yet.
			if(this.itemAppearanceHolder != null)
				this.itemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			base.OnDeserialization(sender);
		}
																				
		#endregion // Serialization	

		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.itemAppearanceHolder)
			{
				// A new delegate over the same target and method compares equal, so this removes
				// the handler attached when the holder was created or deserialized.
				this.itemAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.itemAppearanceHolder = null;
			}
			base.OnDispose();
		}

		#endregion OnDispose

	}
	#endregion //UltraListViewMainColumn
}
