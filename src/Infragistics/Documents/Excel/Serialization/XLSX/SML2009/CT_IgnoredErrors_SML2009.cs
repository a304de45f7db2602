/*
 * Container for a list of SML.CT_IgnoredError entries and an extension list; the properties only
 * store and return both. The static Read and Write throw NotSupportedException on every call. The
 * list holds SML.CT_IgnoredError objects, not the CT_IgnoredError_SML2009 type.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
    using SML = Infragistics.Documents.Excel.Serialization.XLSX.SML;

    /// <summary>
    /// Defines details about ignored errors for a given range
    /// </summary>
	internal class CT_IgnoredErrors_SML2009
	{
		private List<SML.CT_IgnoredError> ignoredErrorField;
		private CT_ExtensionList extLstField;

		public CT_IgnoredErrors_SML2009()
		{
		}

		public List<SML.CT_IgnoredError> IgnoredError
		{
			get
			{
				return this.ignoredErrorField;
			}
			set
			{
				this.ignoredErrorField = value;
			}
		}
	
		public CT_ExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}
		
		internal static void Read(XmlPartManagerBase partManager)
		{
			// partManager is never used; any call, with any argument, throws.
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}

		internal static void Write(XmlPartManagerBase partManager, string elementName)
		{
			throw new System.NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
	}
}
