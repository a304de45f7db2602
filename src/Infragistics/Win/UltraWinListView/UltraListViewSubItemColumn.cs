using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Reflection;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using System.Runtime.CompilerServices;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewSubItemColumn

	/// <summary>
	/// Class that defines the vital properties of a sub-item column in a <b>UltraListView</b>. This object is usually an item in the <see cref="UltraListViewSubItemColumnsCollection"/>.
	/// </summary>
	/// <seealso cref="UltraListView"/>
	/// <seealso cref="UltraListViewSubItemColumnsCollection"/>
    [TypeConverter(typeof(UltraListViewSubItemColumnTypeConverter))]
    [Serializable()]
	public class UltraListViewSubItemColumn : UltraListViewColumnBase, ISerializable, System.Runtime.Serialization.IDeserializationCallback
	{
		#region Instance Data Members

		/// <summary>
		/// Null for a column made by a public constructor until InitCollection runs; Control and
		/// Index depend on it.
		/// </summary>
		private UltraListViewSubItemColumnsCollection parentCollection;
		private AppearanceHolder subItemAppearanceHolder;
		private SubItemTipStyle subItemTipStyle = SubItemTipStyle.Default;
		private DefaultableBoolean visibleInDetailsView = DefaultableBoolean.Default;
		private DefaultableBoolean visibleInTilesView = DefaultableBoolean.Default;
		private DefaultableBoolean visibleInToolTip = DefaultableBoolean.Default;
		/// <summary>
		/// -1 is the default for both visible positions: ShouldSerialize and Reset treat only -1 as
		/// unset.
		/// </summary>
		private int visiblePositionInTilesView = -1;
		private int visiblePositionInToolTip = -1;
		private SubItemEditorOwner editorOwner;
		/// <summary>
		/// Starts at 0 and is only a hint; Index checks that the collection still holds this column
		/// at the cached slot before trusting it.
		/// </summary>
		private int cachedIndex;

		#endregion Instance Data Members

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <b>UltraListViewSubItemColumn</b> class.
		/// </summary>
		public UltraListViewSubItemColumn()
		{
		}

		internal UltraListViewSubItemColumn(UltraListViewSubItemColumnsCollection parentCollection, string key) : base(key)
		{
			this.parentCollection = parentCollection;
		}

		/// <summary>
		/// Initializes a new instance of the <b>UltraListViewSubItemColumn</b> class.
		/// </summary>
		/// <param name="key">A unique identifier for this object within the bounds of the owning collection.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public UltraListViewSubItemColumn(string key) : base()
		{
			// The designer-visible converter emits a call to this constructor with only the Key,
			// so other settings are applied afterwards as separate property assignments.
			this.Key = key;
		}

		#endregion Construction

		#region Public Instance Properties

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
				// A column without a parent collection has no control, even if the collection it
				// later joins belongs to one.
				if (this.parentCollection == null)
					return null;

				return this.parentCollection.Control;
			}
		}

		#endregion Control

		#region EditorOwner

		// Instance of an editor owner by which to locate editors with the editor component.
		internal SubItemEditorOwner EditorOwner
		{
			get
			{
				// Created on first use and kept for the life of the column.
				if (this.editorOwner == null)
					this.editorOwner = new SubItemEditorOwner(this);

				return this.editorOwner;
			}
		}

		#endregion EditorOwner

        #region Index

		/// <summary>
		/// Returns the index position of this object within the <b>CollectionBase</b> that contains this item. Returns -1 if it isn't being held in a collection.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), MergableProperty(false)]
		[LocalizedDescription("LD_P_UltraListViewColumnBase_Index")]
		[LocalizedCategory("LC_Behavior")]
		public int Index
		{
			get
			{
				UltraListViewSubItemColumnsCollection parent = this.parentCollection;

				if (parent == null)
					return -1;

				// The cached slot is verified by reference, so after inserts or removals shift the
				// column the lookup falls back to IndexOf and refreshes the cache. E.g. cached 2,
				// column moved to 3: parent[2] is another column, so IndexOf returns 3 and it
				// becomes the new cache.
				if (0 <= this.cachedIndex && this.cachedIndex < parent.Count && parent[this.cachedIndex] == this)
					return this.cachedIndex;

				// If the column is not found in the collection, IndexOf's result is cached and
				// returned as is.
				this.cachedIndex = parent.IndexOf(this);
				return this.cachedIndex;
			}
		}
		#endregion // Index

		#region SubItemAppearance


		/// <summary>
		/// Specifies the appearance settings of sub-items in this <b>UltraListViewSubItemColumn</b>.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_SubItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SubItemAppearance
		{
			get
			{
				if (this.subItemAppearanceHolder == null)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The holder joins the control's Appearances collection only once the column
				// belongs to a collection hosted by a control; until then it stays unbound and a
				// later read retries.
				if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				return this.subItemAppearanceHolder.Appearance;
			}
			set
			{
				if (this.subItemAppearanceHolder == null)
				{
					this.subItemAppearanceHolder = new AppearanceHolder();
					this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.subItemAppearanceHolder.Collection == null && this.Control != null)
					this.subItemAppearanceHolder.Collection = this.Control.Appearances;

				// Assigning the appearance already held raises no property change.
				if (value != this.subItemAppearanceHolder.Appearance)
				{
					this.subItemAppearanceHolder.Appearance = value;
					this.NotifyPropChange(PropertyIds.SubItemAppearance);
				}
			}
		}

		/// <summary>
		/// Returns true if SubItemAppearance isn't null and has properties actually set on it.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSubItemAppearance
		{
			get
			{
				if (this.subItemAppearanceHolder != null)
					return this.subItemAppearanceHolder.HasAppearance;
				else
					return false;
			}
		}

		/// <summary>
		/// Returns true if any properties of SubItemAppearance should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemAppearance()
		{
			if (this.HasSubItemAppearance)
				return this.subItemAppearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Resets the SubItemAppearance to an uninitialized state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemAppearance()
		{
			if (this.HasSubItemAppearance)
			{
				this.subItemAppearanceHolder.Reset();
				this.NotifyPropChange(PropertyIds.SubItemAppearance);
			}
		}

		#endregion SubItemAppearance

		#region SubItemTipStyle

		/// <summary>
		/// Specifies the display style for the tips of the sub-items in this column.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_SubItemTipStyle")]
		[LocalizedCategory("LC_Behavior")]
		public SubItemTipStyle SubItemTipStyle
		{
			get
			{
				return this.subItemTipStyle;
			}
			set
			{
				// Every setter in this class notifies only when the value actually changes, so
				// assigning the current value is silent.
				if (value != this.subItemTipStyle)
				{
					this.subItemTipStyle = value;
					this.NotifyPropChange(PropertyIds.SubItemTipStyle);
				}
			}
		}

		/// <summary>
		/// Returns true if the SubItemTipStyle property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSubItemTipStyle()
		{
			return this.subItemTipStyle != SubItemTipStyle.Default;
		}

		/// <summary>
		/// Resets the SubItemTipStyle property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSubItemTipStyle()
		{
			// Reset goes through the property setter, so a change notification fires only if the
			// style was not already Default.
			this.SubItemTipStyle = Infragistics.Win.UltraWinListView.SubItemTipStyle.Default;
		}
		#endregion SubItemTipStyle

		#region VisibleInDetailsView

		/// <summary>
		/// Flags whether this <b>UltraListViewSubItemColumn</b> should be visible in the details view in the list view.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_VisibleInDetailsView")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean VisibleInDetailsView
		{
			get
			{
				return this.visibleInDetailsView;
			}
			set
			{
				if (value != this.visibleInDetailsView)
				{
					this.visibleInDetailsView = value;
					this.NotifyPropChange(PropertyIds.VisibleInDetailsView);
				}
			}
		}

		/// <summary>
		/// Returns true if the VisibleInDetailsView property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisibleInDetailsView()
		{
			return this.visibleInDetailsView != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the VisibleInDetailsView property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisibleInDetailsView()
		{
			this.VisibleInDetailsView = DefaultableBoolean.Default;
		}

		#endregion VisibleInDetailsView

		#region VisibleInTilesView

		/// <summary>
		/// Flags whether this <b>UltraListViewSubItemColumn</b> should be visible in the tiles view in the list view.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_VisibleInTilesView")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean VisibleInTilesView
		{
			get
			{
				return this.visibleInTilesView;
			}
			set
			{
				if (value != this.visibleInTilesView)
				{
					this.visibleInTilesView = value;
					this.NotifyPropChange(PropertyIds.VisibleInTilesView);
				}
			}
		}

		/// <summary>
		/// Returns true if the VisibleInTilesView property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisibleInTilesView()
		{
			return this.visibleInTilesView != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the VisibleInTilesView property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisibleInTilesView()
		{
			this.VisibleInTilesView = DefaultableBoolean.Default;
		}

		#endregion VisibleInTilesView

		#region VisibleInToolTip

		/// <summary>
		/// Flags whether this <b>UltraListViewSubItemColumn</b> should be visible in the tool tips in the list view.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_VisibleInToolTip")]
		[LocalizedCategory("LC_Behavior")]
		public DefaultableBoolean VisibleInToolTip
		{
			get
			{
				return this.visibleInToolTip;
			}
			set
			{
				if (value != this.visibleInToolTip)
				{
					this.visibleInToolTip = value;
					this.NotifyPropChange(PropertyIds.VisibleInToolTip);
				}
			}
		}

		/// <summary>
		/// Returns true if the VisibleInToolTip property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisibleInToolTip()
		{
			return this.visibleInToolTip != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the VisibleInToolTip property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisibleInToolTip()
		{
			this.VisibleInToolTip = DefaultableBoolean.Default;
		}

		#endregion VisibleInToolTip

		#region VisiblePositionInTilesView

		/// <summary>
		/// Gets or sets the relative visible position of the item to be displayed within tiles view.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_VisiblePositionInTilesView")]
		[LocalizedCategory("LC_Behavior")]
		public int VisiblePositionInTilesView
		{
			get
			{
				return this.visiblePositionInTilesView;
			}
			set
			{
				if (value != this.visiblePositionInTilesView)
				{
					this.visiblePositionInTilesView = value;
					this.NotifyPropChange(PropertyIds.VisiblePositionInTilesView);
				}
			}
		}

		/// <summary>
		/// Returns true if the VisiblePositionInTilesView property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisiblePositionInTilesView()
		{
			// Any value other than -1, including 0 or negative numbers, counts as set and is
			// serialized.
			return this.visiblePositionInTilesView != -1;
		}

		/// <summary>
		/// Resets the VisiblePositionInTilesView property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisiblePositionInTilesView()
		{
			this.VisiblePositionInTilesView = -1;
		}
		#endregion VisiblePositionInTilesView

		#region VisiblePositionInToolTip


		/// <summary>
		/// Gets or sets the relative visible position of the item to be displayed within a tool tip.
		/// </summary>
		[LocalizedDescription("UltraListViewSubItemColumn_P_VisiblePositionInToolTip")]
		[LocalizedCategory("LC_Behavior")]
		public int VisiblePositionInToolTip
		{
			get
			{
				return this.visiblePositionInToolTip;
			}
			set
			{
				if (value != this.visiblePositionInToolTip)
				{
					this.visiblePositionInToolTip = value;
					this.NotifyPropChange(PropertyIds.VisiblePositionInToolTip);
				}
			}
		}

		/// <summary>
		/// Returns true if the VisiblePositionInToolTip property is set to a non-default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeVisiblePositionInToolTip()
		{
			return this.visiblePositionInToolTip != -1;
		}

		/// <summary>
		/// Resets the VisiblePositionInToolTip property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetVisiblePositionInToolTip()
		{
			this.VisiblePositionInToolTip = -1;
		}

		#endregion VisiblePositionInToolTip

		#region Reset

		/// <summary>
		/// Resets all properties to their default value.
		/// </summary>
		public override void Reset()
		{
			// Each reset goes through its own setter or reset method, so one notification is
			// raised per property that was not already at its default.
			base.Reset();

			this.ResetSubItemAppearance();
			this.ResetSubItemTipStyle();
			this.ResetVisibleInDetailsView();
			this.ResetVisibleInTilesView();
			this.ResetVisiblePositionInTilesView();
			this.ResetVisibleInToolTip();
			this.ResetVisiblePositionInToolTip();
		}

		#endregion Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the properties on this object have been set and need to be serialized. Default is false.
		/// </summary>
		public override bool ShouldSerialize()
		{
			// Short-circuits at the first non-default property; the order only affects which
			// checks run.
			return base.ShouldSerialize() ||
				this.ShouldSerializeSubItemAppearance() ||
				this.ShouldSerializeSubItemTipStyle() ||
				this.ShouldSerializeVisibleInDetailsView() ||
				this.ShouldSerializeVisibleInTilesView() ||
				this.ShouldSerializeVisiblePositionInTilesView() ||
				this.ShouldSerializeVisibleInToolTip() ||
				this.ShouldSerializeVisiblePositionInToolTip()
				;
		} 

		#endregion ShouldSerialize

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property on a sub-object assigned to this one has been modified.
		/// </summary>
		/// <param name="propChange">Object providing access to information about the property that was changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			PropertyIds propId = PropertyIds.Unused;

			// Handle appearance prop change
			if (propChange.Source is AppearanceBase &&
				this.HasSubItemAppearance &&
				propChange.Source == this.subItemAppearanceHolder.RootAppearance)
			{
				propId = PropertyIds.SubItemAppearance;
			}
			else if (propChange.PropId is PropertyIds)
				propId = (PropertyIds)propChange.PropId;

			if (propId != PropertyIds.Unused)
			{
				this.NotifyPropChange(propId, propChange);
			}

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion OnSubObjectPropChanged

		#region InitCollection

		internal void InitCollection(UltraListViewSubItemColumnsCollection parentCollection)
		{
			// The parent is set before InitializeValueList so that call can reach the control
			// through the collection.
			this.parentCollection = parentCollection;

			this.InitializeValueList();
		}

		#endregion InitCollection

		#endregion Public Instance Properties

		#region Serialization

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData( info, context );

			// If any properties on this object don't have default values, add it to 
			// the SerializationInfo

			if ( this.ShouldSerializeSubItemAppearance( ) )
				Utils.SerializeProperty( info, "SubItemAppearance", this.subItemAppearanceHolder );

			if ( this.ShouldSerializeSubItemTipStyle() )
				Utils.SerializeProperty( info, "SubItemTipStyle", this.subItemTipStyle );

			if ( this.ShouldSerializeVisibleInDetailsView() )
				Utils.SerializeProperty( info, "VisibleInDetailsView", this.visibleInDetailsView );

			if ( this.ShouldSerializeVisibleInTilesView() )
				Utils.SerializeProperty( info, "VisibleInTilesView", this.visibleInTilesView );

			if ( this.ShouldSerializeVisiblePositionInTilesView() )
				Utils.SerializeProperty( info, "VisiblePositionInTilesView", this.visiblePositionInTilesView );

			if (this.ShouldSerializeVisibleInToolTip())
				Utils.SerializeProperty(info, "VisibleInToolTip", this.visibleInToolTip);

			if (this.ShouldSerializeVisiblePositionInToolTip())
				Utils.SerializeProperty(info, "VisiblePositionInToolTip", this.visiblePositionInToolTip);
		}

		/// <summary>
		/// Called during deserialization to initialize the object with the serialized data.
		/// </summary>
		protected UltraListViewSubItemColumn( SerializationInfo info, StreamingContext context )
			: 
			base( info, context )
		{
			// Entries are matched by name in any order; unknown names, including those read by the
			// base constructor, are skipped.
			SerializationInfoEnumerator e = info.GetEnumerator();
			while ( e.MoveNext() )
			{
				SerializationEntry entry = e.Current;
				String strEntry = entry.Name;

				// private property
				switch ( strEntry )
				{
					case "SubItemAppearance":
					{	
						// The restored holder has no change handler; OnDeserialization attaches it
						// after the graph is complete.
						this.subItemAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					}
					case "SubItemTipStyle":
					{	
						// The current field value is passed as the fallback, which at this point
						// is still the field's initializer default.
						this.subItemTipStyle = (SubItemTipStyle)Utils.DeserializeProperty( entry, typeof( SubItemTipStyle ), this.subItemTipStyle );
						break;
					}
					case "VisibleInDetailsView":
					{	
						this.visibleInDetailsView = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.visibleInDetailsView );
						break;
					}
					case "VisibleInTilesView":
					{	
						this.visibleInTilesView = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.visibleInTilesView );
						break;
					}
					case "VisiblePositionInTilesView":
					{	
						this.visiblePositionInTilesView = (int)Utils.DeserializeProperty( entry, typeof( int ), this.visiblePositionInTilesView );
						break;
					}
					case "VisibleInToolTip":
					{
						this.visibleInToolTip = (DefaultableBoolean)Utils.DeserializeProperty(entry, typeof(DefaultableBoolean), this.visibleInToolTip);
						break;
					}
					case "VisiblePositionInToolTip":
					{
						this.visiblePositionInToolTip = (int)Utils.DeserializeProperty(entry, typeof(int), this.visiblePositionInToolTip);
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
			// Attached here, not in the constructor, because the holder may not be fully rebuilt
			// when the constructor runs.
			if(this.subItemAppearanceHolder != null)
				this.subItemAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			base.OnDeserialization(sender);
		}
																				
		#endregion // Serialization	

		#region OnDispose

		/// <summary>
		/// Called when the object is being disposed.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.subItemAppearanceHolder)
			{
				// An equal delegate removes the handler attached at creation or deserialization;
				// the holder is then dropped so later reads create a fresh one.
				this.subItemAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.subItemAppearanceHolder = null;
			}
			base.OnDispose();
		}

		#endregion OnDispose

		#region UltraListViewSubItemColumnTypeConverter

		/// <summary>
		/// Converter class so a UltraListViewSubItemColumn will be serialized as an InstanceDescriptor so the constructor that takes an Key gets called.
		/// This must be a nested class, because when assigned to a TypeConverter, all we want
		/// to serialize is that constructor call with the key.  Otherwise, it would serialize it 
		/// as an ExpandableObjectConverter or not at all depending on the ShouldSerialize setting.
		/// </summary>
		public sealed class UltraListViewSubItemColumnTypeConverter : ExpandableObjectConverter
		{
			#region ConvertTo

			/// <summary>
			/// Converts the given value object to the specified type.
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
			/// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
			/// <returns>
			/// An <see cref="T:System.Object"/> that represents the converted value.
			/// </returns>
			/// <exception cref="T:System.ArgumentNullException">
			/// The destinationType parameter is null. 
			/// </exception>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_V2_Exception_13"));

				// Only an InstanceDescriptor request for a column is handled here; every other
				// conversion goes to the expandable-object base.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
					value is UltraListViewSubItemColumn)
				{
					// Looked up on the runtime type, so a derived column must expose its own
					// public string constructor or the request falls through to the base
					// converter.
					ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { typeof(string) });
					if (ci != null)
					{
						UltraListViewSubItemColumn subItemColumn = (UltraListViewSubItemColumn)value;
						// The final false marks the descriptor as incomplete, so the designer also
						// writes the column's other non-default properties after the constructor
						// call.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, new object[] { subItemColumn.Key }, false);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			#endregion ConvertTo

			#region CanConvertTo

			/// <summary>
			/// Returns whether this converter can convert the object to the specified type, using the specified context.
			/// </summary>
			/// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
			/// <returns>
			/// true if this converter can perform the conversion; false otherwise.
			/// </returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Reports InstanceDescriptor support for any value; ConvertTo still defers to the
				// base when the value is not a column or has no string constructor.
				return	destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) ||
						base.CanConvertTo(context, destinationType);
			}

			#endregion CanConvertTo
		} 
		#endregion UltraListViewSubItemColumnTypeConverter
	}
	#endregion //UltraListViewSubItemColumn
}
