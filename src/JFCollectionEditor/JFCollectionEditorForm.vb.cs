/*
 * Builds the dialog's controls in the constructor and passes setup, default-value buttons and
 * result reads through to the embedded editor control. The OK and Cancel handlers only set
 * DialogResult, which closes the form when it is shown modally; the caller then reads ValueGet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace JFCollectionEditor
{
    public partial class JFCollectionEditorForm
    {
        public JFCollectionEditorForm()
        {
            // This call is required by the designer.
            InitializeComponent();
        }

        /// <summary>
        /// Must run after the constructor, since JfCollectionEditorControl1 is only created in
        /// InitializeComponent; every argument, defaults included, is forwarded by name unchanged.
        /// </summary>
        public void JFCollectionEditorInitialize<T>(List<T> list_obj_p, string defaultExportImportExtention_E_p, string defauftFilesDir_DP_p = null, string defauftImportExportDir_DP_p = "", bool expandAllPropertyGridItems_p = false, bool refreshPropertyGridAfterPropertyChange_p = false, bool disableDuplicateButton_p = false)
        {
            JfCollectionEditorControl1.JFCollectionEditorInitialize(
                list_obj_p,
                defaultExportImportExtention_E_p: defaultExportImportExtention_E_p,
                defauftFilesDir_DP_p: defauftFilesDir_DP_p,
                defauftImportExportDir_DP_p: defauftImportExportDir_DP_p,
                expandAllPropertyGridItems_p: expandAllPropertyGridItems_p,
                refreshPropertyGridAfterPropertyChange_p: refreshPropertyGridAfterPropertyChange_p,
                disableDuplicateButton_p: disableDuplicateButton_p
            );
        }

        /// <summary>
        /// Returns the control's List_obj typed as object, so the caller must cast it.
        /// </summary>
        public object ValueGet()
        {
            return JfCollectionEditorControl1.List_obj;
        }

        public void DefaultValuesImportButtonAdd(string buttonText_p, string importXml_DPNE_p)
        {
            JfCollectionEditorControl1.DefaultValuesImportButtonAdd(buttonText_p, importXml_DPNE_p);
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
