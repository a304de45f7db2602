using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Represents a base for <see cref="UltraListViewItem"/> and <see cref="UltraListViewSubItem"/>.
    /// </summary>
    /// <seealso cref="UltraListView"/>
    /// <seealso cref="UltraListViewItem"/>
    /// <seealso cref="UltraListViewSubItem"/>
    public abstract class UltraListViewItemBase : KeyedSubObjectBase
	{
        #region Private Vars
		
		// Appearance holder.
		private AppearanceHolder	  appearanceHolder;
        private AppearanceHolder      selectedAppearanceHolder;
        
        // Value.
        protected object			  itemValue;                   
		#endregion //Private Vars

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraListViewItemBase"/> 
		/// </summary>
		public UltraListViewItemBase() : base ()
		{
		}
        
		/// <summary>
		/// Initializes a new <see cref="UltraListViewItemBase"/>
		/// </summary>
		/// <param name="key">The string that identifies this object within the collection</param>
		public UltraListViewItemBase(string key) : base(key)
		{
		}
        
		/// <summary>
		/// Initializes a new <see cref="UltraListViewItemBase"/>
		/// </summary>
		/// <param name="key">The string that identifies this object within the collection</param>
		/// <param name="value">The data item's value.</param>
		public UltraListViewItemBase(string key,
			object value) : base(key)
		{
            this.itemValue = value;
        }
        #endregion //Constructor
		#region Appearance

		/// <summary>
		/// The appearance that will be used to display the item if it's not being displayed as selected.
		/// </summary>
		/// <seealso cref="SelectedAppearance"/>
		[LocalizedDescription("UltraListViewItemBase_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			// Reading this property creates the holder if needed. Code that only wants to test for
			// an appearance should use HasAppearance, which creates nothing.
			get
			{
				if (this.appearanceHolder==null)
				{
                    this.appearanceHolder = new AppearanceHolder();

					// Hook into PropChange 
					//
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The appearances collection is attached lazily. An item not yet in a list has no
				// Control, so this check runs again on every access until a Control is available.
				if (this.appearanceHolder.Collection == null &&
					this.Control != null)
				{
					this.appearanceHolder.Collection = this.Control.Appearances;
				}


				return this.appearanceHolder.Appearance;
			}

			set
			{
				if ( this.appearanceHolder == null )
				{
					this.appearanceHolder = new AppearanceHolder();

					// Hook into PropChange 
					//
					this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				// The same lazy attach as in the getter, so an appearance assigned before the item
				// has a Control still gets its collection once one exists.
				if (this.appearanceHolder.Collection == null &&
					this.Control != null)
				{
					this.appearanceHolder.Collection = this.Control.Appearances;
				}

				// This is a reference comparison. Assigning the appearance already held raises no
				// property change notification.
				if ( value != this.appearanceHolder.Appearance )
				{					
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this item has an <see cref="Appearance"/> that has been created.
		/// </summary>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="SelectedAppearance"/>
		/// <seealso cref="HasSelectedAppearance"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				// A holder that exists but holds no appearance still reports false here.
				if ( this.appearanceHolder != null )
					return this.appearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Used by the designer to serialize the <see cref="Appearance"/> property.
		/// </summary>
		/// <seealso cref="Appearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			// HasAppearance is checked first, so the serialization test creates nothing.
			if (this.HasAppearance)
				return this.appearanceHolder.ShouldSerialize();
			
			return false;
		}

		/// <summary>
		/// Used by the designer to reset the <see cref="Appearance"/> of this item.
		/// </summary>
		/// <seealso cref="Appearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// The reset and its notification only happen when an appearance exists. Resetting an
			// item that never had one raises nothing.
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		#endregion //Appearance

        #region Text      
	
		/// <summary>
		/// Gets the text displayed in the item
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public string Text
		{
			get
			{
				UltraListView listView  = this.Control;
				object value			= this.Value;							

                // check for a column and an itemvalue to cast
                //
				UltraListViewSubItem subitem		  = this as UltraListViewSubItem;
				// A subitem takes its editor from its own column. A top-level item uses the list's
				// MainColumn, and has no column if it is not in a list.
				UltraListViewColumnBase columnbase		  = null;
								
                //get the column look in the subitem if that fails look for the listview.maincolumn
                //it should not really fail cos if no column were initially added to the listview,
                //the primary column is added by default
                //
                if ( subitem != null ) 
                    columnbase = subitem.Column;
                else
                    if ( listView != null ) columnbase = listView.MainColumn;

                //if there is a column then get the editor and use it's datavaluetotext on it
				EmbeddableEditorBase editor = columnbase == null ? null : columnbase.SettingsResolved.Editor;

				// With no column or no resolved editor, the value is shown through ToString. A
				// null value gives an empty string.
				if (editor == null)
				{
					if (value != null)
						return value.ToString();

					return String.Empty;
				}

                //we need to pass the column or item since the column or item might contain the actual default
                //editor
				return editor.DataValueToText(value, EditorOwner, this); 						
			}			
		}
		#endregion //Text

		#region Value

		/// <summary>
		/// Gets or sets the value of the datasource to be related to an item
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor(typeof (PrimitiveTypeUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(PrimitiveTypeConverter))]	
		public object Value
		{			
			get { return this.itemValue;  }			

			set
			{
				// object.Equals treats two nulls as equal and compares boxed values by value. For
				// example, setting a boxed 5 over an existing boxed 5 raises no notification.
				if ( !object.Equals(value, this.itemValue) )
				{
					this.itemValue = value;

					// notify of the prop change
					this.NotifyPropChange( PropertyIds.Value );
				}
			}	
		}

		/// <summary>
		/// Used by the designer to serialize the <see cref="Value"/> property.
		/// </summary>
		/// <seealso cref="Value"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeValue()
		{
			// A null value is not written, so a value that was never set comes back as null after
			// a round trip.
			return this.itemValue != null;
		}

		/// <summary>
		/// Used by the designer to reset the <see cref="Value"/> of this item.
		/// </summary>
		/// <seealso cref="Value"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetValue()
		{
			// Only the field is cleared. Unlike the Value setter, this raises no property change
			// notification.
			this.itemValue = null;
		}


		#endregion //Value

		#region SelectedAppearance

		/// <summary>
		/// The appearance that will be used to display the item if it's selected.
		/// </summary>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="HasSelectedAppearance"/>
		[LocalizedDescription("UltraListViewItemBase_P_SelectedAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase SelectedAppearance
		{
			get
			{
				if (this.selectedAppearanceHolder==null)
				{
                    this.selectedAppearanceHolder = new AppearanceHolder();

					// Hook into PropChange 
					//
					this.selectedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.selectedAppearanceHolder.Collection == null &&
					this.Control != null)
				{
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;
				}


				return this.selectedAppearanceHolder.Appearance;
			}

			set
			{
				if ( this.selectedAppearanceHolder == null )
				{
					this.selectedAppearanceHolder = new AppearanceHolder();

					// Hook into PropChange 
					//
					this.selectedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (this.selectedAppearanceHolder.Collection == null &&
					this.Control != null)
				{
					this.selectedAppearanceHolder.Collection = this.Control.Appearances;
				}

				if ( value != this.selectedAppearanceHolder.Appearance )
				{					
					this.selectedAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.SelectedAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this item has a <see cref="SelectedAppearance"/> that has been created.
		/// </summary>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="SelectedAppearance"/>
		/// <seealso cref="HasAppearance"/>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasSelectedAppearance
		{
			get
			{
				if ( this.selectedAppearanceHolder != null )
					return this.selectedAppearanceHolder.HasAppearance;

				return false;
			}
		}

		/// <summary>
		/// Used by the designer to serialize the <see cref="SelectedAppearance"/> property.
		/// </summary>
		/// <seealso cref="SelectedAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSelectedAppearance()
		{
			if (this.HasSelectedAppearance)
				return this.selectedAppearanceHolder.ShouldSerialize();
			
			return false;
		}

		/// <summary>
		/// Used by the designer to reset the <see cref="SelectedAppearance"/> of this item.
		/// </summary>
		/// <seealso cref="SelectedAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSelectedAppearance()
		{
			if (this.HasSelectedAppearance)
			{
				this.selectedAppearanceHolder.Reset();
				this.NotifyPropChange( PropertyIds.SelectedAppearance );
			}
		}

		#endregion //SelectedAppearance	

		#region Control
		/// <summary>
		/// Returns the <see cref="UltraListView"/> that contains the collection that this item is in
		/// </summary>
		public abstract UltraListView Control
		{
			get;
		}
		#endregion // Control		
    
		#region IsSubItem
		/// <summary>
		/// Returns True if the item is a subitem.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		protected internal abstract bool IsSubItem
		{
			get;
		}
		#endregion // IsSubItem
		
		#region EditorOwner

		/// <summary>
		/// Returns an <see cref="EmbeddableEditorOwnerBase"/> implementation
		/// </summary>
		protected internal abstract EmbeddableEditorOwnerBase EditorOwner
		{
			get;
		}
		#endregion // EditorOwner

        #region Base Class Overrides
		#region Reset		

		/// <summary>
		/// Returns the column or item to default values.
		/// </summary>
		public virtual void Reset()
		{
			this.Reset( true );
		}

		/// <summary>
		/// Every reset step is guarded by resetValue. A call with false changes nothing.
		/// </summary>
		internal void Reset( bool resetValue )
		{
			if ( resetValue )
				this.ResetAppearance();

			if ( resetValue )
				this.ResetSelectedAppearance();

			if ( resetValue )
				this.ResetValue();

			if ( resetValue )
				this.ResetTag();
		}
		#endregion //Reset
		
		#region ShouldSerialize		

		/// <summary>
		/// Returns a value that indicates if the properties on this object have been modified or not (e.g. <b>not</b> default values).
		/// </summary>
		public virtual bool ShouldSerialize()
		{
            // The checks stop at the first one that is true. A single non-default property,
            // including the key, is enough for the whole item to be saved.
            if (this.ShouldSerializeAppearance() || 
				this.ShouldSerializeSelectedAppearance() ||
				this.ShouldSerializeKey() ||
                this.ShouldSerializeValue() ||
				this.ShouldSerializeTag())
				return true;

			return false;
		}
		#endregion //ShouldSerialize
		
		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a subobject (e.g. Appearance) has been modified.
		/// </summary>
		/// <param name="propChange">A PropChangeInfo that contains information related to the change that took place.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange) 
		{
			PropertyIds propertyId = PropertyIds.Unused;			

			// The order of these checks matters. A change whose source is the root of either
			// holder is reported as Appearance or SelectedAppearance. Only other changes fall
			// through to the change's own PropId.
			if (propChange.Source is AppearanceBase && 
				this.HasAppearance &&
				propChange.Source == this.appearanceHolder.RootAppearance )			
				propertyId = PropertyIds.Appearance;
			
			else if (propChange.Source is AppearanceBase && 
				this.HasSelectedAppearance &&
				propChange.Source == this.selectedAppearanceHolder.RootAppearance ) 
				propertyId = PropertyIds.SelectedAppearance;
			
			else if (propChange.PropId is PropertyIds)
			{
				// Only ids of type PropertyIds are forwarded. Any other id leaves propertyId as
				// Unused, so this item raises no notification of its own.
				propertyId = (PropertyIds)propChange.PropId;
			}
			
			// Notify the prop change, if necessary
			//
			if ( propertyId != PropertyIds.Unused  )
			{
				this.NotifyPropChange( propertyId, propChange );
			}
			
			// The base handler is always called, even when no notification was raised above.
			base.OnSubObjectPropChanged( propChange );
		}
		#endregion //OnSubObjectPropChanged

		#region InitializeFrom
		/// <summary>
		/// Intializes this item from another.
		/// </summary>
		/// <param name="source">Item we want to initialize from.</param>
		protected void InitializeFrom(UltraListViewItemBase source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			// An item and a subitem cannot be initialized from each other. Two sources of the same
			// kind are allowed.
			if (this is UltraListViewItem && source is UltraListViewSubItem)
				throw new Exception(SR.GetString("Exception_CannotInitializeFromSubItem")); 	
			
			if (this is UltraListViewSubItem && source is UltraListViewItem)				
				throw new Exception(SR.GetString("Exception_CannotInitializeFromItem")); 

			// Resetting first means a property the source does not have ends up at its default
			// here, rather than keeping this item's old setting.
			this.Reset();

            // invoke the property setters so the subobjects get hooked up correctly
            //
			if (source.HasAppearance) this.Appearance = source.Appearance;
			
			// The setters are used rather than the fields, so a holder is created and hooked to
			// this item's change handler before the appearance is stored.
			if (source.HasSelectedAppearance) this.SelectedAppearance = source.SelectedAppearance;
				
			// Value and Tag are copied straight into the fields. Their setters are bypassed, so
			// neither raises a property change notification.
			this.itemValue = source.itemValue;

			this.tagValue = source.tagValue;
		}
		#endregion //InitializeFrom	
		#region Dispose

		/// <summary>
		/// Called when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// Unhook from propchange
			//
			if ( this.appearanceHolder != null )
			{
				// Unhooking ensures the holder no longer calls back into this item after disposal.
				// Clearing the field makes HasAppearance report false from then on.
				this.appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.appearanceHolder = null;
			}
			if ( this.selectedAppearanceHolder != null )
			{
				this.selectedAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.selectedAppearanceHolder = null;
			}

			base.OnDispose();
		}
		#endregion //Dispose

        #region Serialization Methods
        #region Constructor

        /// <summary>
		/// Initializes a new <see cref="UltraListViewItemBase"/> 
		/// </summary>
		protected UltraListViewItemBase(SerializationInfo info, StreamingContext context)
		{
			// Reset everything to defaults
			//
			this.Reset();

			// Everything is reset before the entries are read, so a property absent from the
			// stream keeps its default. Entries with unrecognized names are ignored.
			foreach (SerializationEntry entry in info)
			{
				string name = entry.Name;
				switch (name)
				{
					case "Appearance":
						// Holders restored here are not hooked to the change handler. That hook is
						// added in OnDeserialization.
						this.appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case "SelectedAppearance":
						this.selectedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), null);
						break;
					case TagSerializationName:
						this.Tag = Utils.DeserializeProperty(entry, typeof(object), null);
						break;						
					case "Value":
						this.itemValue = Utils.DeserializeProperty(entry, typeof(object), null);
						break;						
				}
			}
		}
		#endregion //Constructor
		#region GetObjectData

		/// <summary>
		/// Populates a specified <see cref="T:System.Runtime.Serialization.SerializationInfo"/> instance with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> instance to populate with data.</param>
		/// <param name="context">The destination <see cref="T:System.Runtime.Serialization.StreamingContext"/> for the serialization. This parameter can be null.</param>
		/// <exception cref="T:System.Security.SecurityException">
		/// The caller does not have the required permission.
		/// </exception>
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Prepare the APPEARANCE
			//
			if (this.ShouldSerializeAppearance())
			{
				// Only holders that report non-default content are written, so an empty holder
				// comes back as null and is recreated on the next access.
				Utils.SerializeProperty(info, "Appearance", this.appearanceHolder);
			}
			if (this.ShouldSerializeSelectedAppearance())
			{
				Utils.SerializeProperty(info, "SelectedAppearance", this.selectedAppearanceHolder);
			}
			if (this.ShouldSerializeTag())
				this.SerializeTag(info, TagSerializationName);

			if (this.ShouldSerializeValue())
			{
				Utils.SerializeProperty(info, "Value", this.itemValue);
			}
		}

		#endregion //GetObjectData
		#region OnDeserialization
		/// <summary>
		/// Called when the object is deserialized.
		/// </summary>
		/// <param name="sender">The object that initiated the callback.</param>
		protected virtual void OnDeserialization(object sender)
		{
            // This hooks the deserialized holders to the change handler. Until it runs, edits to a
            // restored appearance are not forwarded as property changes of this item.
            if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

			if (this.selectedAppearanceHolder != null)
				this.selectedAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
		}
		#endregion //OnDeserialization
		#endregion // Serialization Methods
		#endregion //Base Class Overrides
    }
}
