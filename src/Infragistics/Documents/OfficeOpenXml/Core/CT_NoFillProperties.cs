using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// No fill (ECMA-376 CT_NoFillProperties, the noFill element).
	/// </summary>
	internal class CT_NoFillProperties : IEG_FillProperties, IEG_LineFillProperties, ISaveToXLSX
	{
		/// <summary>
		/// The element has no attributes and no children: it is written empty, under the name it is given (the
		/// theme's fill style lists save it as noFill).
		/// </summary>
		string ISaveToXLSX.ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/noFill"; }
		}

		void ISaveToXLSX.Save(XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager)
		{
			writer.WriteStartElement(elementName, "a");
			writer.WriteEndElement();
		}

		TResult IEG_FillProperties.Accept<TArg, TResult>(IEG_FillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_NoFillProperties(this, argument);
		}

		TResult IEG_LineFillProperties.Accept<TArg, TResult>(IEG_LineFillPropertiesVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_NoFillProperties(this, argument);
		}

	}
}
