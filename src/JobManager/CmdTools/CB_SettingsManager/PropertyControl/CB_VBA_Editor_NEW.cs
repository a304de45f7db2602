using System.Linq;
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
using static JobManager.CmdTools.CB_SettingsManager.CB_SettingsManagerModule;
using static JobManager.CmdTools.CB_SettingsManager.Utilities;
using static GB_SAPJobMgr_JobObjects.BaseClasses.BaseClasses_Module;
using Infragistics.Win.UltraWinTree;

namespace JobManager.CmdTools.CB_SettingsManager.PropertyControl
{
    public partial class CB_VBA_Editor_NEW : wfUserControlBase
    {
        /// <summary>
        /// Builds the designer layout, then resets the control-set state so every new editor
        /// instance starts unbound.
        /// </summary>
        public CB_VBA_Editor_NEW()
        {
            // Must run before the resets below, because InitializeComponent creates the child
            // controls and hooks their events.
            this.InitializeComponent();
                _initializedControlControlSet = string.Empty;
                _usesLegacyControlReferences = false;

                // A null subscriber list is left as null; only an existing list is emptied.
                if (_controlSetSubscribers != null)
                {
                    _controlSetSubscribers.Clear();
                }
        }

        /// <summary>
        /// The reset, cancel and close tools act on the selected document, so they are enabled only while a
        /// document of the tree is selected.
        /// </summary>
        private void treelstvwOpenCBLs_AfterSelect(object sender, SelectEventArgs e)
        {
            bool selected = e.NewSelections.Count > 0;
            this.crbtnResetSelectedEditorDoc.SharedProps.Enabled = selected;
            this.rbBtnCancelSelectedEditorChanges.SharedProps.Enabled = selected;
            this.rbBtnCloseSelectedEditor.SharedProps.Enabled = selected;
        }

        /// <summary>
        /// A document checked in the tree joins the selection and an unchecked one leaves it, so the reset, cancel
        /// and close tools act on the checked documents.
        /// </summary>
        private void treelstvwOpenCBLs_AfterCheck(object sender, NodeEventArgs e)
        {
            e.TreeNode.Selected = e.TreeNode.CheckedState == System.Windows.Forms.CheckState.Checked;
        }

        /// <summary>
        /// The tools of the selected documents (the rows of the tree's CBL list): Reset takes a document back to
        /// its state as loaded, Cancel drops its current edit, Close takes it out of the open documents.
        /// </summary>
        private void toolbarMgrRoleForm_ToolClick(object sender, ToolClickEventArgs e)
        {
            foreach (UltraTreeNode node in this.treelstvwOpenCBLs.SelectedNodes.Cast<UltraTreeNode>().ToArray())
            {
                System.Data.DataRowView document = node.ListObject as System.Data.DataRowView;
                switch (e.Tool.Key)
                {
                    case "crbtnResetSelectedEditorDoc":
                        document?.CancelEdit();
                        document?.Row.RejectChanges();
                        break;
                    case "rbBtnCancelSelectedEditorChanges":
                        document?.CancelEdit();
                        break;
                    case "rbBtnCloseSelectedEditor":
                        if (document != null)
                            document.Row.Table.Rows.Remove(document.Row);
                        else
                            node.Remove();
                        break;
                }
            }
        }
    }
}
