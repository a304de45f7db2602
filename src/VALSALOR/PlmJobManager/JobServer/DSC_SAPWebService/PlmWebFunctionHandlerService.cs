namespace VALSALOR.PlmJobManager.JobServer.DSC_SAPWebService
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client proxy of the SAP PLM web service ("plmservicefunction"): one operation, execute, that takes a
    /// DSCData request document and returns the service's DSCData answer. The namespace is the one a web
    /// service of the package the requests name (addplm.proc.service) publishes.
    /// The address comes from the site's SAP settings (Url).
    /// </summary>
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "PlmWebFunctionHandlerServiceSoapBinding", Namespace = "http://service.proc.addplm/")]
    public class PlmWebFunctionHandlerService : SoapHttpClientProtocol
    {
        public PlmWebFunctionHandlerService()
        {
        }

        [SoapDocumentMethod("", RequestNamespace = "http://service.proc.addplm/", ResponseNamespace = "http://service.proc.addplm/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string execute([XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] string arg0)
        {
            object[] results = this.Invoke("execute", new object[] { arg0 });
            return ((string)(results[0]));
        }
    }
}
