using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using System.Security.Permissions;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
	/// Used to control the appearance and borders of the toolbar and its child 
	/// elements.
	/// </summary>
	[Serializable()]
	[ TypeConverter( typeof(ExpandableObjectConverter) ) ]
    public class QuickAccessToolbarSettings : ToolbarSettingsBase, ISerializable, IDeserializationCallback
    {
		#region Enums

        /// <summary>
        /// The values are used as integer slots in the appearances manager. They must stay in the
        /// same order as AppearanceManagerPropIds.
        /// </summary>
        internal enum AppearanceIds
        {
            TopArea, 
            BottomArea
        }




		#endregion Enums

        #region Member Variables

        /// <summary>
        /// Created lazily through AppearanceManager, so it stays null until an appearance is read
        /// or set.
        /// </summary>
        private AppearancesManager appearances = null;

        #endregion Member Variables

        #region Constructor


        internal QuickAccessToolbarSettings(QuickAccessToolbar toolbar)
            : base(toolbar)
        {
        }

        #endregion Constructor

        #region ISerializable Members

        #region Constructor

        /// <summary>
		/// Constructor used during deserialization
		/// </summary>
		protected QuickAccessToolbarSettings( SerializationInfo info, StreamingContext context ) :
            base(info, context)
		{
			// Unknown entry names are ignored, so extra data from other layouts does not fail the
			// load.
			foreach ( SerializationEntry entry in info )
			{
				string	name	=  entry.Name;

				switch ( name )
				{
					case "Appearances":
						this.appearances = (AppearancesManager)Utils.DeserializeProperty( entry, typeof(AppearancesManager), this.appearances );
						break;
				}
			}
		}

		#endregion Constructor

		#region GetObjectData

		/// <summary>
		/// Implements ISerializable to save out any necessary data.
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Serialization content</param>
		[ SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Appearances are written only when something differs from the defaults, which keeps
			// saved layouts small.
			if (this.appearances != null && this.appearances.ShouldSerialize())
				Utils.SerializeProperty(info, "Appearances", this.appearances);

			base.GetObjectData(info, context);
		}

		#endregion GetObjectData

		#region IDeserializationCallback.OnDeserialization

		[ SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Handlers and ids are attached here, after the whole object graph exists. In the
		/// constructor, the deserialized manager is not yet complete.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (this.appearances != null)
			{
				this.appearances.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				// The ids passed here must match the ones used in CreateAppearancesManager, or
				// property change notifications would carry the wrong ids.
				this.appearances.Initialize( null, AppearanceManagerPropIds );
			}

			this.OnDeserialization(sender);
		}

		#endregion IDeserializationCallback.OnDeserialization

		#region OnDeserialization

		/// <summary>
		/// Performs additional processing after the object has been deserialized.
		/// </summary>
		/// <param name="sender"></param>
		protected virtual void OnDeserialization(Object sender)
		{
		}

		#endregion OnDeserialization

		#endregion ISerializable Members

		#region Base Class Overrides

		#region Initialize
		/// <summary>
		/// Initializes the <see cref="ToolbarSettingsBase.ToolbarsManager"/> from its owner.
		/// </summary>
		/// <param name="owner">The owner of the settings.</param>
		protected internal override void Initialize(object owner)
		{
			base.Initialize (owner);
			// Links to the shared appearance collection of the toolbars manager once an owner
			// supplies it. A manager created before this point stays unlinked until this call.
			if (this.appearances != null &&
				this.ToolbarsManager != null)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}
		#endregion Initialize

		#region OnDispose

		/// <summary>
		/// Called when the object has been disposed
		/// </summary>
		protected override void OnDispose()
		{
			if (this.appearances != null)
			{
				// The handler is detached before disposing so the disposed manager holds no
				// reference back to these settings.
				this.appearances.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.appearances.Dispose();
			}

			base.OnDispose();
		}
		#endregion //OnDispose

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a sub object has notified its owner of a property change.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
		{
			// Changes from the appearances are re-raised under the same property id instead of
			// being wrapped by the base handling.
			if (propChange.Source == this.appearances)
			{
				this.NotifyPropChange(propChange.PropId, propChange.Trigger);
				return;
			}

			base.OnSubObjectPropChanged(propChange);
		}

		#endregion OnSubObjectPropChanged

		#region Reset
		/// <summary>
		/// Reset all the properties on this object.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			if (this.appearances != null)
				this.appearances.Reset();
		}
		#endregion Reset

        #region ShouldSerialize

        /// <summary>
		/// Returns true if any of the properties should be serialized.
		/// </summary>
		/// <returns>True if one or more of the properties should be serialized.</returns>
        protected internal override bool ShouldSerialize()
		{
			if (base.ShouldSerialize())
				return true;

			// A null manager means no appearance has ever been touched, so it has nothing to save.
			if (this.appearances != null && this.appearances.ShouldSerialize())
				return true;
			
			return false;
		}

		#endregion ShouldSerialize

		#endregion Base Class Overrides

		#region Private Methods
		/// <summary>
		/// Reading through this property forces creation. Because of that, even the Has and
		/// ShouldSerialize queries allocate the manager.
		/// </summary>
		private AppearancesManager AppearanceManager
		{
			get 
			{
				if (this.appearances == null)
					this.CreateAppearancesManager();

				return this.appearances;
			}
		}

		private static Enum[] AppearanceManagerPropIds
		{
			get
			{
				// The order must match AppearanceIds: TopArea at 0 and BottomArea at 1.
				return new Enum[] { 
                    PropertyIds.TopAreaAppearance, 
                    PropertyIds.BottomAreaAppearance
				};
			}
		}
		#endregion //Private Methods

		#region Properties

        #region BottomAreaAppearance

		/// <summary>
		/// Returns or sets the object that controls appearance of the element's background, text, etc.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_QuickAccessToolbarSettings_P_BottomAreaAppearance")]
        public AppearanceBase BottomAreaAppearance
		{
            get 
			{
				return this.AppearanceManager.GetAppearance((int)AppearanceIds.BottomArea);
			}
            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIds.BottomArea, value);
            }
        }

		/// <summary>
		/// Returns true if the <see cref="BottomAreaAppearance"/> property has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasBottomAreaAppearance
		{
			get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.BottomArea); }
		}

		/// <summary>
		/// Returns true if the <see cref="BottomAreaAppearance"/> property should be serialized.
		/// </summary>
		protected bool ShouldSerializeBottomAreaAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.BottomArea);
		}

		/// <summary>
		/// Resets the <see cref="BottomAreaAppearance"/> to its default value.
		/// </summary>
		public void ResetBottomAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance((int)AppearanceIds.BottomArea);
		}

        #endregion BottomAreaAppearance

        #region TopAreaAppearance

		/// <summary>
		/// Returns or sets the object that controls appearance of the element's background, text, etc.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_QuickAccessToolbarSettings_P_TopAreaAppearance")]
        public AppearanceBase TopAreaAppearance
		{
            get 
			{
				return this.AppearanceManager.GetAppearance((int)AppearanceIds.TopArea);
			}
            set
            {
                this.AppearanceManager.SetAppearance((int)AppearanceIds.TopArea, value);
            }
        }

		/// <summary>
		/// Returns true if the <see cref="TopAreaAppearance"/> property has been set.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasTopAreaAppearance
		{
			get { return this.AppearanceManager.HasAppearance((int)AppearanceIds.TopArea); }
		}

		/// <summary>
		/// Returns true if the <see cref="TopAreaAppearance"/> property should be serialized.
		/// </summary>
		protected bool ShouldSerializeTopAreaAppearance()
		{
			return this.AppearanceManager.ShouldSerializeAppearance((int)AppearanceIds.TopArea);
		}

		/// <summary>
		/// Resets the <see cref="TopAreaAppearance"/> to its default value.
		/// </summary>
		public void ResetTopAreaAppearance()
		{
			this.AppearanceManager.ResetAppearance((int)AppearanceIds.TopArea);
		}

		#endregion TopAreaAppearance

		#endregion Properties

		#region CreateAppearancesManager

		private void CreateAppearancesManager()
		{
			Enum[] propIds = AppearanceManagerPropIds;

			this.appearances = new AppearancesManager(propIds);
			this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			// Without a toolbars manager, the appearance collection link is deferred until
			// Initialize.
			if (this.ToolbarsManager != null)
				this.appearances.Appearances = this.ToolbarsManager.Appearances;
		}
		#endregion CreateAppearancesManager

		#region MergeAppearance

		internal void MergeAppearance( AppearanceIds appearanceId, 
			ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.AppearanceManager.MergeAppearance( (int)appearanceId, ref appearance, ref requestedProps );
		}

		#endregion MergeAppearance
	}
}
