namespace VALSALOR.PlmJobManager.JobServer.My {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class AppApplication : global::Microsoft.VisualBasic.ApplicationServices.ApplicationBase {
        
        public AppApplication() {
        }
    }
}
