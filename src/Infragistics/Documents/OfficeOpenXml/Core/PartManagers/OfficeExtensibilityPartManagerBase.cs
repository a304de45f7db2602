/*
 * Loads and saves custom UI extensibility parts as opaque round-trip data and does not interpret
 * their XML. Load reads the part and its internal related parts into a RoundTripControlData and
 * hands it to the subclass's ExtensibilityInfo. Save writes that stored data back and recreates
 * each related part through a RoundTripDataPartManager. Parts reached through this part's
 * relationships are assigned a RoundTripDataPartManager as well, via GetPreferredPartManager.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class OfficeExtensibilityPartManagerBase : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/xml";

        /// <summary>
        /// Holds the subclass's slot for the loaded data. Save ignores its context argument and
        /// uses this value instead.
        /// </summary>
        protected abstract RoundTripControlData ExtensibilityInfo { get; set; }

        protected OfficeExtensibilityPartManagerBase()
        {
        }

        public sealed override string ContentType
        {
            get { return OfficeExtensibilityPartManagerBase.ContentTypeValue; }
        }

        public sealed override bool IsNumbered
        {
            get { return false; }
        }

        /// <summary>
        /// Builds a fresh manager from the related part's content type, the relationship's target
        /// path and its relationship type, so the related part is carried as raw bytes.
        /// </summary>
        internal override PartManagerBase GetPreferredPartManager(IPackagePart part, IPackageRelationship relationship)
        {
            var targetPartPath = relationship.GetTargetPartPath();
            return new RoundTripDataPartManager(part.ContentType, targetPartPath.ToString(), relationship.RelationshipType, this.DocumentManager);
        }

        public override WorkItem<object> Load()
        {
            var data = RoundTripDataPartManager.Load(this.DocumentManager, this.PartStream, this.ContentType);
            this.ExtensibilityInfo = data;

            return WorkItem.FromResult<object>(data);
        }

        /// <summary>
        /// With no stored data nothing is written and null is returned. Passing true makes each
        /// related part be created through a new RoundTripDataPartManager.
        /// </summary>
        public override WorkItem Save(object context)
        {
            var data = this.ExtensibilityInfo;
            if (data == null)
                return null;

            return RoundTripDataPartManager.Save(data, this.DocumentManager, this.PartStream, true);
        }

        /// <summary>
        /// Save here does not call this method, so any call ends in InvalidOperationException.
        /// </summary>
        protected override WorkItem SaveCore(object context)
        {
            throw new System.InvalidOperationException();
        }
    }
}
