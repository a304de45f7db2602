/*
 * Builds the editor control's layout and then resets the fields _initializedControlControlSet,
 * _usesLegacyControlReferences and _controlSetSubscribers to their starting values. The layout is
 * a tree of open CBLs in a split container inside the toolbar panel.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using Xceed.FileSystem;
using Xceed.Zip;
using Globals = VSTOContrib.Core.Wrappers.Globals;
using GB_SAPJobMgr_JobObjects;
using GB_SAPJobMgr_JobObjects.standAloneCalcClasses.accessClasses;
using GB_SAPJobMgr_JobObjects.ExcelWorkbookObjects;
using Infragistics.Win.UltraWinToolbars;
using VBIDE = Microsoft.Vbe.Interop;
using Excel = Microsoft.Office.Interop.Excel;
using IgUltraWinTree = Infragistics.Win.UltraWinTree;
using JobManager.CmdTools.DomainModel;
using Microsoft.Vbe.Interop;
using System.Windows.Controls;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using System.ComponentModel;
using GB_SAPJobMgr_JobObjects.UseCaseClasses;
using static JobManager.CmdTools.CB_SettingsManager.CB_SettingsManagerModule;
using static JobManager.CmdTools.CB_SettingsManager.Utilities;
using static GB_SAPJobMgr_JobObjects.BaseClasses.BaseClasses_Module;
using Infragistics.Win.UltraWinTree;

namespace JobManager.CmdTools.CB_SettingsManager.PropertyControl
{
    /// <summary>
    /// VBA Code Window Designer used for in-app editing of VBA templates and CBLs and User Form Code.
    /// </summary>
    public partial class CB_VBA_Editor_NEW : wfUserControlBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CB_VBA_Editor_NEW"/> class.
        /// </summary>
        public CB_VBA_Editor_NEW()
        {
            // Creates every designer control and wires the tree's AfterSelect and AfterCheck
            // handlers and the toolbar's ToolClick handler.
            this.InitializeComponent();
                // Sets the control-set name to an empty string rather than leaving it null.
                _initializedControlControlSet = string.Empty;
                _usesLegacyControlReferences = false;

                // The subscriber list is cleared only when it exists; if it is null, it stays null
                // and no list is created.
                if (_controlSetSubscribers is not null)
                {
                    _controlSetSubscribers.Clear();
                }
        }
    }
}
