/*
 * Identifies the custom UI extensibility part at /customUI/customUI.xml and ties the shared
 * extensibility load and save logic to the document manager's Office2007Extensibility slot. Its
 * single Instance is built through the private constructor. It reports one part name for every
 * application and one relationship URI for every conformance class.
 */
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal class Office2007ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
    {
        private Office2007ExtensibilityPartManager()
        {
        }

        public const string DefaultPartName = "/customUI/customUI.xml";

        private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility";

        public static readonly Office2007ExtensibilityPartManager Instance = new Office2007ExtensibilityPartManager();

        /// <summary>
        /// Load stores into this property and Save reads from it, so the loaded data lives on
        /// DocumentManager rather than on this manager.
        /// </summary>
        protected override RoundTripControlData ExtensibilityInfo
        {
            get { return this.DocumentManager.Office2007Extensibility; }
            set { this.DocumentManager.Office2007Extensibility = value; }
        }

        public sealed override string GetPartName(OfficeApplication application)
        {
            return Office2007ExtensibilityPartManager.DefaultPartName;
        }

        /// <summary>
        /// Every conformance value, strict included, reaches the return below and gets the same
        /// URI.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            switch (conformance)
            {
                case ST_ConformanceClass.transitional:
                    break;
            }

            return Office2007ExtensibilityPartManager.RelationshipTypeValueTransitional;
        }
    }
}
