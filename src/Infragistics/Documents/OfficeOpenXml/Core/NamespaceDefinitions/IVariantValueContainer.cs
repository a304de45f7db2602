/*
 * Declares a single operation: store a given value at a given index.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	internal interface IVariantValueContainer
	{
		void SetValue(object value, int index);
	}
}
