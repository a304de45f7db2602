/*
 * Lets other code ask an object to raise its property-changed notification for a named property
 * through one method taking that name; the interface itself says nothing of how or to whom it is
 * raised.
 */
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel
{
	internal interface IRaisePropChangeEvent
	{
		void RaisePropertyChanged(string property);
	}
}
