/*
 * Maps the workbook's DocumentProperties to and from the package core-properties XML part. Reading
 * is driven by callbacks: the constructor registers one per element name. The coreProperties
 * callback pushes the workbook's DocumentProperties onto the context stack, and each child
 * callback looks it up there and copies the parsed string into the matching property. Writing
 * happens in SaveCore, which opens the root element, writes each non-empty property as a child
 * element and then closes the root. Created, modified and last-modified-by values are read but not
 * kept; on save they come from the current time and the Author property.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;

    using Infragistics.Documents.Core;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

    internal sealed class ObjectModelCorePropertiesPartManager : CorePropertiesPartManager
    {
        public static readonly ObjectModelCorePropertiesPartManager Instance = new ObjectModelCorePropertiesPartManager();

        private ObjectModelCorePropertiesPartManager()
        {
            // Each key is a namespace URI followed by a local element name, so category under the
            // core-properties namespace routes to LoadCategoryElement and title under the Dublin
            // Core elements namespace routes to LoadTitleElement.
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/category", LoadCategoryElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/contentStatus", LoadContentStatusElement, true);
            // The child callbacks depend on this root callback having already pushed
            // DocumentProperties, which holds because the root element is read before its
            // children.
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/coreProperties", LoadCorePropertiesElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords", LoadKeywordsElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy", LoadLastModifiedByElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/creator", LoadCreatorElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/description", LoadDescriptionElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/subject", LoadSubjectElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/title", LoadTitleElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/created", LoadCreatedElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/modified", LoadModifiedElement, true);
        }

        protected override WorkItem SaveCore(object context)
        {
            Workbook workbook = this.ExcelDocumentManager.Workbook;
            // The root element stays open until the last WriteEndElement below, so every property
            // is written inside it.
            CoreProperties.WriteCorePropertiesElement(this);

            // Title
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Title))
            {
                // Each element write here is paired with its own WriteEndElement; dropping one
                // would nest every following property inside this element.
                DcElements.WriteTitleElement(this, workbook.DocumentProperties.Title);
                this.XmlWriteManager.WriteEndElement();
            }

            // Subject
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Subject))
            {
                DcElements.WriteSubjectElement(this, workbook.DocumentProperties.Subject);
                this.XmlWriteManager.WriteEndElement();
            }

            // Author
            if (!string.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
            {
                DcElements.WriteCreatorElement(this, workbook.DocumentProperties.Author.Trim());
                this.XmlWriteManager.WriteEndElement();
            }

            // Keywords
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Keywords))
            {
                CoreProperties.WriteKeywordsElement(this, null, workbook.DocumentProperties.Keywords);
                this.XmlWriteManager.WriteEndElement();
            }

            // Comments
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Comments))
            {
                DcElements.WriteDescriptionElement(this, workbook.DocumentProperties.Comments);
                this.XmlWriteManager.WriteEndElement();
            }

            // Last modified by
            if (!string.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
            {
                CoreProperties.WriteLastModifiedByElement(this, workbook.DocumentProperties.Author.Trim());
                this.XmlWriteManager.WriteEndElement();
            }

            // Dates
            DateTime now = DateTime.Now;
            DcTerms.WriteCreatedElement(this, now);
            this.XmlWriteManager.WriteEndElement();

            DcTerms.WriteModifiedElement(this, now);
            this.XmlWriteManager.WriteEndElement();

            // Category
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Category))
            {
                CoreProperties.WriteCategoryElement(this, workbook.DocumentProperties.Category);
                this.XmlWriteManager.WriteEndElement();
            }

            // Status
            if (!string.IsNullOrEmpty(workbook.DocumentProperties.Status))
            {
                CoreProperties.WriteContentStatusElement(this, workbook.DocumentProperties.Status);
                this.XmlWriteManager.WriteEndElement();
            }

            // Write the end element of the core properties XML part
            this.XmlWriteManager.WriteEndElement();

            // Return null since the code above is synchronous
            return null;
        }

        private static void LoadCategoryElement(XmlPartManagerBase partManager)
        {
            // If no DocumentProperties is on the context stack, for example when this element is
            // not inside a coreProperties root, the callback returns without reading the element;
            // the other property callbacks follow the same pattern.
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string category;
            CoreProperties.ReadCategoryElement(partManager, out category);

            documentProperrties.Category = category;
        }

        private static void LoadContentStatusElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string status;
            CoreProperties.ReadContentStatusElement(partManager, out status);

            documentProperrties.Status = status;
        }

        private static void LoadCorePropertiesElement(XmlPartManagerBase partManager)
        {
            // Pushing the workbook's own DocumentProperties lets every child callback find it with
            // ContextStack.Get and assign straight into it.
            Workbook workbook = GetExcelDocumentManager(partManager).Workbook;
            partManager.ContextStack.Push(workbook.DocumentProperties);
        }

        private static void LoadCreatedElement(XmlPartManagerBase partManager)
        {
            // The parsed date is discarded; SaveCore writes the current time instead.
            DateTime created;
            DcTerms.ReadCreatedElement(partManager, out created);
        }

        private static void LoadCreatorElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string creator;
            DcElements.ReadCreatorElement(partManager, out creator);

            documentProperrties.Author = creator;
        }

        private static void LoadDescriptionElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string description;
            DcElements.ReadDescriptionElement(partManager, out description);

            documentProperrties.Comments = description;
        }

        private static void LoadKeywordsElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string statusText, keywords;
            // Only the keywords text is stored; the statusText out value is ignored.
            CoreProperties.ReadKeywordsElement(partManager, out statusText, out keywords);

            documentProperrties.Keywords = keywords;
        }

        private static void LoadLastModifiedByElement(XmlPartManagerBase partManager)
        {
            // The value is read and dropped; on save, lastModifiedBy is written from Author.
            string lastModifiedBy;
            CoreProperties.ReadLastModifiedByElement(partManager, out lastModifiedBy);
        }

        private static void LoadModifiedElement(XmlPartManagerBase partManager)
        {
            // The parsed date is discarded, as with the created date.
            DateTime lastModified;
            DcTerms.ReadModifiedElement(partManager, out lastModified);
        }

        private static void LoadSubjectElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string subject;
            DcElements.ReadSubjectElement(partManager, out subject);

            documentProperrties.Subject = subject;
        }

        private static void LoadTitleElement(XmlPartManagerBase partManager)
        {
            DocumentProperties documentProperrties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperrties == null)
                return;

            string title;
            DcElements.ReadTitleElement(partManager, out title);

            documentProperrties.Title = title;
        }

        /// <summary>
        /// Gets the <see cref="ObjectModelExcelDocumentManager"/> in which the part is stored.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get { return GetExcelDocumentManager(this); }
        }

        /// <summary>
        /// This overload takes XmlPartManagerBase because the static load callbacks receive one;
        /// the cast throws if the document manager is of another type.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
