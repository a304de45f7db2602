/*
 * Holds the parsed children of a fill element: at most one pattern fill and one gradient fill. The
 * reader passes each child to SetProperty, which stores it by property id. A later child of the
 * same kind replaces the earlier one, and any other id is ignored.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Diagnostics.CodeAnalysis;
using DML = Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Excel2007 = Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	[CLSCompliant( false )]
	internal class CT_Fill : ISupportSetProperty
	{
		#region PatternFill

		public CT_PatternFill PatternFill
		{
			get;
			set;
		}
		#endregion PatternFill

		#region GradientFill

		public CT_GradientFill GradientFill
		{
			get;
			set;
		}
		#endregion GradientFill

		#region ISuportSetProperty Members

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch (propId)
			{
				case ElementPropertyIds.GradientFill:
					// The "as" cast gives null when value is of another type, so a mismatched
					// value clears the property instead of throwing.
					this.GradientFill = value as CT_GradientFill;
					break;
				case ElementPropertyIds.PatternFill:
					this.PatternFill = value as CT_PatternFill;
					break;
			}
		}

		#endregion ISuportSetProperty Members

		#region ToString

		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		}

		#endregion ToString
	}
}
