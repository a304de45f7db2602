using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;

namespace Infragistics.Documents.Excel.CalcEngine
{
}
