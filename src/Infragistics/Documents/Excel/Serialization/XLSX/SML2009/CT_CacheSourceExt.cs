/*
 * Holds an optional CT_SourceConnection value for a cache source extension; the property only
 * stores and returns it. The static Read and Write throw NotSupportedException on every call, so
 * callers must not use them for this element.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	internal class CT_CacheSourceExt
	{
		private CT_SourceConnection sourceConnectionField;

		public CT_CacheSourceExt()
		{
		}

        public CT_SourceConnection SourceConnection
        {
			get
			{
				return this.sourceConnectionField;
			}
			set
			{
				this.sourceConnectionField = value;
			}
        }
		
		internal static void Read(XmlPartManagerBase partManager)
		{
			// Throws unconditionally and never touches partManager, so a null argument produces
			// the same exception.
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
	}
}
