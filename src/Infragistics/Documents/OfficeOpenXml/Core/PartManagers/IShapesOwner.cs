/*
 * Receives a shape through AddShape, as graphical-object content, together with the document
 * manager; nothing is returned.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IShapesOwner
	{
		void AddShape(OfficeDocumentManager manager, IGraphicalObjectContent content);
	}
}
