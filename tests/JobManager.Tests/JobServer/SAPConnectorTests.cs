/*
 * Tests for the connector to the document web service. A local HTTP handler on a free loopback
 * port answers the connector and keeps the requests it receives. Each test builds a temporary
 * installation with an SQLite database, sets the settings through Settings_cls.SetToUnity and
 * points a site definition's URL at the handler. The tests cover the existence check with its
 * logged files, a service that does not answer, and the order of files in a check-in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Stubs.SAPWebService;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.SAPPLM;
using VALSALOR.PlmJobManager.JobServer.SettingsManager;
using VALSALOR.Tools;
using Xunit;

namespace JobManager.Tests.JobServer
{
    [Collection("JobServer")]
    public class SAPConnectorTests
    {
        /// <summary>
        /// Port 0 lets the operating system pick an unused port. The listener is stopped at once so
        /// the handler, or a URL with nothing behind it, can use that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void TheConnectorAsksTheSAPServiceWhichDocumentsExist()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), new Dictionary<string, DateTime> { { "DRW 0000004711 000 00", new DateTime(2024, 5, 17, 8, 30, 0) } }))
            {
                var settings = new Settings_cls { ServerSettings = database.Settings };
                settings.ServerSettings.Licence_Customer_NameShort = "ACME";
                settings.ServerSettings.JobServer_WorkInstanceNameCurr = "Test";
                Settings_cls.SetToUnity(settings);
                var site = new SiteDef_cls();
                site.SAPSystemSettings.URL = sap.Url;
                string log_DP = Directory.CreateDirectory(root.Path_DPNE("SAPLogs")).FullName;

                var connector = new SAPDataSourceConnector_cls(site, null, settings);
                Assert.True(connector.WebServiceIsAvailable());
                // The handler knows only the first key, so the answer should report one existing
                // and one missing document.
                string answer = connector.CheckExistence(true, new List<string> { "DRW 0000004711 000 00", "DRW 0000000815 000 00" }, log_DP);

                // The answer is DSCData_cls XML. DocExistsAsDict keys it by document key, giving
                // Exists and the check-in date the handler holds.
                var existence = JF_Tools.ObjectFromXml<DSCData_cls>(answer).DocExistsAsDict();
                Assert.True(existence["DRW 0000004711 000 00"].Exists);
                Assert.Equal(new DateTime(2024, 5, 17, 8, 30, 0), existence["DRW 0000004711 000 00"].CheckInDate);
                Assert.False(existence["DRW 0000000815 000 00"].Exists);
                // CheckExistence writes its request and result as numbered XML files into the log
                // folder it is given, and the request names the GET_CHECKINDATES function. Both
                // keys go to the handler in a single request.
                Assert.Contains("GET_CHECKINDATES", File.ReadAllText(Path.Combine(log_DP, "05-ExistenceCheckRequest.xml")));
                Assert.True(File.Exists(Path.Combine(log_DP, "06-ExistenceCheckResult.xml")));
                Assert.Single(sap.Requests);
            }
        }

        [Fact]
        public void AServiceThatDoesNotAnswerIsNotAvailable()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            {
                var settings = new Settings_cls { ServerSettings = database.Settings };
                Settings_cls.SetToUnity(settings);
                var site = new SiteDef_cls();
                // Nothing listens on the freed port, so the availability check gets no answer and
                // returns false.
                site.SAPSystemSettings.URL = string.Format("http://127.0.0.1:{0}/plmservicefunction?wsdl", FreePort());

                Assert.False(new SAPDataSourceConnector_cls(site, null, settings).WebServiceIsAvailable());
            }
        }

        [Fact]
        public void TheCheckInSendsTheNativeCadFilesAfterTheOtherFiles()
        {
            using (var root = new JobServerRoot())
            using (var database = new JobServerDatabase(root))
            using (var sap = new PlmWebFunctionHandlerStandIn(FreePort(), new Dictionary<string, DateTime>()))
            {
                var settings = new Settings_cls { ServerSettings = database.Settings };
                Settings_cls.SetToUnity(settings);
                var site = new SiteDef_cls();
                site.SAPSystemSettings.URL = sap.Url;
                var files = new List<SAPObjectForCI_cls> { new SAPObjectForCI_cls { SAPKey = "M3D 0000004711 000 00", ObjectType = "m3d" }, new SAPObjectForCI_cls { SAPKey = "DRW 0000004711 000 00", ObjectType = "pdf" } };

                // The native m3d file is listed first, yet the single request must carry the pdf's
                // key before it, because the connector sends native CAD files last.
                new SAPDataSourceConnector_cls(site, null, settings).DoCheckIn(false, site, files, root.Root_DP);

                string request = Assert.Single(sap.Requests);
                Assert.True(request.IndexOf("DRW 0000004711 000 00") < request.IndexOf("M3D 0000004711 000 00"));
            }
        }
    }
}
