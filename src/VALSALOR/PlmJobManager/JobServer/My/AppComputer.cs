/*
 * Declares an empty subclass of the Visual Basic Computer device class, so instances expose only
 * the inherited machine members such as name and registry access.
 */
namespace VALSALOR.PlmJobManager.JobServer.My {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class AppComputer : global::Microsoft.VisualBasic.Devices.Computer {
        
        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public AppComputer() {
        }
    }
}
