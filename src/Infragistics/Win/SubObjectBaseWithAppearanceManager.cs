using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win
{
    /// <summary>
    /// An abstract base class that encapsulates a set of <see cref="Appearance"/> objects.
    /// </summary>
    public abstract class SubObjectBaseWithAppearanceManager : SubObjectBase, ISerializable, IDeserializationCallback
    {
        #region Constructors

        /// <summary>
        /// Constructor, initializes a new instance of the class. 
        /// </summary>
        /// <param name="appearances">A reference to the associated <b>Appearances</b> collection. The collection can be NULL.</param>
        protected SubObjectBaseWithAppearanceManager(AppearancesCollection appearances)
        {
            this.Initialize(appearances);
        }

        #endregion //Constructors

        #region Protected/Internal Members

        #region Properties

        #region AppearanceManager

        /// <summary>
        /// Returns the instance of AppearanceManager currently used to manage multiple Appearance objects.
        /// </summary>
        protected AppearancesManager AppearanceManager
        {
            get
            {
                // The manager is created lazily on first access, which also hooks its change
                // notifications.
                if (null == this.appearanceManager)
                    this.CreateAppearancesManager();

                // The current collection is reassigned on every access, so a collection replaced
                // through the protected field is picked up.
                this.appearanceManager.Appearances = this.appearances;

                return this.appearanceManager;
            }
        }

        #endregion //AppearanceManager

        #region AppearanceManagerPropIds

        /// <summary>
        /// Property Ids used for indexing multiple appearances.
        /// </summary>
        protected abstract Enum[] AppearanceManagerPropIds { get; }

        #endregion //AppearanceManagerPropIds

        #endregion //Properties

        #region Methods

        #region CreateAppearancesManager

        private void CreateAppearancesManager()
        {
            // The property ids come from the derived class, so that class must be fully
            // constructed before the first access.
            Enum[] ids = this.AppearanceManagerPropIds;
            this.appearanceManager = new AppearancesManager(ids);
            this.appearanceManager.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
            this.appearanceManager.Appearances = this.appearances;
        }

        #endregion //CreateAppearancesManager	

        #region Initialize

        // Protected virtual so derived classes can extend the initialization.
        protected virtual void Initialize(AppearancesCollection appearances)
        {
            this.appearances = appearances;
        }

        #endregion //Initialize

        #region OnDispose

        /// <summary>
        /// Releases resources used by the object.
        /// </summary>
        protected override void OnDispose()
        {
            if (null != this.appearanceManager)
                this.appearanceManager.Dispose();

            base.OnDispose();
        }

        #endregion //OnDispose

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a sub object has notified of a change.
        /// </summary>
        /// <param name="propChange">The change information.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
        {
            Enum propId = propChange.PropId;

            // Only changes raised by the appearance manager are forwarded, under the manager's
            // prop id with its trigger chain. Other sources are ignored, and the base handler is
            // not called.
            if (propChange.Source == this.appearanceManager)
            {
                propChange = propChange.Trigger;

                this.NotifyPropChange(propId, propChange);
                return;
            }
        }

        #endregion //OnSubObjectPropChanged

        #region Reset

        /// <summary>
        /// Resets the settings of the object to their default values.
        /// </summary>
        // Public virtual because derived classes may want to reset additional
        // properties.
        //
        public virtual void Reset()
        {
            this.ResetTag();

            // When the manager was never created there are no appearances to reset.
            if (this.appearanceManager != null)
                this.appearanceManager.Reset();
        }

        #endregion //Reset

        #region ShouldSerialize

        /// <summary>
        /// Returns true if any properties require serialization
        /// </summary>
        // Public virtual because derived classes may have additional properties
        // that need to be taken into account when determining whether the
        // instance needs to be serialized.
        //
        public virtual bool ShouldSerialize()
        {
            if (this.ShouldSerializeTag())
                return true;

            // With no manager, only the tag can require serialization.
            if (null != this.appearanceManager)
                return this.appearanceManager.ShouldSerialize();

            return false;
        }

        #endregion //ShouldSerialize

        #region GetObjectData

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        // Virtual so the derived classes can serialize extra properties.
        //
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {			
            // The "Appearances" entry is written only when something is set; the deserialization
            // constructor treats a missing entry as no manager.
            if ( null != this.appearanceManager && 
                this.appearanceManager.ShouldSerialize() )
                Utils.SerializeProperty( info, "Appearances", this.appearanceManager );

            this.SerializeTag( info );
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        #endregion //GetObjectData	

        #region SetEnumProperty

        /// <summary>
        /// Sets the field of an enum property: a value that is not a member of the enum throws, and a new value is
        /// notified under <paramref name="propId"/>.
        /// </summary>
        protected void SetEnumProperty<T>( ref T field, T value, Enum propId ) where T : struct, Enum
        {
            if ( field.Equals( value ) )
                return;

            Utilities.VerifyEnumIsValid( value, "value" );

            field = value;
            this.NotifyPropChange( propId );
        }

        #endregion //SetEnumProperty

        #endregion //Methods

        #region Constructors

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The SerializationInfo.</param>
        /// <param name="context">The StreamingContext.</param>
        protected SubObjectBaseWithAppearanceManager(SerializationInfo info, StreamingContext context)
        {
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;
                switch (entry.Name)
                {
                    case "Appearances":
                        // This runs before any derived initialization, so this.appearances is
                        // still null here. The manager is not wired to events until
                        // OnDeserialization.
                        this.appearanceManager = (AppearancesManager)Utils.DeserializeProperty(entry, typeof(AppearancesManager), this.appearances);
                        break;
                    // Unknown entry names are ignored, so data from derived classes does not break
                    // this loop.
                    case TagSerializationName:
                        this.tagValue = Utils.DeserializeObjectProperty(entry);
                        break;
                }
            }
        }

        #endregion //Constructors

        #endregion //Protected/Internal Members
        #region Private Members

        #region Member Variables

        private AppearancesManager appearanceManager = null;

        // Protected so the derived classes have access to it.
        //
        protected AppearancesCollection appearances = null;

        #endregion //Member Variables	

        void IDeserializationCallback.OnDeserialization(Object sender)
        {
            if (null != this.appearanceManager)
            {
                // The handler is hooked here because the deserialization constructor leaves it
                // unhooked; without this, appearance changes would not propagate.
                this.appearanceManager.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
                // Property ids come from the derived override, which is only safe to call after
                // construction has finished.
                this.appearanceManager.Initialize(null, this.AppearanceManagerPropIds);
            }
        }

        #endregion //Private Members
    }
}
