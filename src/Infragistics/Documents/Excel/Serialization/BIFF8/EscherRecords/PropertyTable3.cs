/*
 * Third drawing property table, stored on the shape being loaded or, when there is none, on the
 * workbook. For a shape it also scans the list for the Office2007Data entry and takes its payload
 * bytes. As with the first table, the Properties list is filled by base.Load before anything here
 * reads it.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// Holds the third table's list. Load assigns it either to a shape or to the workbook.
	/// </summary>
	internal class PropertyTable3 : PropertyTableBase
	{
		#region Ctor

		public PropertyTable3(WorksheetShape shape)
			: base(shape.DrawingProperties3)
		{
		}

		public PropertyTable3(List<PropertyTableBase_PropertyValue> properties)
			: base(properties)
		{
		}

		public PropertyTable3(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		#endregion Ctor

		#region Type

		public override EscherRecordType Type
		{
			get
			{
				return EscherRecordType.PropertyTable3;
			}
		}

		#endregion Type

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			base.Load(loadManager);

			WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();

			if (shape != null)
			{
				// The raw list is stored before scanning, so the shape keeps every entry whatever
				// the scan finds.
				shape.DrawingProperties3 = this.Properties;

				this.ParseLoadedPropertyTableBase_PropertyValues(loadManager, shape);
			}
			else
			{
				loadManager.Workbook.DrawingProperties3 = this.Properties;
			}
		}

		/// <summary>
		/// Walks the whole list, and when the payload entry appears more than once the last one's
		/// buffer is kept.
		/// </summary>
		private void ParseLoadedPropertyTableBase_PropertyValues(WorkbookLoadManagerExcel2003 loadManager, WorksheetShape shape)
		{
			byte[] office2007DataBuffer = null;

			for (int i = 0; i < this.Properties.Count; i++)
			{
				PropertyTableBase_PropertyValue propertyTableBase_PropertyValue = this.Properties[i];

				switch (propertyTableBase_PropertyValue.PropertyType)
				{
					case PropertyType.Office2007Data:
						// The cast depends on base.Load having replaced this complex entry's
						// length value with a BinaryData payload.
						office2007DataBuffer = ((BinaryData)propertyTableBase_PropertyValue.Value).Buffer;
						break;
				}
			}

			if (office2007DataBuffer != null)
			{
				IPackageFactory factory = loadManager.PackageFactory;
			}
		}
		#endregion Load
	}
}
