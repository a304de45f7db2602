/*
 * Supplies modal property-grid editors that fill a setting from a Windows file or folder dialog.
 * Each editor starts its dialog from a static root path that other code assigns before use. It
 * writes the chosen name or path into value only when the user confirms, then hands value to
 * UITypeEditor.EditValue, which returns it unchanged, so cancelling keeps the existing setting.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace CheckBoxConfigSettings
{
    public class OpenFileEditor_CBSettingsFile_cls : UITypeEditor
    {
        /// <summary>
        /// Base folder for the dialog's start directory. While it is empty, Path.Combine leaves
        /// just the relative path "02-BinClient.Custom".
        /// </summary>
        public static string root_DP = "";

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = ".xml";
                ofd.InitialDirectory = Path.Combine(root_DP, @"02-BinClient.Custom");
                // Only XML files whose names start with CheckBoxSettings are listed.
                ofd.Filter = "CheckBox settings file|CheckBoxSettings*.xml";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // SafeFileName holds the file name without its folder, so the setting stores a
                    // bare name such as CheckBoxSettings_A.xml rather than a full path.
                    value = ofd.SafeFileName;
                }
            }
            return base.EditValue(context, provider, value);
        }

        /// <summary>
        /// Modal style makes the grid show an ellipsis button that calls EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }

    public class OpenFileEditor_JobManagerSettingsFile_cls : UITypeEditor
    {
        /// <summary>
        /// This field is separate from the other editors' root_DP fields, because each class keeps
        /// its own static copy that must be set on its own.
        /// </summary>
        public static string root_DP = "";

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = ".xml";
                ofd.InitialDirectory = Path.Combine(root_DP, @"02-BinClient.Custom");
                // Lists only files named ServerSettings*.xml, and as above, only the bare file
                // name is kept.
                ofd.Filter = "JobMgr ServerSettings file|ServerSettings*.xml";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    value = ofd.SafeFileName;
                }
            }
            return base.EditValue(context, provider, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

    }


    public class OpenFileEditor_JobMgrDataOrgDir_cls : UITypeEditor
    {

        /// <summary>
        /// When non-empty, this folder is preselected and takes precedence over the property's
        /// current value.
        /// </summary>
        public static string root_Folder = "";


        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (!root_Folder.Equals(""))
                {
                    fbd.SelectedPath = root_Folder;
                }
                else if (Directory.Exists(Convert.ToString(value)))
                {
                    // Reached only when root_Folder is empty. The current value is preselected
                    // only if it names an existing folder; a null value converts to an empty
                    // string and fails Directory.Exists, which leaves the dialog at its default.
                    fbd.SelectedPath = Convert.ToString(value);
                }

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // Unlike the file editors, this one stores the full selected path.
                    value = fbd.SelectedPath;
                }
            }
            return base.EditValue(context, provider, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }


    public class OpenFileEditor_CBResultClassificationXmlFile_cls : UITypeEditor
    {
        public static string root_DP = "";

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.DefaultExt = ".xml";
                // The start folder sits two levels below root_DP, in 03-BinPublic.ClientServer and
                // then JobManagerCmdTools_Resources. Any .xml file may be picked, and only its
                // name is kept.
                string lc_pathBase = Path.Combine(root_DP, @"03-BinPublic.ClientServer");
                ofd.InitialDirectory = Path.Combine(lc_pathBase, @"JobManagerCmdTools_Resources");
                ofd.Filter = "CheckBox Result Classification|*.xml";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    value = ofd.SafeFileName;
                }
            }
            return base.EditValue(context, provider, value);
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }

    public class SaveFileEditor_CBDurationExcelFile_cls : UITypeEditor
    {
        public static string root_DP = "";

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (SaveFileDialog ofd = new SaveFileDialog())
            {
                //Show only the files with the type of extension you want
                //Below example set only excel file is visible that can be selectable.
                ofd.DefaultExt = ".xlsx";
                ofd.InitialDirectory = Path.Combine(root_DP, @"02-BinClient.Custom");
                ofd.Filter = "Excel File|*.xlsx";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // A save dialog's FileName includes the full path, so this setting holds an
                    // absolute path, unlike the open-file editors.
                    value = ofd.FileName;
                }
            }
            return base.EditValue(context, provider, value);
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
