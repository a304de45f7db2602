/*
 * Holds one DrawingML paragraph as it is read: SetProperty keeps the paragraph properties and the
 * end-of-paragraph character properties, and wraps each run, line break or field in its own run
 * object appended to Runs. The list therefore keeps the order in which these children were
 * supplied.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.OfficeOpenXml.Core;

	internal class CT_TextParagraph_DML : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Member Variables

		private CT_TextParagraphProperties_DML pPrField;
		private CT_TextCharacterProperties_DML endParaRPrField;
		/// <summary>
		/// Created on first access of Runs, so the property never returns null.
		/// </summary>
		private List<EG_TextRun> _runs;
		#endregion //Member Variables

		#region Constructor
		public CT_TextParagraph_DML()
		{
		}
		#endregion //Constructor

		#region Properties

		#region PPr
		public CT_TextParagraphProperties_DML PPr
		{
			get
			{
				return this.pPrField;
			}
			set
			{
				this.pPrField = value;
			}
		}
		#endregion //PPr

		#region EndParaRPr
		public CT_TextCharacterProperties_DML EndParaRPr
		{
			get
			{
				return this.endParaRPrField;
			}
			set
			{
				this.endParaRPrField = value;
			}
		}
		#endregion //EndParaRPr

		#region Runs

		/// <summary>
		/// Returns the Runs value.
		/// </summary>
		public List<EG_TextRun> Runs
		{
			get
			{
				if (this._runs == null)
					this._runs = new List<EG_TextRun>();

				return this._runs;
			}
		}
		#endregion //Runs

		#endregion Properties

		#region ISupportSetProperty Members

		/// <summary>
		/// Other ids are ignored; PPr and EndParaRPr are replaced, so a second value overwrites the
		/// first.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.EndParaRPr:
					this.EndParaRPr = value as CT_TextCharacterProperties_DML;
					break;

				case ElementPropertyIds.PPr:
					this.PPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.R:
				case ElementPropertyIds.Br:
				case ElementPropertyIds.Fld:
				{
					// A new wrapper per child, with the same id forwarded, keeps runs, breaks and
					// fields interleaved in one list in their original order.
					EG_TextRun run = new EG_TextRun();
					run.SetProperty(propId, value);
					this.Runs.Add(run);
					break;
				}
			}
		}

		#endregion

		#region ToString
		/// <summary>
		/// Returns the runtime type name, so a subclass reports its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion //ToString
	}
}
