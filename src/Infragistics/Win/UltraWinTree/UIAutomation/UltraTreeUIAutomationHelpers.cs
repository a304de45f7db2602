using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows;

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;


namespace Infragistics.Win.UltraWinTree.UIAutomation
{
}
