/*
 * Reads and writes the theme manager part. The constructor registers a callback for the theme
 * manager element, and that callback does nothing. When an unknown structure loads, it is checked
 * for the supported-content flag. On save, the element is written and closed first, and then a
 * theme part is created with the theme-manager variant of ObjectModelThemePartManager.
 */
using System;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Object model specific part manager for theme manager.
	/// </summary>
	internal sealed class ObjectModelThemeManagerPartManager : ThemeManagerPartManager 
	{
		#region Private Constructor

		private ObjectModelThemeManagerPartManager()
		{
			// The theme manager element is registered so it is recognised while loading, but
			// LoadThemeManagerElement reads nothing from it.
			this.RegisterOnElementLoadedCallback(
				NamespaceDefinitions.DrawingMLMain.Names.ThemeManager.QualifiedNameStrings,
				LoadThemeManagerElement, true );
		}

		#endregion Private Constructor

		#region Public Static Instance

		public static readonly ObjectModelThemeManagerPartManager Instance = new ObjectModelThemeManagerPartManager();

		#endregion Public Static Instance

		#region Protected Methods

		public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
            // Compares strict qualified names, so the IsSupported attribute is found whatever
            // prefix the file uses for that namespace.
            AttributeValue ourAttribute = unknownStructure.RootElement.Attributes.FirstOrDefault( v => v.AttributeName.GetStrictQualifiedName(this.DocumentManager) == NamespaceDefinitions.IGOfficeExtensions.Names.IsSupported.StrictQualifiedName );
            
            // If the value is null, or ST_OnOff parses it as false, the document manager is told
            // that the content is unsupported.
            if ( ourAttribute.Value == null || ST_OnOff.ParseBool( ourAttribute.Value ) == false )
                this.DocumentManager.OnUnsupportedContentDetected();
		}

		protected override Infragistics.Documents.Core.WorkItem SaveCore(object context)
		{
			NamespaceDefinitions.DrawingMLMain.WriteThemeManagerElement( this );

			// Closes the element opened by WriteThemeManagerElement before the related part is
			// created.
			this.XmlWriteManager.WriteEndElement();

			OfficeDocumentManager odm = base.DocumentManager;
			// ThemeManagerInstance, not DocumentInstance, writes the theme part that belongs to
			// the theme manager.
			return odm.CreatePart( ObjectModelThemePartManager.ThemeManagerInstance, null, null );
		}

		#endregion Protected Methods

		#region Private Methods

		#region LoadThemeManagerElement

		private static void LoadThemeManagerElement( XmlPartManagerBase partManager )
		{
		} 

		#endregion LoadThemeManagerElement

		#endregion Private Methods
	}
}
