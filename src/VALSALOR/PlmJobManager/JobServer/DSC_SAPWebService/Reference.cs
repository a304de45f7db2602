namespace VALSALOR.PlmJobManager.JobServer.DSC_SAPWebService
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.7.2053.0")]
    public delegate void executeCompletedEventHandler(object sender, executeCompletedEventArgs e);
}
