#pragma warning disable 1591
#pragma warning disable 618

namespace Infragistics.Win.Misc
{
	using System;
	using System.ComponentModel;
	using System.Globalization;
	using System.Xml.Serialization;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Text;
	using System.Security.Permissions;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms.Design;

    /// <summary>
	/// Class that represents the UltraDesktopAlertButton
	/// </summary>
	[TypeConverter(typeof(UltraDesktopAlertButton.UltraDesktopAlertButtonTypeConverter))]
#pragma warning disable 0618
	[Serializable()]
#pragma warning restore 0618
	public class UltraDesktopAlertButton : Infragistics.Shared.KeyedSubObjectBase
    {
		#region Private Members

		// Object that is used to store the state of the button
		private AppearanceHolder		appearanceHolder;
		private DesktopAlertButtonsCollection	parentCollection;
        private bool                    enabled = true;
        private string                  toolTipText = String.Empty;
        private bool                    visible = true;

        #endregion Private Members

		#region Collection

		/// <summary>
		/// Returns a reference to the collection that contains the button
		/// </summary>
		public DesktopAlertButtonsCollection Collection
		{
			get
			{
				return this.parentCollection;
			}
		}

		internal void InitCollection(DesktopAlertButtonsCollection value)
		{
			// Attaching or detaching raises no notification. Passing null makes Collection and
			// DesktopAlert return null.
			parentCollection = value;
		}

		#endregion Collection

		#region DesktopAlert

		/// <summary>
		/// Returns a reference to the UltraDesktopAlert the button is part of.
		/// </summary>
		public UltraDesktopAlert DesktopAlert
		{
			get
			{
				// The button has no alert until it is placed in a collection.
				if (this.parentCollection == null)
					return null;

				return this.parentCollection.DesktopAlert;
			}
		}

		#endregion DesktopAlert


		#region Appearance

		/// <summary>
		/// The appearance associated with the button
		/// </summary>
		[Infragistics.Shared.LocalizedDescription("UltraDesktopAlertButton_P_Appearance")]
		[Infragistics.Shared.LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder();
					// This subscription routes changes made inside the appearance to
					// OnSubObjectPropChanged. OnDispose removes it.
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// Binding waits until the button has a parent collection. Before that,
				// DesktopAlert is null and the holder stays unbound. The check repeats on every
				// access, so a holder created early is bound to DesktopAlert.Appearances once the
				// button is added.
				if (this.appearanceHolder.Collection == null && DesktopAlert != null)
					this.appearanceHolder.Collection = DesktopAlert.Appearances;

				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder();
					// The setter creates and subscribes the holder in the same way as the getter,
					// so either can run first.
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				if (this.appearanceHolder.Collection == null && DesktopAlert != null)
					this.appearanceHolder.Collection = DesktopAlert.Appearances;

				// Casting both sides to object makes this a reference comparison that skips any
				// overloaded operator. Assigning the same instance again raises no notification.
				if (value != this.appearanceHolder.Appearance)
				{
					this.appearanceHolder.Appearance = value;

					this.NotifyPropChange( DesktopAlertPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// Returns true if this instance has an AppearanceHolder
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				return null != this.appearanceHolder && 
					this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Returns true if the Appearance property needs to be persisted.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAppearance()
		{
			// HasAppearance is tested first, so appearanceHolder is known to be non-null when
			// ShouldSerialize is called on it.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property to its default state.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// When there is no holder or no appearance, this does nothing and raises no
			// notification.
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();

				this.NotifyPropChange( DesktopAlertPropertyIds.Appearance );
			}
		}

		#endregion Appearance

        #region Enabled

        /// <summary>
        /// Gets/sets whether the button is enabled
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                if ( value != enabled )
                {
                    enabled = value;

                    this.NotifyPropChange(DesktopAlertPropertyIds.Enabled);
                }                
            }
        }

        /// <summary>
        /// Returns true if the <see cref="Enabled"/> property of the UltraDesktopAlertButton needs to be persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeEnabled()
        {
            // The field starts as true, so only false differs from the default and needs
            // persisting.
            return false == enabled;
        }

        /// <summary>
        /// Resets the <see cref="Enabled"/> property of the UltraDesktopAlertButton to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnabled()
        {
            this.Enabled = true;
        }

        #endregion Enabled

        #region ToolTipText

        /// <summary>
        /// Gets/sets text that is displayed in the tooltip
        /// </summary>
        public string ToolTipText
        {
            get
            {
                return toolTipText;
            }
            set
            {
                // String inequality compares by value here. Setting equal text in a new instance
                // raises no notification.
                if ( value != toolTipText )
                {
                    toolTipText = value;

                    this.NotifyPropChange(DesktopAlertPropertyIds.ToolTipText);
                }                
            }
        }

        /// <summary>
        /// Returns true if the <see cref="ToolTipText"/> property of the UltraDesktopAlertButton needs to be persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeToolTipText()
        {
            // The setter accepts null, so both null and empty text count as the default and are
            // not persisted.
            return null != toolTipText && toolTipText.Length > 0;
        }

        /// <summary>
        /// Resets the <see cref="ToolTipText"/> property of the UltraDesktopAlertButton to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipText()
        {
            this.ToolTipText = string.Empty;
        }

        #endregion ToolTipText

        #region Visible

        /// <summary>
        /// Gets/sets whether the button is visible
        /// </summary>
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                if ( value != visible )
                {
                    visible = value;

                    this.NotifyPropChange(DesktopAlertPropertyIds.Visible);
                }                
            }
        }

        /// <summary>
        /// Returns true if the <see cref="Visible"/> property of the UltraDesktopAlertButton needs to be persisted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeVisible()
        {
            // The field starts as true, so only a hidden button needs persisting.
            return false == visible;
        }

        /// <summary>
        /// Resets the <see cref="Visible"/> property of the UltraDesktopAlertButton to its default state.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetVisible()
        {
            this.Visible = true;
        }

        #endregion Visible

        #region OnSubObjectPropChanged
		/// <summary>
		/// Invoked when a property of an object which has been added to the collection of subobjects is modified. 
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			DesktopAlertPropertyIds propId =  DesktopAlertPropertyIds.Undefined;

			// A change from the holder's root appearance is reported as an Appearance change on
			// this button. Otherwise the id is passed on only if it is a DesktopAlertPropertyIds
			// value. Ids of any other type are not reported from here.
			if (propChange.Source is AppearanceBase && this.HasAppearance && propChange.Source == appearanceHolder.RootAppearance)
			{
				propId = DesktopAlertPropertyIds.Appearance;
			}
			else if (propChange.PropId is DesktopAlertPropertyIds )
			{
				propId = (DesktopAlertPropertyIds)propChange.PropId;

			}

			if ( propId != DesktopAlertPropertyIds.Undefined )
				this.NotifyPropChange( propId, propChange );

			// The base handler runs in every case, including when nothing was reported above.
			base.OnSubObjectPropChanged(propChange);		
		}

		#endregion OnSubObjectPropChanged

        #region ShouldSerialize

        /// <summary>
        /// Returns true if any properties needs to be persisted.
        /// </summary>
        public bool ShouldSerialize()
        {                                                
            // Key and Tag come from the base class. Evaluation stops at the first property that
            // needs persisting.
            return this.ShouldSerializeAppearance() ||
                    this.ShouldSerializeEnabled() ||
                    this.ShouldSerializeKey() ||
					this.ShouldSerializeTag() ||
                    this.ShouldSerializeToolTipText() ||
                    this.ShouldSerializeVisible();
				
        }

        #endregion ShouldSerialize
		
		#region Reset
        /// <summary>
        /// Resets all properties to their default state.
        /// </summary>
        public void Reset()
        {
            // Each reset goes through its property setter or raises a notification only when
            // something changes. A button already at its defaults stays silent.
            this.ResetAppearance();            
            this.ResetEnabled();
            this.ResetKey();
			this.ResetTag();
            this.ResetToolTipText();
            this.ResetVisible();            
        }
		#endregion Reset		

		#region OnDispose
        /// <summary>
        /// Called when this object has been disposed
        /// </summary>
		protected override void OnDispose()
		{
			if (this.appearanceHolder != null)
			{
				// Unhooking the handler stops the holder from calling back into a disposed button.
				// A later read of Appearance would create a new holder.
				this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

				this.appearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion OnDispose

		#region UltraDesktopAlertButtonTypeConverter
		
		/// <summary>
		/// Type converter for the UltraDesktopAlertButton class.
		/// </summary>
		public sealed class UltraDesktopAlertButtonTypeConverter : TypeConverter
		{
			/// <summary>
			/// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="destinationType">A Type that represents the type you want to convert to.</param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo( ITypeDescriptorContext context, Type destinationType ) 
			{
				if ( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) )
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo. If null is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// A null target type is rejected before any comparison is made.
				if (destinationType == null)
					throw new ArgumentNullException(Infragistics.Shared.ResourceStrings.GetString("LE_V2_Exception_13"));

				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is UltraDesktopAlertButton)
				{
					// Only a public parameterless constructor is looked up. isComplete is false,
					// so the designer writes the remaining properties as separate statements. If
					// no such constructor exists, the base conversion runs instead.
					ConstructorInfo constructor = value.GetType().GetConstructor(new Type[0]);
					if ( constructor != null)
						return new InstanceDescriptor(constructor, new object[]{}, false);
				}

				return base.ConvertTo (context, culture, value, destinationType);
			}
		}

		#endregion UltraDesktopAlertButtonTypeConverter

	} // end  UltraDesktopAlertButton
}
#pragma warning restore 1591
#pragma warning restore 618
