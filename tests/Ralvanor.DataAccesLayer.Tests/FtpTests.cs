/*
 * Checks the Ftp and web client helpers against the test environment: a version server that
 * answers false, a licence that is refused, and proxy and path settings from configuration.
 */
using System;
using System.Net;
using Xunit;

namespace Ralvanor.DataAccesLayer.Tests
{
    public class FtpTests
    {
        [Fact]
        public void FtpVersion_WhenTheServerSaysFalse_ReturnsK()
        {
            Assert.Equal("K", Ftp.ftpVersion(typeof(FtpTests).Assembly));
        }

        [Fact]
        public void LicenseCheck_RefusedLicence_GivesNoSapLogon()
        {
            // A refused licence gives a SapParameters with no host, user or password. Main in the
            // example tests the host for exactly this.
            SapParameters sap = Ftp.licenseCheck("ANY-KEY");

            Assert.Null(sap.AppServerHost);
            Assert.Null(sap.User);
            Assert.Null(sap.Password);
        }

        [Fact]
        public void GetWebClient_UsesTheConfiguredProxyAndCredentials()
        {
            WebProxy proxy = Assert.IsType<WebProxy>(ExtendedWebclient.getWebClient().Proxy);
            NetworkCredential credentials = Assert.IsType<NetworkCredential>(proxy.Credentials);

            Assert.Equal(new Uri("http://127.0.0.1:8089/"), proxy.Address);
            Assert.Equal("proxyuser/proxypass/RALVANOR", credentials.UserName + "/" + credentials.Password + "/" + credentials.Domain);
        }

        [Fact]
        public void GetUserFilePath_ReturnsThePathSetting()
        {
            Assert.Equal("/var/tmp/RalvanorFiles/", Ftp.getUserFilePath());
        }
    }
}
