using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    #region AlternateContentChoice

    /// <summary>
    /// Represents a type of choce that could occur in alternate content.
    /// </summary>
    internal class AlternateContentChoice
    {
        /// <summary>
        /// Gets the delegate to be invoked when this choice is to be written.
        /// </summary>
        public System.Action ChoiceContent { get; private set; }

        /// <summary>
        /// Gets the collection of XML namespaces that have to be supported by the consumer
        /// in order for the content of this instance to be processed. Required.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Core.NamespaceDefinitions.XmlNamespaceDefinitionBase> RequiredNamespaces { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateContentChoice"/> class.
        /// </summary>
        /// <param name="requiredNamespace">
        /// The XML namespace that has to be supported by the consumer
        /// in order for the content of this instance to be processed. Required.
        /// </param>
        /// <param name="choiceContent">
        /// The delegate to be invoked when this choice is to be written.
        /// </param>
        public AlternateContentChoice(Core.NamespaceDefinitions.XmlNamespaceDefinitionBase requiredNamespace, System.Action choiceContent)
            : this(new Core.NamespaceDefinitions.XmlNamespaceDefinitionBase[] { requiredNamespace }, choiceContent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlternateContentChoice"/> class.
        /// </summary>
        /// <param name="requiredNamespaces">
        /// The collection of XML namespaces that have to be supported by the consumer
        /// in order for the content of this instance to be processed. Required.
        /// </param>
        /// <param name="choiceContent">
        /// The delegate to be invoked when this choice is to be written.
        /// </param>
        public AlternateContentChoice(System.Collections.Generic.IEnumerable<Core.NamespaceDefinitions.XmlNamespaceDefinitionBase> requiredNamespaces, System.Action choiceContent)
        {
            // The delegate is kept as given and is only invoked when this choice is written, so
            // any state it captures is read at write time, not at construction.
            this.ChoiceContent = choiceContent;
            // The sequence is stored without copying; changes to the caller's collection after
            // construction show through this property. Neither argument is checked for null here.
            this.RequiredNamespaces = requiredNamespaces;
        }
    }

    #endregion // AlternateContentChoice
}
