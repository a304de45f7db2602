/*
 * An object whose properties can be set one at a time, chosen by an ElementPropertyIds value, with
 * the new value typed as object.
 */
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal interface ISupportSetProperty
	{
		void SetProperty(ElementPropertyIds propId, object value);
	}
}
