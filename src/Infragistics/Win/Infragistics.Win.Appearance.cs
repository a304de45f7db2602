/*
 * Keeps one appearance for an owner, either as its own object or as a reference by internal ID
 * into an AppearancesCollection, and re-raises that appearance's property-change notifications
 * through its own SubObjectPropChanged event. The Appearance getter resolves the stored state
 * lazily. An object already held wins, then a collection lookup by ID wrapped in a
 * LinkedAppearance, then a clone of a remembered linked appearance's root, and finally a new empty
 * Appearance, so reading it never returns null. Whenever the getter or setter attaches an
 * appearance, the holder subscribes its cached handler and claims the appearance's Holder link if
 * it is unclaimed, and Reset undoes both. Serialization writes either the appearance by value or
 * only its ID, and OnDeserialization restores the event subscription, which is not part of the
 * serialized data.
 */
namespace Infragistics.Win
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    

    [Serializable, EditorBrowsable(EditorBrowsableState.Advanced)]
    public class AppearanceHolder : ISerializable, IDeserializationCallback
    {
        /// <summary>
        /// Supplies the lookup for internalId; while it is null an ID cannot be resolved and the
        /// getter falls through to its other sources.
        /// </summary>
        private AppearancesCollection collection;
        private AppearanceBase appearance;
        /// <summary>
        /// Kept alongside a nonzero internalId so that its root can be cloned if the collection
        /// lookup for that ID finds nothing.
        /// </summary>
        private LinkedAppearance linkedAppearance;
        /// <summary>
        /// Zero means no collection reference; a nonzero ID is resolved against collection only
        /// when Appearance is first read.
        /// </summary>
        private int internalId;
        private Infragistics.Shared.SubObjectPropChangeEventHandler propChangedDelegate;
        /// <summary>
        /// Created once by SubObjectPropChangeHandler and reused for every subscribe and
        /// unsubscribe on the held appearance.
        /// </summary>
        private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;

        public AppearanceHolder()
        {
        }

        [Browsable(false)]
        public event Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChanged
        {
            add
            {
                if (this.propChangedDelegate == null)
                {
                    this.propChangedDelegate = value;
                    return;
                }
                this.propChangedDelegate = (Infragistics.Shared.SubObjectPropChangeEventHandler) Delegate.Combine(this.propChangedDelegate, value);
            }
            remove
            {
                // Delegate.Remove returns null once the last handler is removed, which this null
                // check then covers on later removals.
                if (this.propChangedDelegate != null)
                {
                    this.propChangedDelegate = (Infragistics.Shared.SubObjectPropChangeEventHandler) Delegate.Remove(this.propChangedDelegate, value);
                }
            }
        }

        protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (this.subObjectPropChangeHandler == null)
                {
                    this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }
                return this.subObjectPropChangeHandler;
            }
        }

        /// <summary>
        /// Target of the cached handler: passes the appearance's change unchanged to this holder's
        /// subscribers, if there are any.
        /// </summary>
        protected void OnSubObjectPropChanged(Infragistics.Shared.PropChangeInfo propChange)
        {
            if (this.propChangedDelegate != null)
            {
                this.propChangedDelegate(propChange);
            }
        }

        public AppearancesCollection Collection
        {
            get
            {
                return this.collection;
            }
            set
            {
                this.collection = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public AppearanceBase RootAppearance
        {
            get
            {
                // A linked appearance wraps another one, and RootAppearance reaches through to it;
                // any other appearance is already its own root.
                if (this.Appearance is LinkedAppearance)
                {
                    return ((LinkedAppearance) this.Appearance).RootAppearance;
                }
                return this.Appearance;
            }
        }

        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearance != null)
                {
                    // An appearance attached without a back-link, for example by InitializeFrom or
                    // deserialization, is claimed here on first read.
                    if (this.appearance.Holder == null)
                    {
                        this.appearance.Holder = this;
                    }

                    return this.appearance;
                }

                // Resolution by ID: the collection's appearance is wrapped in a LinkedAppearance,
                // and the holder subscribes to and claims the wrapper.
                if ((this.internalId != 0) && (this.collection != null))
                {
                    Appearance appearance = this.collection.GetAppearanceFromInternalID(this.internalId);
                    if (appearance != null)
                    {
                        this.appearance = new LinkedAppearance(this.internalId);
                        ((LinkedAppearance) this.appearance).Initialize(appearance);
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        this.appearance.Holder = this;
                    }
                }
                // Fallback when the ID is not found or there is no collection: the holder takes a
                // private copy of the remembered linked appearance's root.
                if ((this.appearance == null) && (this.linkedAppearance != null))
                {
                    this.appearance = this.linkedAppearance.RootAppearance.Clone() as AppearanceBase;
                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.appearance.Holder = this;
                }
                // Last resort, so reading Appearance on an empty holder allocates, and from then
                // on HasAppearance reports true.
                if (this.appearance == null)
                {
                    this.appearance = new Appearance();
                    this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.appearance.Holder = this;
                }

                return this.appearance;
            }
            set
            {
                // Clears the previous appearance, its subscription, the ID and the linked
                // reference before storing the new value, so the storage modes never overlap.
                this.Reset();
                if (value is LinkedAppearance)
                {
                    // A linked appearance without an ID has nothing to look up later, so its root
                    // is copied now.
                    if (value.InternalID == 0)
                    {
                        this.appearance = ((LinkedAppearance) value).RootAppearance.Clone() as AppearanceBase;
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;

                        if (this.appearance.Holder == null)
                            this.appearance.Holder = this;
                    }
                    else
                    {
                        // Only the ID and the link are kept; the getter builds a LinkedAppearance
                        // from the collection on the next read, falling back to linkedAppearance's
                        // root.
                        this.internalId = value.InternalID;
                        this.linkedAppearance = value as LinkedAppearance;
                    }
                }
                else if (((value != null) && (value.InternalID != 0)) && ((this.Collection != null) && this.Collection.Contains(value)))
                {
                    this.internalId = value.InternalID;
                }
                else
                {
                    // Any other value, including null, is held directly; null leaves the holder
                    // empty until the getter allocates a default.
                    this.appearance = value;
                    if (this.appearance != null)
                    {
                        this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        if (this.appearance.Holder == null)
                            this.appearance.Holder = this;
                    }
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                // A stored ID counts as having an appearance without forcing the lazy lookup.
                if (this.appearance == null)
                {
                    return (this.internalId != 0);
                }
                return true;
            }
        }

        public AppearanceHolder Clone()
        {
            AppearanceHolder holder = null;
            // MemberwiseClone copies the event fields too; clearing them keeps the copy from
            // calling the original's subscribers and makes it build its own handler.
            holder = (AppearanceHolder) this.MemberwiseClone();
            holder.subObjectPropChangeHandler = null;
            holder.propChangedDelegate = null;
            // A privately owned appearance is deep-copied and assigned through the setter so the
            // copy gets its own subscription; a collection member is dropped, and the copied
            // internalId lets the copy's getter re-resolve it.
            if ((this.appearance != null) && ((this.collection == null) || !this.collection.Contains(this.appearance)))
            {
                holder.Appearance = (AppearanceBase) ((ICloneable) this.appearance).Clone();
                holder.Appearance.Holder = holder;
            }
            else
            {
                holder.appearance = null;
            }

            return holder;
        }

        public bool ShouldSerialize()
        {
            if (!this.HasAppearance)
            {
                return false;
            }
            // An ID reference is always written, even when the referenced appearance holds only
            // default values.
            if (this.internalId != 0)
            {
                return true;
            }
            return this.Appearance.ShouldSerialize();
        }

        public void Reset()
        {
            // first reset and breakdown the linkage of the Appearance.Holder
            if (this.appearance != null)
            {
                // The back-link is cleared only if it points to this holder, so a shared
                // appearance keeps another holder's claim.
                if (this.appearance.Holder == this)
                    this.appearance.Holder = null;

                // remove from our event delegate
                this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearance = null;
            }
            this.linkedAppearance = null;
            this.internalId = 0;
        }

        #region Serialization
        /// <summary>
        /// Restores only the "Id" or "Appearance" entries that GetObjectData writes and ignores
        /// other names; the event subscription is added later in OnDeserialization.
        /// </summary>
        protected AppearanceHolder(SerializationInfo info, StreamingContext context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "Id":
                        this.internalId = (int) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.internalId);
                        break;

                    case "Appearance":
                        this.appearance = (Appearance) Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(Appearance), this.appearance);
                        break;

                    default:
                        break;
                }
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (this.appearance != null)
            {
                // Written by value when the appearance has no ID or is not in the collection; a
                // LinkedAppearance is written as its root, so it loads back as a plain Appearance.
                if ((this.appearance.InternalID == 0) || ((this.Collection == null) || !this.Collection.Contains(this.appearance)))
                {
                    if ( this.appearance is LinkedAppearance )
                        info.AddValue( "Appearance", ((LinkedAppearance)this.appearance).RootAppearance );
                    else
                        info.AddValue("Appearance", this.appearance);
                }
                else
                {
                    info.AddValue("Id", this.appearance.InternalID);
                }
            }
            else if (this.internalId != 0)
            {
                // An ID never resolved into an object is written as it is.
                info.AddValue("Id", this.internalId);
            }
        }
        #endregion //Serialization

        public void InitializeFrom(AppearanceHolder source)
        {
            this.Reset();

            // If the source appearance is contained by an AppearancesCollection, we should not clone it - just use the same one
            if (source.appearance != null && source.appearance is Appearance && ((Appearance)source.appearance).Collection == null)
            {
                if (this.appearance != null)
                {
                    this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                }

                // The clone's Holder link is not set here; the Appearance getter claims it on
                // first read.
                this.appearance = source.appearance.Clone() as Appearance;
                this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
            else
            {
                this.internalId = source.internalId;
            }
        }

        #region IDeserializationCallback Members

        /// <summary>
        /// The subscription is added only after the whole object graph has been deserialized,
        /// because event handlers are not part of the serialized data.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // hook up
            if (this.appearance != null)
                this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
        }
    
        #endregion // IDeserializationCallback Members     
    }
}
