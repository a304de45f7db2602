using System;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.Design;
using Infragistics.Shared.Serialization;



namespace Infragistics.Win.UltraWinExplorerBar
{
    /// <summary>
    /// Contains the appearance properties for an <see cref="UltraExplorerBarItem"/>.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [Serializable()]
    public class UltraExplorerBarItemAppearances : Infragistics.Shared.SubObjectBase, ISerializable
    {

        #region Private Variables

        private UltraExplorerBarItemSettings    itemSettings;
        private AppearanceHolder                activeAppearanceHolder;
        private AppearanceHolder                appearanceHolder;
        private AppearanceHolder                editAppearanceHolder;
        private AppearanceHolder                hotTrackAppearanceHolder;
        private AppearanceHolder                checkedAppearanceHolder;
        private bool                            isInitializing = false;

        #endregion Private Variables

        #region Constructor

        internal UltraExplorerBarItemAppearances( ) : base( )
		{
		}

        internal UltraExplorerBarItemAppearances( UltraExplorerBarItemSettings itemSettings )
        {
            this.itemSettings = itemSettings;
        }

		#endregion Constructor

        #region Serializtion Support



        /// <summary>
        /// Rebuilds the holders from whatever entries were stored. Entries with unknown names are
        /// skipped, and any holder with no entry stays null. The holders are not hooked to change
        /// notifications or tied to the bar's appearance collection here; Initialize does that once
        /// the owning settings are known.
        /// </summary>
        protected UltraExplorerBarItemAppearances(SerializationInfo info, StreamingContext context)
        {
            // The stream is walked entry by entry rather than read by name, so a missing entry
            // never throws. Only the appearances that were written out by GetObjectData come back.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

				
            while ( enumerator.MoveNext() )
            {
                SerializationEntry currentEntry = enumerator.Current;

                switch ( currentEntry.Name)
                {
                    

                    case "ActiveAppearance":
                        {
                            activeAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( currentEntry, typeof(AppearanceHolder), null );
                            break;
                        }

                    case "Appearance":
                        {
                            
                            appearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( currentEntry, typeof(AppearanceHolder),
                                null );
                            break;
                        }

                        
                    case "EditAppearance":
                        {
                            editAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( currentEntry, typeof(AppearanceHolder),
                                null );
                            break;
                        }

                  
					case "HotTrackAppearance":
						{
							hotTrackAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(currentEntry, typeof(AppearanceHolder),
								null);
							break;
						}

                    case "CheckedAppearance":
                        {
                            checkedAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(currentEntry, typeof(AppearanceHolder),
                                null);
                            break;
                        }

                        #region Base Class Overrides

                    // The tag shares the stream with the appearances under the base class's
                    // reserved entry name.
                    case SubObjectBase.TagSerializationName:
                    {
                        this.DeserializeTag( currentEntry );
                        break;
                    }

                        #endregion // Base Class Overrides

                }
            }
        }


		/// <summary>
		/// Writes only the appearances whose ShouldSerialize check passes. An unset or default
		/// appearance leaves no entry, and the matching holder is null after deserializing. The
		/// entry names must stay in step with the cases in the deserializing constructor.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter=true)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
			
        	if (this.ShouldSerializeActiveAppearance())
            {
                Utils.SerializeProperty( info,"ActiveAppearance",activeAppearanceHolder);
            }

            if (this.ShouldSerializeAppearance())
            {
                Utils.SerializeProperty( info,"Appearance",appearanceHolder);
            }

            
            if (this.ShouldSerializeEditAppearance())
            {
                Utils.SerializeProperty( info,"EditAppearance",editAppearanceHolder);
            }

            
			if (this.ShouldSerializeHotTrackAppearance())
			{
				Utils.SerializeProperty(info, "HotTrackAppearance", hotTrackAppearanceHolder);
			}

            if (this.ShouldSerializeCheckedAppearance())
            {
                Utils.SerializeProperty(info, "CheckedAppearance", checkedAppearanceHolder);
            }

            #region Base Class Overrides

            // The tag is written last. Order does not matter when reading back, because entries
            // are matched by name.
            this.SerializeTag( info );

            #endregion // Base Class Overrides

        }

        #endregion Serializtion Support

		#region Base Class Overrides

        /// <summary>
        /// Turns a change raised by one of the five root appearances into a change notice for the
        /// matching property. The checks run from Appearance to CheckedAppearance. If the same
        /// appearance object were assigned to two properties, only the first match in that order
        /// would be reported. Changes from any other source are dropped here.
        /// </summary>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            if (this.HasAppearance && this.appearanceHolder.RootAppearance == propChange.Source)
                this.NotifyPropChange(PropertyIds.Appearance, propChange);
            else if (this.HasActiveAppearance && this.activeAppearanceHolder.RootAppearance == propChange.Source)
                this.NotifyPropChange(PropertyIds.ActiveAppearance, propChange);
            else if (this.HasEditAppearance && this.editAppearanceHolder.RootAppearance == propChange.Source)
                this.NotifyPropChange(PropertyIds.EditAppearance, propChange);
            else if (this.HasHotTrackAppearance && this.hotTrackAppearanceHolder.RootAppearance == propChange.Source)
                this.NotifyPropChange(PropertyIds.HotTrackAppearance, propChange);
            else if (this.HasCheckedAppearance && this.checkedAppearanceHolder.RootAppearance == propChange.Source)
                this.NotifyPropChange(PropertyIds.CheckedAppearance, propChange);
        }

		#endregion // Base Class Overrides

		#region ToString

		/// <summary>
		/// Returns a String representation of this object instance.
		/// </summary>
		public override string ToString()
		{
			// Returns an empty string so that the expandable property grid shows no summary text
			// next to this object.
			return string.Empty;
		}

        #endregion ToString

        #region PropertyMappings

        #region Appearance Related

        /// <summary>
        /// Returns or sets a structure that contains appearance properties for the UltraExplorerBar element.
        /// </summary>
        /// <remarks>
        /// <para><b>Note: </b> To ensure that the UltraExplorerBar's Appearances are inherited by this item and that all of the element properties are coordinated, use one of the following methods to set the colors of the UltraExplorerBar and its children:<br/><br/>
        /// UltraExplorerBar.BackColor<br/>
        /// UltraExplorerBar.ForeColor.</para>
        /// <para>Alternatively, remember to use the <see cref="UltraExplorerBar.UseAppStyling"/> property if you do not want to continue to use the effect properties.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBarItemAppearances_P_Appearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase Appearance
		{
			// Reading the property creates the holder when it is missing. Reading alone therefore
			// allocates a holder, but HasAppearance stays false until an appearance is actually
			// set on it.
			get
			{
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.appearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                // The holder is tied to the bar's shared appearance collection on every read. This
                // way a holder created before the item joined a bar picks up the collection later.
                // With no bar, the holder keeps whatever collection it had.
                if (this.ExplorerBar != null)
                    this.appearanceHolder.Collection = ExplorerBar.Appearances;

				return this.appearanceHolder.Appearance;
			}

			set
			{
				// The assignment is skipped only when a holder already exists, already has an
				// appearance, and that appearance is the same value. Assigning the same value
				// again raises no notice. Assigning to an empty holder always goes through, even
				// when the value is null.
				if (this.appearanceHolder == null || !this.appearanceHolder.HasAppearance ||
					value != this.appearanceHolder.Appearance)
				{
					if (this.appearanceHolder == null)
					{
						this.appearanceHolder = new AppearanceHolder();

						// Hook into the prop change notifications of the 
						// appearance
						//
						this.appearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

                    if (this.ExplorerBar != null)
                        this.appearanceHolder.Collection = ExplorerBar.Appearances;

					this.appearanceHolder.Appearance = value;

					// Notices are held back while InitializeFrom copies from another instance, so
					// a clone raises no change events for properties it is only copying.
					if (!this.isInitializing)
						NotifyPropChange( PropertyIds.Appearance );
				}
			}
		}

        /// <summary>
        /// Returns true if the <see cref="Appearance"/> has been set.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get
			{
				// A holder that was created just by reading the property does not count as set.
				return null != this.appearanceHolder && this.appearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected bool ShouldSerializeAppearance()
        {
            // Set alone is not enough: the holder must also report something worth writing. An
            // appearance that was set but left at its defaults is not serialized.
            return this.HasAppearance &&
               this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets properties to their default values
		/// </summary>
		/// <seealso cref="Appearance"/>
		/// <seealso cref="HasAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// When nothing is set there is nothing to reset, so no notice is raised. A holder
			// created only by reading the property stays as it is.
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				NotifyPropChange( PropertyIds.Appearance );
			}
		}

        /// <summary>
        /// Returns or sets a structure that contains appearance properties for an <see cref="UltraExplorerBarGroup"/></b>.
        /// </summary>
        /// <remarks>
        /// <para><b>Note:</b> In addition to setting this property for an item, the style must be set to <b>ItemStyle.Vista</b> to force the use of these appearance settings.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBarItemAppearances_P_ActiveAppearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase ActiveAppearance
		{
			// Same lazy create-and-hook pattern as Appearance. The holder is created on first
			// read, and the shared collection is reattached on each read while a bar is present.
			get
			{
				if (this.activeAppearanceHolder == null)
				{
                    this.activeAppearanceHolder = new AppearanceHolder();

					// Hook into the prop change notifications of the 
					// appearance
					//
                    this.activeAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                if (this.ExplorerBar != null)
                    this.activeAppearanceHolder.Collection = ExplorerBar.Appearances;

                return this.activeAppearanceHolder.Appearance;
			}

			set
			{
				// Same rule as Appearance: reassigning the identical value is a no-op and raises
				// no notice.
				if (this.activeAppearanceHolder == null || !this.activeAppearanceHolder.HasAppearance ||
					value != this.activeAppearanceHolder.Appearance)
				{
					if (this.activeAppearanceHolder == null)
					{
						// Create the appearance
						//
						this.activeAppearanceHolder = new AppearanceHolder();

						// Hook into the prop change notifications of the 
						// appearance
						//
						this.activeAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

                    if (this.ExplorerBar != null)
                        this.activeAppearanceHolder.Collection = ExplorerBar.Appearances;

					this.activeAppearanceHolder.Appearance = value;

					// Held back during InitializeFrom, as with the other four appearances.
					if (!this.isInitializing)
						NotifyPropChange( PropertyIds.ActiveAppearance );
				}
			}
		}

        
		/// <summary>
		/// Returns true if the <see cref="ActiveAppearance"/> has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActiveAppearance
		{
			get
			{
                return null != this.activeAppearanceHolder && this.activeAppearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected bool ShouldSerializeActiveAppearance()
        {
            return this.HasActiveAppearance &&
               this.activeAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets properties to their default values
        /// </summary>
        /// <seealso cref="ActiveAppearance"/>
        /// <seealso cref="HasActiveAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveAppearance()
        {
            if (this.HasActiveAppearance)
            {
                this.activeAppearanceHolder.Reset();
                NotifyPropChange(PropertyIds.ActiveAppearance);
            }
        }

        /// <summary>
        /// Returns or sets a structure that contains appearance properties for an <see cref="UltraExplorerBarGroup"/></b>.
        /// </summary>
        /// <remarks>
        /// <para><b>Note:</b> In addition to setting this property for an item, the style must be set to <b>ItemStyle.Vista</b> to force the use of these appearance settings.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBarItemAppearances_P_EditAppearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase EditAppearance
		{
			// Lazy creation as for Appearance. The holder exists after any read, whether or not
			// anything is set.
			get
			{
				if (this.editAppearanceHolder == null)
				{

					this.editAppearanceHolder = new AppearanceHolder();

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.editAppearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                if (this.ExplorerBar != null)
                    this.editAppearanceHolder.Collection = ExplorerBar.Appearances;

                return this.editAppearanceHolder.Appearance;
			}

			set
			{
				// Same skip-on-same-value rule as the other appearance setters.
				if (this.editAppearanceHolder == null || !this.editAppearanceHolder.HasAppearance ||
					value != this.editAppearanceHolder.Appearance)
				{
					if (this.editAppearanceHolder == null)
					{

						// Create the appearance
						//
						this.editAppearanceHolder = new AppearanceHolder();

						// Hook into the prop change notifications of the 
						// appearance
						//
						this.editAppearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

                    if (this.ExplorerBar != null)
                        this.editAppearanceHolder.Collection = ExplorerBar.Appearances;

					this.editAppearanceHolder.Appearance = value;

					if (!this.isInitializing)
						NotifyPropChange( PropertyIds.EditAppearance );
				}
			}
		}

        /// <summary>
        /// Returns true if the <see cref="EditAppearance"/> has been set.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasEditAppearance
		{
			get
			{
				return null != this.editAppearanceHolder && this.editAppearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected bool ShouldSerializeEditAppearance()
        {
            return this.HasEditAppearance &&
               this.editAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets properties to their default values
		/// </summary>
		/// <seealso cref="EditAppearance"/>
		/// <seealso cref="HasEditAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditAppearance()
		{
			if (this.HasEditAppearance)
			{
				this.editAppearanceHolder.Reset();
				NotifyPropChange( PropertyIds.EditAppearance );
			}
		}

        /// <summary>
        /// Returns or sets a structure that contains appearance properties for an <see cref="UltraExplorerBarGroup"/></b>
        /// when the mouse is over the item.
        /// </summary>
        /// <remarks>
        /// <para><b>Note:</b> In addition to setting this property for an item, the style must be set to <b>ItemStyle.Vista</b> to force the use of these appearance settings.</para>
        /// </remarks>
        [LocalizedDescription("LD_UltraExplorerBarItemAppearances_P_HotTrackAppearance")]
        [LocalizedCategory("LC_Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase HotTrackAppearance
		{
			// Lazy creation as for Appearance. The holder exists after any read, whether or not
			// anything is set.
			get
			{
				if (this.hotTrackAppearanceHolder == null)
				{
					this.hotTrackAppearanceHolder = new AppearanceHolder();

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.hotTrackAppearanceHolder.SubObjectPropChanged +=new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                if (this.ExplorerBar != null)
                    this.hotTrackAppearanceHolder.Collection = ExplorerBar.Appearances;

                return this.hotTrackAppearanceHolder.Appearance;
			}

			set
			{
				// Same skip-on-same-value rule as the other appearance setters.
				if (this.hotTrackAppearanceHolder == null || !this.hotTrackAppearanceHolder.HasAppearance ||
					value != this.hotTrackAppearanceHolder.Appearance)
				{
					if (this.hotTrackAppearanceHolder == null)
					{
						// Create the appearance
						//
						this.hotTrackAppearanceHolder = new AppearanceHolder();

						// Hook into the prop change notifications of the 
						// appearance
						//
						this.hotTrackAppearanceHolder.SubObjectPropChanged +=new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

                    if (this.ExplorerBar != null)
                        this.hotTrackAppearanceHolder.Collection = ExplorerBar.Appearances;

					this.hotTrackAppearanceHolder.Appearance = value;

					if (!this.isInitializing)
						NotifyPropChange( PropertyIds.HotTrackAppearance );
				}
			}
		}

        /// <summary>
        /// Returns true if the <see cref="HotTrackAppearance"/> has been set.
        /// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackAppearance
		{
			get
			{
				return null != this.hotTrackAppearanceHolder && this.hotTrackAppearanceHolder.HasAppearance;
			}
		}

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected bool ShouldSerializeHotTrackAppearance()
        {
            return this.HasHotTrackAppearance &&
               this.hotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets properties to their default values
		/// </summary>
		/// <seealso cref="HotTrackAppearance"/>
		/// <seealso cref="HasHotTrackAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetHotTrackAppearance()
		{
			if (this.HasHotTrackAppearance)
			{
				this.hotTrackAppearanceHolder.Reset();
				NotifyPropChange( PropertyIds.HotTrackAppearance );
			}
		}

        /// <summary>
        /// Returns or sets a structure that contains appearance properties for an <see cref="UltraExplorerBarGroup"/></b>
        /// when the item is checked;
        /// </summary>
        [LocalizedDescription("LD_UltraExplorerBarItemAppearances_P_CheckedAppearance")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase CheckedAppearance
        {
            // Lazy creation as for Appearance. The holder exists after any read, whether or not
            // anything is set.
            get
            {
                if (this.checkedAppearanceHolder == null)
                {
                    this.checkedAppearanceHolder = new AppearanceHolder();

                    // Hook into the prop change notifications of the 
                    // appearance
                    //
                    this.checkedAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }

                if (this.ExplorerBar != null)
                    this.checkedAppearanceHolder.Collection = ExplorerBar.Appearances;

                return this.checkedAppearanceHolder.Appearance;
            }

            set
            {
                // Same skip-on-same-value rule as the other appearance setters.
                if (this.checkedAppearanceHolder == null || !this.checkedAppearanceHolder.HasAppearance ||
                    value != this.checkedAppearanceHolder.Appearance)
                {
                    if (this.checkedAppearanceHolder == null)
                    {
                        this.checkedAppearanceHolder = new AppearanceHolder();

                        // Hook into the prop change notifications of the 
                        // appearance
                        //
                        this.checkedAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    }

                    if (this.ExplorerBar != null)
                        this.checkedAppearanceHolder.Collection = ExplorerBar.Appearances;

                    this.checkedAppearanceHolder.Appearance = value;

                    if (!this.isInitializing)
                        NotifyPropChange(PropertyIds.CheckedAppearance);
                }
            }
        }

        /// <summary>
        /// Returns true if the <see cref="CheckedAppearance"/> has been set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasCheckedAppearance
        {
            get
            {
                return null != this.checkedAppearanceHolder && this.checkedAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected bool ShouldSerializeCheckedAppearance()
        {
            return this.HasCheckedAppearance &&
               this.checkedAppearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets properties to their default values
        /// </summary>
        /// <seealso cref="CheckedAppearance"/>
        /// <seealso cref="HasCheckedAppearance"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCheckedAppearance()
        {
            if (this.HasCheckedAppearance)
            {
                this.checkedAppearanceHolder.Reset();
                NotifyPropChange(PropertyIds.CheckedAppearance);
            }
        }

        #endregion Appearance Related

        #endregion PropertyMappings

        #region Properties

        internal UltraExplorerBarItemSettings ItemSettings { get { return this.itemSettings; } }
        /// <summary>
        /// ItemSettings is read here without a null check.
        /// </summary>
        internal UltraExplorerBarItem Item { get { return this.ItemSettings.Item; } }
        /// <summary>
        /// Returns null when no settings are attached, as for instances made by the parameterless
        /// constructor or by deserializing. All the collection hookups test for this null.
        /// </summary>
        internal UltraExplorerBar ExplorerBar { get { return null != this.itemSettings ? this.itemSettings.ExplorerBar : null; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets all items to their default state.
        /// </summary>
        /// <seealso cref="ResetAppearance"/>
		/// <seealso cref="ResetActiveAppearance"/>
		/// <seealso cref="ResetEditAppearance"/>
        /// <seealso cref="ResetHotTrackAppearance"/>
		/// <seealso cref="ResetTag"/>
		public virtual void Reset()
		{
			// Each reset below raises its own notice only if its appearance was set, so resetting
			// an empty instance raises none. CheckedAppearance is reset here too, even though the
			// cref list above leaves it out.
			this.ResetAppearance();

            this.ResetActiveAppearance();

			this.ResetEditAppearance();

			
			this.ResetHotTrackAppearance();

            this.ResetCheckedAppearance();

			this.ResetTag();
		}

        /// <summary>
        /// Returns a boolean indicating whether the holder of this object should serialize anything.
        /// </summary>
        /// <returns>A boolean indicating whether the holder of this object should serialize anything.</returns>
        protected internal virtual bool ShouldSerialize()
        {
            // True if any single appearance or the tag needs writing. This feeds the owner's
            // decision on whether to serialize this object at all.
            return
                   this.ShouldSerializeAppearance() || this.ShouldSerializeActiveAppearance() || this.ShouldSerializeEditAppearance()
              || this.ShouldSerializeHotTrackAppearance() || this.ShouldSerializeCheckedAppearance()
              || this.ShouldSerializeTag();
        }

        /// <summary>
        /// The copy has no settings attached, so its ExplorerBar is null. Its holders are not tied
        /// to any collection until Initialize is called with settings.
        /// </summary>
        internal UltraExplorerBarItemAppearances Clone()
		{
			UltraExplorerBarItemAppearances appearances = new UltraExplorerBarItemAppearances();

			// The appearances are cloned, not shared, so later edits to this instance do not reach
			// the copy. Only the five appearances are copied; the tag is not.
			appearances.InitializeFrom(this);

			return appearances;
		}

        /// <summary>
        /// Attaches this object to settings and, when a bar is reachable, ties every existing
        /// holder to the bar's collection and hooks its notifications. This is the step that wires
        /// up holders created by deserializing or cloning. Holders that are still null are left for
        /// the lazy getters to create. With no bar reachable, nothing is wired.
        /// </summary>
        internal void Initialize( UltraExplorerBarItemSettings itemSettings )
		{
            this.itemSettings = itemSettings;

			if (null != ExplorerBar)
			{
				if (null != this.appearanceHolder)
				{
					this.appearanceHolder.Collection = ExplorerBar.Appearances;

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.appearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                if (null != this.activeAppearanceHolder)
				{
                    this.activeAppearanceHolder.Collection = ExplorerBar.Appearances;

					// Hook into the prop change notifications of the 
					// appearance
					//
                    this.activeAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if (null != this.editAppearanceHolder)
				{
					this.editAppearanceHolder.Collection = ExplorerBar.Appearances;

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.editAppearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				
				if (null != this.hotTrackAppearanceHolder)
				{
					this.hotTrackAppearanceHolder.Collection = ExplorerBar.Appearances;

					// Hook into the prop change notifications of the 
					// appearance
					//
					this.hotTrackAppearanceHolder.SubObjectPropChanged +=new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

                if (null != this.checkedAppearanceHolder)
                {
                    this.checkedAppearanceHolder.Collection = ExplorerBar.Appearances;

                    // Hook into the prop change notifications of the 
                    // appearance
                    //
                    this.checkedAppearanceHolder.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                }
			}
		}

		internal void InitializeFrom(UltraExplorerBarItemAppearances source)
		{
			// While this flag is set the setters raise no change notices. The finally block clears
			// it even if a clone or an assignment throws, so notices are not left switched off.
			this.isInitializing = true;
			
			try
			{
				// Only appearances that are set on the source are copied. Reading an unset one
				// would create an empty holder on the source as a side effect.
				if (source.HasAppearance)
					this.Appearance = source.Appearance.Clone() as AppearanceBase;

				if (source.HasActiveAppearance)
					this.ActiveAppearance = source.ActiveAppearance.Clone() as AppearanceBase;

				if (source.HasEditAppearance)
					this.EditAppearance = source.EditAppearance.Clone() as AppearanceBase;

                if (source.HasHotTrackAppearance)
                    this.HotTrackAppearance = source.HotTrackAppearance.Clone() as AppearanceBase;

                if (source.HasCheckedAppearance)
                    this.CheckedAppearance = source.CheckedAppearance.Clone() as AppearanceBase;
			}
			finally
			{
				this.isInitializing = false;
			}
		}

        #endregion Methods
    }
}
