/*
 * Keeps one CaptionButtonAppearances per caption button id in a lazily built dictionary, with the
 * Undefined id holding a default entry that is resolved for every button. The public properties
 * create their entry on first read, while the Has*, ShouldSerialize*, Reset*, Reset,
 * ShouldSerialize and serialization members test the dictionary first so they do not add entries.
 * Each stored entry is hooked to SubObjectPropChangeHandler, and OnSubObjectPropChanged maps the
 * changed entry to a FormButtonPropertyIds value before notifying listeners.
 * ResolveCaptionButtonAppearance merges a button's own entry and then the default entry into one
 * AppearanceData. The serialization constructor reads back the same entry names that
 * GetObjectDataHelper writes.
 */
using System;

namespace Infragistics.Win.UltraWinForm
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Security.Permissions;
    using UIAppearanceResolutionOrder = Infragistics.Win.UltraWinForm.UltraFormManager.AppearanceResolutionPhase;

    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;

    /// <summary>
    /// AppearancesCollection for the buttons in the caption area of the form (buttons at the right side of the caption, also known as System Menu buttons).
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CaptionButtonsAppearances : Infragistics.Shared.SubObjectBase, ISerializable
    {
		/// <summary>
		/// Collection to store per button appearances.
		/// </summary>
        private Dictionary<SystemButtonId, CaptionButtonAppearances> buttonAppearancesCache;

		/// <summary>
		/// Owner handed to every CaptionButtonAppearances that GetButtonAppearances creates; only
		/// the internal constructor sets it.
		/// </summary>
		private Infragistics.Win.UltraWinForm.UltraFormManager manager;

		/// <summary>
		/// Starts with no dictionary; the first property read or ButtonAppearancesCache access
		/// builds it.
		/// </summary>
		internal CaptionButtonsAppearances( Infragistics.Win.UltraWinForm.UltraFormManager manager )
		{
			this.manager = manager;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
        protected CaptionButtonsAppearances(SerializationInfo info, StreamingContext context)
        {

            // Each case name matches a name written by GetObjectDataHelper; storing through
            // ButtonAppearancesCache builds the dictionary on the first match, and entries with no
            // matching case are skipped.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    // The Undefined id holds the default appearances, which
                    // ResolveCaptionButtonAppearance applies after any button's own entry.
                    case "DefaultButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.Undefined] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
                    case "CloseButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.Close] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
                    case "ContextHelpButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.ContextHelp] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
                    case "MaximizeButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.Maximize] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
                    case "MinimizeButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.Minimize] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
                    case "RestoreButtonAppearances":
                        this.ButtonAppearancesCache[SystemButtonId.Restore] = (CaptionButtonAppearances)Utils.DeserializeProperty(entry, typeof(CaptionButtonAppearances), null);
                        break;
					// The tag is restored through the base class helper, pairing with SerializeTag
					// in GetObjectDataHelper.
					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
                }
            }

            // Hook each loaded appearance so its changes reach OnSubObjectPropChanged.
            if (null != this.buttonAppearancesCache)
            {
                // Hooking runs only after the whole info has been read; null values stay in the
                // dictionary but are skipped here, and HasCachedButtonAppearances treats them as
                // absent.
                foreach (CaptionButtonAppearances butAppear in this.buttonAppearancesCache.Values)
                {
                    if (null != butAppear)
                        butAppear.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
            }
        }

        #region Base Overrides

		/// <summary>
		/// Called when object is being disposed.
		/// </summary>
        protected override void OnDispose()
        {
            // Each entry is unhooked before it is disposed, so it no longer raises changes into
            // this object.
            if (null != this.buttonAppearancesCache)
            {
                foreach (SystemButtonId buttonID in this.buttonAppearancesCache.Keys)
                {
                    CaptionButtonAppearances butAppear = this.buttonAppearancesCache[buttonID];
                    // A new delegate over the same handler method compares equal to the one added
                    // earlier, so this removes that subscription.
                    butAppear.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                    butAppear.Dispose();
                }
                // Clearing and nulling the field makes every Has* check false afterwards; a later
                // property read would build a new dictionary.
                this.buttonAppearancesCache.Clear();
                this.buttonAppearancesCache = null;
            }

            base.OnDispose();
        }

		/// <summary>
		/// Called when a sub object's prop has changed.
		/// </summary>
		/// <param name="propChange"></param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            // Stays Undefined when the source is none of the cached entries, and the notification
            // below is still sent with that id.
            FormButtonPropertyIds propWhich = FormButtonPropertyIds.Undefined;

            // Each Has* test comes before the property read because the getters create missing
            // entries; testing first keeps a change event from adding entries. Example: a change
            // raised by the Close entry, with no default entry cached, fails the first test and
            // matches CloseButtonAppearances.
            if (this.HasDefaultButtonAppearances && propChange.Source == this.DefaultButtonAppearances)
                propWhich = FormButtonPropertyIds.DefaultButtonAppearances;
            else if (this.HasCloseButtonAppearances && propChange.Source == this.CloseButtonAppearances)
                propWhich = FormButtonPropertyIds.CloseButtonAppearances;
            else if (this.HasContextHelpButtonAppearances && propChange.Source == this.ContextHelpButtonAppearances)
                propWhich = FormButtonPropertyIds.ContextHelpButtonAppearances;
            else if (this.HasMaximizeButtonAppearances && propChange.Source == this.MaximizeButtonAppearances)
                propWhich = FormButtonPropertyIds.MaximizeButtonAppearances;
            else if (this.HasMinimizeButtonAppearances && propChange.Source == this.MinimizeButtonAppearances)
                propWhich = FormButtonPropertyIds.MinimizeButtonAppearances;
            else if (this.HasRestoreButtonAppearances && propChange.Source == this.RestoreButtonAppearances)
                propWhich = FormButtonPropertyIds.RestoreButtonAppearances;

            //Let the observer know that our properties have changed
            this.NotifyPropChange(propWhich, propChange);
        }

        /// <summary>
        /// Converts object to string representation.
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Returns empty text in every case, whatever entries exist.
            return string.Empty;
        }

        #endregion Base Overrides

        #region Properties

        #region DefaultButtonAppearances

        /// <summary>
        /// Determines the appearance of the <see cref="SystemButtonId.Undefined" /> type button in the main menu.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_DefaultButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances DefaultButtonAppearances
        {
            get
            {
                // Passing true creates, hooks and stores the Undefined entry when it is missing,
                // so this getter does not return null.
                return this.GetButtonAppearances(SystemButtonId.Undefined, true);
            }
        }

        internal bool HasDefaultButtonAppearances
        {
            get
            {
                // Tests the cache without creating anything, unlike the getter above.
                return this.HasCachedButtonAppearances(SystemButtonId.Undefined);
            }
        }

        internal bool ShouldSerializeDefaultButtonAppearances()
        {
            // Only an existing entry that reports ShouldSerialize is written, and reading the
            // state this way does not create the entry.
            return (this.HasDefaultButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.Undefined].ShouldSerialize());
        }

        /// <summary>
        /// Resets DefaultButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDefaultButtonAppearances()
        {
            // Resets the entry in place rather than removing it, and does nothing when the entry
            // was never created.
            if (this.HasDefaultButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.Undefined].Reset();
        }

        #endregion // DefaultButtonAppearances

        #region CloseButtonAppearances

        /// <summary>
        /// Determines the appearance for the Close system menu button.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_CloseButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances CloseButtonAppearances
        {
            get
            {
                // Same create-on-read rule as DefaultButtonAppearances, keyed by
                // SystemButtonId.Close.
                return this.GetButtonAppearances(SystemButtonId.Close, true);
            }
        }

        internal bool HasCloseButtonAppearances
        {
            get
            {
                return this.HasCachedButtonAppearances(SystemButtonId.Close);
            }
        }

        internal bool ShouldSerializeCloseButtonAppearances()
        {
            // The Has test short-circuits first, so the indexer only runs for a key known to map
            // to a non-null entry.
            return (this.HasCloseButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.Close].ShouldSerialize());
        }

        /// <summary>
        /// Resets CloseButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCloseButtonAppearances()
        {
            if (this.HasCloseButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.Close].Reset();
        }

        #endregion // CloseButtonAppearances

        #region ContextHelpButtonAppearances

        /// <summary>
        /// Determines the appearance of the Context Help system menu button.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_ContextHelpButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances ContextHelpButtonAppearances
        {
            get
            {
                // Reading this property is enough to add a ContextHelp entry to the cache and hook
                // it.
                return this.GetButtonAppearances(SystemButtonId.ContextHelp, true);
            }
        }

        internal bool HasContextHelpButtonAppearances
        {
            get
            {
                return this.HasCachedButtonAppearances(SystemButtonId.ContextHelp);
            }
        }

        internal bool ShouldSerializeContextHelpButtonAppearances()
        {
            return (this.HasContextHelpButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.ContextHelp].ShouldSerialize());
        }

        /// <summary>
        /// Resets ContextHelpButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetContextHelpButtonAppearances()
        {
            // A never-created ContextHelp entry is left absent rather than created and reset.
            if (this.HasContextHelpButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.ContextHelp].Reset();
        }

        #endregion // ContextHelpButtonAppearances

        #region MaximizeButtonAppearances

        /// <summary>
        /// Determines the appearance of the Maximize system menu button.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_MaximizeButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances MaximizeButtonAppearances
        {
            get
            {
                // Same create-on-read rule, keyed by SystemButtonId.Maximize.
                return this.GetButtonAppearances(SystemButtonId.Maximize, true);
            }
        }

        internal bool HasMaximizeButtonAppearances
        {
            get
            {
                return this.HasCachedButtonAppearances(SystemButtonId.Maximize);
            }
        }

        internal bool ShouldSerializeMaximizeButtonAppearances()
        {
            return (this.HasMaximizeButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.Maximize].ShouldSerialize());
        }

        /// <summary>
        /// Resets MaximizeButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMaximizeButtonAppearances()
        {
            if (this.HasMaximizeButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.Maximize].Reset();
        }

        #endregion // MaximizeButtonAppearances

        #region MinimizeButtonAppearances

        /// <summary>
        /// Determines the appearance of the Minimize system menu button.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_MinimizeButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances MinimizeButtonAppearances
        {
            get
            {
                // Same create-on-read rule, keyed by SystemButtonId.Minimize.
                return this.GetButtonAppearances(SystemButtonId.Minimize, true);
            }
        }

        internal bool HasMinimizeButtonAppearances
        {
            get
            {
                return this.HasCachedButtonAppearances(SystemButtonId.Minimize);
            }
        }

        internal bool ShouldSerializeMinimizeButtonAppearances()
        {
            return (this.HasMinimizeButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.Minimize].ShouldSerialize());
        }

        /// <summary>
        /// Resets MinimizeButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMinimizeButtonAppearances()
        {
            if (this.HasMinimizeButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.Minimize].Reset();
        }

        #endregion // MinimizeButtonAppearances

        #region RestoreButtonAppearances

        /// <summary>
        /// Determines the appearance of the Restore system menu button.
        /// </summary>
        [LocalizedDescription("LD_CaptionButtonsAppearances_P_RestoreButtonAppearances")]
        [LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionButtonAppearances RestoreButtonAppearances
        {
            get
            {
                // Same create-on-read rule, keyed by SystemButtonId.Restore.
                return this.GetButtonAppearances(SystemButtonId.Restore, true);
            }
        }

        internal bool HasRestoreButtonAppearances
        {
            get
            {
                return this.HasCachedButtonAppearances(SystemButtonId.Restore);
            }
        }

        internal bool ShouldSerializeRestoreButtonAppearances()
        {
            return (this.HasRestoreButtonAppearances && this.ButtonAppearancesCache[SystemButtonId.Restore].ShouldSerialize());
        }

        /// <summary>
        /// Resets RestoreButtonAppearances to default values.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRestoreButtonAppearances()
        {
            if (this.HasRestoreButtonAppearances)
                this.ButtonAppearancesCache[SystemButtonId.Restore].Reset();
        }

        #endregion // RestoreButtonAppearances

        #endregion Properties

		#region ButtonAppearancesCache

		/// <summary>
		/// Lazy accessor that creates the dictionary on first use. Code that must not allocate
		/// reads the buttonAppearancesCache field directly, as HasCachedButtonAppearances, Reset,
		/// ShouldSerialize and OnDispose do.
		/// </summary>
		private Dictionary<SystemButtonId, CaptionButtonAppearances> ButtonAppearancesCache
        {
            get
            {
                if (null == this.buttonAppearancesCache)
                    this.buttonAppearancesCache = new Dictionary<SystemButtonId, CaptionButtonAppearances>();
                
                return this.buttonAppearancesCache;
            }
		}
        #endregion ButtonAppearancesCache

        #region Methods

		private UltraFormManager Manager
		{
			get { return this.manager; }
		}

        #region Reset

        /// <summary>
        /// Resets all of the properties that are backed by Appearances to Nothing.
        /// </summary>
        public void Reset()
        {
			// ResetButtonAppearances resets only existing entries and adds none, so enumerating
			// Keys while resetting does not change the dictionary; Clear then drops every entry so
			// the next property read creates a fresh one.
			if ( null != this.buttonAppearancesCache )
			{
				foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
					this.ResetButtonAppearances( buttonId );
            
				this.buttonAppearancesCache.Clear();
			}

            // The tag is reset even when no dictionary exists.
            this.ResetTag();
        }
        #endregion Reset
        
		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the properties require serialization.
		/// </summary>
		/// <returns>Returns True if any properties require serialization.</returns>
		public bool ShouldSerialize()
		{
			// Returns true at the first entry that needs serializing; with no dictionary, or no
			// such entry, the answer depends only on the tag.
			if ( null != this.buttonAppearancesCache )
			{
				foreach ( SystemButtonId buttonId in this.buttonAppearancesCache.Keys )
				{
					if ( this.buttonAppearancesCache[ buttonId ].ShouldSerialize() )
						return true;
				}
			}

            return this.ShouldSerializeTag();
		}
		#endregion ShouldSerialize

        #region GetButtonAppearances

        private CaptionButtonAppearances GetButtonAppearances(SystemButtonId menuId, bool create)
        {
            // A key mapped to null counts as missing, so with create true the null is replaced by
            // a new entry.
            if (!this.HasCachedButtonAppearances(menuId))
            {
                // Reset and resolution pass false so that looking a button up does not add an
                // entry.
                if (!create)
                    return null;

				// Each new entry gets the owner and its button id, and is hooked before it is
				// stored so its later changes reach OnSubObjectPropChanged.
				CaptionButtonAppearances butAppear = new CaptionButtonAppearances( this.Manager, menuId );
                butAppear.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                this.ButtonAppearancesCache[menuId] = butAppear;
            }

            return this.ButtonAppearancesCache[menuId];
        }
        #endregion GetButtonAppearances

        #region HasCachedButtonAppearances
        private bool HasCachedButtonAppearances(SystemButtonId menuId)
        {
            // Uses the field, not ButtonAppearancesCache, so the check does not build the
            // dictionary; the dictionary must exist, hold the key and map it to a non-null value.
            return (null != this.buttonAppearancesCache && this.buttonAppearancesCache.ContainsKey(menuId) && null != this.buttonAppearancesCache[menuId]);
        }
        #endregion HasCachedButtonAppearances

        #region ResetButtonAppearances

        private void ResetButtonAppearances(SystemButtonId menuId)
        {
            // Guarded so resetting a never-created button does nothing; the false argument then
            // only fetches the existing entry.
            if (this.HasCachedButtonAppearances(menuId))
                this.GetButtonAppearances( menuId, false ).Reset();
        }
        #endregion ResetButtonAppearances

		#region ResolveAppearance

		/// <summary>
		/// Resolves all the appearance from this objects that has been provided
		/// This also respects the merge order and behavior
		/// </summary>
		/// <param name="menuId">The id of the menu for which to resolve appearance.</param>
		/// <param name="phase"></param>
		/// <param name="appearance">To resolve</param>
		/// <param name="requestedProps">Props to be resolved</param>
		internal void ResolveCaptionButtonAppearance( SystemButtonId menuId, 
			UIAppearanceResolutionOrder phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// Get the button appearances for the requested button id.
			// 
			CaptionButtonAppearances thisApps = menuId == SystemButtonId.Undefined ? 
				null : this.GetButtonAppearances( menuId, false );
		
			// Cache the default appearances.
			//
			CaptionButtonAppearances defaultApps = 
				this.GetButtonAppearances( SystemButtonId.Undefined, false );

			// thisApps is null when the Undefined id itself is requested, so the default entry is
			// resolved once rather than twice.
			bool hasThisApps = thisApps != null;
			// The button's own entry is resolved before the default one, so it sees requestedProps
			// first and the default entry gets the same, possibly updated, flags. Example: for
			// Close with only a default entry cached, only the default entry is applied.
			bool hasDefaultApps = defaultApps != null;

			// Resolve the 'this' appearances.
			// 
			if ( hasThisApps )
				thisApps.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, phase );

			// Then resolve the default appearances.
			//
			if ( hasDefaultApps )
				defaultApps.ResolveCaptionButtonAppearance( ref appearance, ref requestedProps, phase );
		}

		#endregion ResolveAppearance

		#endregion Methods

		#region ISerializable Members

		/// <summary>
		/// Forwards to the protected helper, which derived classes can also call.
		/// </summary>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectDataHelper( info, context );
		}

		/// <summary>
		/// Serializes object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Serialization context.</param>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected void GetObjectDataHelper( SerializationInfo info, StreamingContext context )
		{
			// Each ShouldSerialize check comes before the property read because the getters create
			// missing entries; only entries with state are written, under the names the
			// serialization constructor reads back.
			if ( this.ShouldSerializeDefaultButtonAppearances() )
				Utils.SerializeProperty( info, "DefaultButtonAppearances", this.DefaultButtonAppearances );
			if ( this.ShouldSerializeCloseButtonAppearances() )
				Utils.SerializeProperty( info, "CloseButtonAppearances", this.CloseButtonAppearances );
			if ( this.ShouldSerializeContextHelpButtonAppearances() )
				Utils.SerializeProperty( info, "ContextHelpButtonAppearances", this.ContextHelpButtonAppearances );
			if ( this.ShouldSerializeMaximizeButtonAppearances() )
				Utils.SerializeProperty( info, "MaximizeButtonAppearances", this.MaximizeButtonAppearances );
			if ( this.ShouldSerializeMinimizeButtonAppearances() )
				Utils.SerializeProperty( info, "MinimizeButtonAppearances", this.MinimizeButtonAppearances );
			if ( this.ShouldSerializeRestoreButtonAppearances() )
				Utils.SerializeProperty( info, "RestoreButtonAppearances", this.RestoreButtonAppearances );

			// The tag is written last, whether or not any entries were written.
			this.SerializeTag( info );
		}

		#endregion
    }
}
