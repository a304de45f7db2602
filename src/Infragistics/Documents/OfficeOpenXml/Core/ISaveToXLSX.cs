/*
 * An object that writes itself as an element: Save takes the part manager, the writer, the element
 * name and a save manager.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface ISaveToXLSX
	{
		string ElementName { get; }
		void Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager);
	}
}
