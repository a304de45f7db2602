/*
 * Second drawing property table. It only stores the raw list on the shape being loaded and maps
 * none of the values onto shape settings.
 */
using System;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal class PropertyTable2 : PropertyTableBase
	{
		#region Ctor

		public PropertyTable2(WorksheetShape shape)
			: base(shape.DrawingProperties2)
		{
		}

		public PropertyTable2(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		#endregion Ctor

		#region Type

		public override EscherRecordType Type
		{
			get
			{
				return EscherRecordType.PropertyTable2;
			}
		}

		#endregion Type

		#region Load

		/// <summary>
		/// Unlike the first and third tables, a table read with no shape on the context stack is
		/// not kept anywhere.
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			base.Load(loadManager);

			WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();

			if (shape != null)
			{
				shape.DrawingProperties2 = this.Properties;
			}
		}

		#endregion Load
	}
}
