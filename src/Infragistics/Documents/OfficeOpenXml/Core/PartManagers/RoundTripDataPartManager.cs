/*
 * Carries part bytes through a load and save unchanged. Each instance describes one part by the
 * content type, name and relationship type given at construction, and moves that part's bytes as
 * BinaryData. The static Load collects a source part's own bytes plus the BinaryData of each
 * internal relationship target into a RoundTripControlData. The static Save recreates those
 * related parts one by one and only then writes the source part's bytes.
 */
using System;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal class RoundTripDataPartManager : PartManagerBase
    {
        /// <summary>
        /// Separate from the base class's DocumentManager, which only CloneForSerialization
        /// assigns. GetRelationshipType uses this field, so it works even on an instance that was
        /// never cloned.
        /// </summary>
        private OfficeDocumentManager _documentManager;

        private readonly string _contentType;

        private readonly string _partName;

        private readonly string _relationType;

        internal RoundTripDataPartManager(string contentType, string partName, string relationType, OfficeDocumentManager documentManager)
        {
            this._contentType = contentType;
            this._partName = partName;
            this._relationType = relationType;
            this._documentManager = documentManager;
        }

        public override WorkItem<object> Load()
        {
            return WorkItem.FromResult<object>(new BinaryData(this.PartStream.StreamToArray()));
        }

        public override WorkItem Save(object context)
        {
            var data = context as BinaryData;
            if (data == null)
                return null;

            this.PartStream.Write(data.Buffer, 0, data.Buffer.Length);
            return null;
        }

        public override string GetPartName(OfficeApplication application)
        {
            return this._partName;
        }

        /// <summary>
        /// The URI comes from the document manager, given the stored relationship type and the
        /// requested conformance.
        /// </summary>
        public override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            return this._documentManager.GetTargetRelationshipType(conformance, this._relationType);
        }

        public override string ContentType
        {
            get { return this._contentType; }
        }

        public override bool IsNumbered
        {
            get { return false; }
        }

        /// <summary>
        /// Reads contentTypeStream fully as the source part's own bytes and records the active
        /// part's URI. Only relationships with an internal target whose loaded data is BinaryData
        /// are kept; external targets and targets loaded as any other type are skipped. Each kept
        /// entry records the target's content type, path, relationship id and type, so Save can
        /// recreate the part under the same id.
        /// </summary>
        public static RoundTripControlData Load(OfficeDocumentManager manager, Stream contentTypeStream, string contentType)
        {
            var result = new RoundTripControlData(contentType, manager.ActivePart.Uri.ToString(), contentTypeStream.StreamToArray());

            foreach (var relationship in manager.ActivePart.GetRelationships())
            {
                if (relationship.TargetMode == RelationshipTargetMode.Internal)
                {
                    var data = manager.GetPartData(relationship) as BinaryData;

                    if (data != null)
                    {
                        var path = relationship.GetTargetPartPath();
                        var partFromBufferedStream = manager.GetPart(path);

                        result.Relationships.Add(new RoundTripPartData()
                        {
                            ContentType = partFromBufferedStream.ContentType,
                            RelationshipId = relationship.Id,
                            Data = data,
                            RelationshipType = relationship.RelationshipType,
                            PartPath = path.ToString()
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Related parts are created first through Async.ForEach. The source bytes are written only
        /// in the final Then continuation, after every part creation has completed.
        /// </summary>
        public static WorkItem Save(RoundTripControlData data, OfficeDocumentManager manager, Stream contentTypeStream, bool useRoundTripPartManager = false)
        {
            return Async.ForEach<RoundTripPartData>(data.Relationships, partData =>
            {
                if (useRoundTripPartManager)
                {
                    // The stored relationship type is translated for the manager's current
                    // conformance. If that yields null, the stored type is used unchanged.
                    var relationshipType = manager.GetTargetRelationshipType(manager.Conformance, partData.RelationshipType);
                    relationshipType = relationshipType ?? partData.RelationshipType;
                    var partManager = new RoundTripDataPartManager(partData.ContentType, partData.PartPath, relationshipType, manager);

                    return manager.CreatePart(partManager, partData.Data, partData.RelationshipId);
                }
                else
                {
                    // Without the flag, content type and path go straight to CreatePart, and
                    // Then(t => { }) discards its result so both branches yield a plain work item.
                    return manager.CreatePart(partData.ContentType, partData.PartPath, partData.Data, partData.RelationshipId)
                        .Then(t => { });
                }
            }).Then(() =>
            {
                contentTypeStream.Write(data.XmlData, 0, data.XmlData.Length);
            });
        }
    }
}
