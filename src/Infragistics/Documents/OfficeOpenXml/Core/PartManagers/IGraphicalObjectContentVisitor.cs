/*
 * Visitor over the six kinds of graphical-object content: alternate content, connector, graphic
 * frame, group shape, picture and shape. Each method receives the visited value with a TArg and
 * returns TResult. This is the visitor that IGraphicalObjectContent.Accept takes.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	internal interface IGraphicalObjectContentVisitor<TArg, TResult>
	{
		TResult VisitAlternateGraphicalObjectContent(AlternateGraphicalObjectContent value, TArg argument);
		TResult VisitCT_Connector(CT_Connector value, TArg context);
		TResult VisitCT_GraphicalObjectFrame(CT_GraphicalObjectFrame value, TArg context);
		TResult VisitCT_GroupShape(CT_GroupShape value, TArg context);
		TResult VisitCT_Picture(CT_Picture value, TArg context);
		TResult VisitCT_Shape(CT_Shape value, TArg context);
	}
}
