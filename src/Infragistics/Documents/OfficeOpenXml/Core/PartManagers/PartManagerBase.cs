using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    /// <summary>
    /// Base for all part managers. Registered instances act as prototypes; each part being read or
    /// written gets its own clone bound to a document manager and stream.
    /// </summary>
    internal abstract class PartManagerBase
    {
        private OfficeDocumentManager _documentManager;

        private Stream _partStream;

        protected PartManagerBase()
        {
        }

        /// <summary>
        /// Creates a clone of this instance, providing the document manager and part to hook it up to.
        /// </summary>
        public PartManagerBase CloneForSerialization(OfficeDocumentManager documentManager, Stream partStream)
        {
            // A shallow copy: reference fields stay shared with the prototype, so state kept per
            // part must be set up in InitializeForSerialization.
            var result = (PartManagerBase)this.MemberwiseClone();
            result._partStream = partStream;
            result._documentManager = documentManager;
            // Runs after the stream and manager are assigned, so overrides can use both.
            result.InitializeForSerialization();
            return result;
        }

        public abstract WorkItem<object> Load();
        public abstract WorkItem Save(object context);

        public abstract string GetPartName(OfficeApplication application);
        public abstract string GetRelationshipType(ST_ConformanceClass conformance);
        public abstract string ContentType { get; }
        public abstract bool IsNumbered { get; }

        /// <summary>
        /// Null means the targets of this part are not given any particular load order.
        /// </summary>
        public virtual Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
        {
            return null;
        }

        /// <summary>
        /// Null means the usual manager for the target's content type is used.
        /// </summary>
        internal virtual PartManagerBase GetPreferredPartManager(IPackagePart part, IPackageRelationship relationship)
        {
            return null;
        }

        protected virtual void InitializeForSerialization()
        {
        }

        /// <summary>
        /// Is called on the below part managers when a part and its relationships have been loaded.
        /// </summary>
        public virtual void OnPartAndRelationshipsLoaded()
        {
        }

        /// <summary>
        /// Is asked before trying to load the target of a relationship for this part manager on the source part manager of such a relationship.  If the source part manager returns true, 
        /// then the target will get the loadOrder on this part manager.
        /// </summary>
        public virtual bool ShouldBeLoadedBeforeTarget(PartManagerBase targetPartManagerPrototype)
        {
            return false;
        }

        public OfficeDocumentManager DocumentManager
        {
            get { return this._documentManager; }
        }

        /// <summary>
        /// When true, image1.png and image1.jpeg count as different names; image managers turn this
        /// off.
        /// </summary>
        public virtual bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness
        {
            get { return true; }
        }

        public Stream PartStream
        {
            get { return this._partStream; }
            protected set { this._partStream = value; }
        }
    }
}
