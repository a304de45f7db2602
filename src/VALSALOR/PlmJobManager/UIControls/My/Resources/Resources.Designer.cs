namespace VALSALOR.PlmJobManager.UIControls.My.Resources
{
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [Microsoft.VisualBasic.HideModuleName()]
    internal sealed class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811")]
        [System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new System.Resources.ResourceManager("VALSALOR.PlmJobManager.UIControls.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811")]
        [System.Reflection.Obfuscation(Exclude=true)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    
        internal static System.Drawing.Bitmap Datarows_Import
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Datarows_Import", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap Excel_Export
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Excel_Export", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap Export_to_CSV
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Export_to_CSV", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap Ultragrid_Aktion_Copy_toClipboard_ToolStripMenuItem_Image
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Ultragrid_Aktion_Copy_toClipboard_ToolStripMenuItem_Image", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap Ultragrid_Dataset_CopyCurrDataSetToTextBox_Image
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Ultragrid_Dataset_CopyCurrDataSetToTextBox_Image", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap UltraGridAktion_FilterExclude
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("UltraGridAktion_FilterExclude", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap UltraGridAktion_FilterInclude
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("UltraGridAktion_FilterInclude", resourceCulture)));
            }
        }
    
        internal static System.Drawing.Bitmap UltraGridAktion_FilterRemove
        {
            get
            {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("UltraGridAktion_FilterRemove", resourceCulture)));
            }
        }
    }
}
