using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// JOB CONTROL ACTIV STATUS COLLECTION EDITOR
    /// </summary>
    public class JobControlActivStatusEditor : UITypeEditor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JobControlActivStatusEditor"/> class.
        /// </summary>
        public JobControlActivStatusEditor()
        {
        }

        /// <summary>
        /// EDITOR BUTTON WAS CLICKED
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {

            List<JobControlActivStatus_cls> Value_new_l = new List<JobControlActivStatus_cls>();
            // Edits a clone so that cancelling the dialog leaves the caller's list untouched.
            List<JobControlActivStatus_cls> Value_old_l = (List<JobControlActivStatus_cls>)VALSALOR.Tools.JF_Tools.CloneObject(value);

            // open 
            JFCollectionEditor.JFCollectionEditorForm JFCollEditorForm_cls_l = new JFCollectionEditor.JFCollectionEditorForm();
            JFCollEditorForm_cls_l.JFCollectionEditorInitialize<JobControlActivStatus_cls>(Value_old_l, ".xml", null, "", true, true, false);
            if (JFCollEditorForm_cls_l.ShowDialog() == DialogResult.OK)
            {
                object collectionValue_l = JFCollEditorForm_cls_l.ValueGet();
                // On OK, a fresh list is returned instead of the old instance, so the property
                // grid sees a changed value.
                Value_new_l.AddRange((IEnumerable<JobControlActivStatus_cls>)collectionValue_l);
            }
            else
            {
                // On cancel the original instance is handed back unchanged.
                Value_new_l = (List<JobControlActivStatus_cls>)value;
            }
            JFCollEditorForm_cls_l.Dispose();

            return base.EditValue(context, provider, Value_new_l);
        }

        /// <summary>
        ///  reports what kind of interface we want to use for editing symbols - a modal dialog
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }


    }
}
