/*
 * Holds a regroup record as parallel arrays of 16-bit identifier pairs, one pair per Instance.
 * Load fills both arrays from the stream, and Save writes the pairs back in the same order after
 * the base header. Without a prior Load, Save writes only what base.Save produces.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// Record of paired identifiers. The instance only has data to save after Load has run.
	/// </summary>
	internal class Regroup : EscherRecordBase
	{
		#region Members

		/// <summary>
		/// Index i of the two arrays forms one pair, and both arrays always have the same length.
		/// </summary>
		private ushort[] fridNews;
		private ushort[] fridOlds;

		#endregion Members

		#region Ctor

		public Regroup(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		#endregion Ctor

		#region Methods

		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// Instance gives the pair count, so the record body is 4 * Instance bytes. For
			// example, Instance 3 reads 12 bytes.
			fridNews = new ushort[this.Instance];
			fridOlds = new ushort[this.Instance];

			for (int i = 0; i < fridNews.Length; i++)
			{
				// Within each pair the first value goes to fridNews and the second to fridOlds.
				// Save keeps this order.
				fridNews[i] = loadManager.CurrentRecordStream.ReadUInt16();
				fridOlds[i] = loadManager.CurrentRecordStream.ReadUInt16();
			}
		}

		#endregion Load

		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);

			// Null when Load never ran, and then no pairs are written.
			if (fridNews != null)
			{
				for (int i = 0; i < fridNews.Length; i++)
				{
					saveManager.CurrentRecordStream.Write(fridNews[i]);
					saveManager.CurrentRecordStream.Write(fridOlds[i]);
				}
			}
		}

		#endregion Save

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("------------------------------");
			sb.Append("\n");
			sb.Append(base.ToString());
			sb.Append("\n\n");

			// Prints each pair as "index: first, second".
			if (this.fridNews != null)
			{
				for (int i = 0; i < fridNews.Length; i++)
				{
					sb.Append(i);
					sb.Append(": ");
					sb.Append(fridNews[i]);
					sb.Append(", ");
					sb.Append(fridOlds[i]);
					sb.AppendLine();
				}
			}

			sb.Append("------------------------------");

			return sb.ToString();
		}

		#endregion Overrides

		#endregion Methods

		#region Overrides

		#region Type

		public override EscherRecordType Type
		{
			get
			{
				return EscherRecordType.Regroup;
			}
		}

		#endregion Type
		#endregion Overrides
	}
}
