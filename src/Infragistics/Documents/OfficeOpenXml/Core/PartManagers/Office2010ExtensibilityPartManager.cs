/*
 * Identifies the newer custom UI extensibility part at /customUI/customUI14.xml and ties the
 * shared extensibility load and save logic to the document manager's Office2010Extensibility slot.
 * Its single Instance comes from the private constructor. It returns one part name for every
 * application and one relationship URI for every conformance class.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal class Office2010ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
    {
        private Office2010ExtensibilityPartManager()
        {
        }

        public const string DefaultPartName = "/customUI/customUI14.xml";

        private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";

        public static readonly Office2010ExtensibilityPartManager Instance = new Office2010ExtensibilityPartManager();

        /// <summary>
        /// Load writes into this slot and Save reads from it, so this data stays apart from the
        /// Office2007Extensibility slot on the same DocumentManager.
        /// </summary>
        protected override RoundTripControlData ExtensibilityInfo
        {
            get { return this.DocumentManager.Office2010Extensibility; }
            set { this.DocumentManager.Office2010Extensibility = value; }
        }

        public sealed override string GetPartName(OfficeApplication application)
        {
            return Office2010ExtensibilityPartManager.DefaultPartName;
        }

        /// <summary>
        /// Strict and any other conformance value fall through to the same single URI as
        /// transitional.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    break;
            }

            return Office2010ExtensibilityPartManager.RelationshipTypeValueTransitional;
        }
    }
}
