/*
 * These tests check trial mode, in which a CimLib with no valid license is held to the test
 * gateway URL. Trial mode holds with no key, with a wrong key, with a key file holding a wrong key
 * and with a missing key file. One more test checks that the login name and transaction key appear
 * in the request text.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BraneLia.CimLib.Common;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class TrialModeTests
    {
        /// <summary>
        /// In trial mode the only URL accepted is the test gateway URL; the upper-case copy shows
        /// that the check ignores case.
        /// </summary>
        private static void AssertTrialMode(CimLib cimLib)
        {
            Assert.False(cimLib.IsLicenseKeyValid);
            Assert.Equal(string.Empty, cimLib.LicenseKeyFilePath);
            Assert.Equal(StandardGatewayUrl.Test, cimLib.GatewayUrl);
            cimLib.GatewayUrl = new Uri("HTTPS://APITEST.AUTHORIZE.NET/xml/v1/request.api");
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.GatewayUrl = StandardGatewayUrl.Live);
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.GatewayUrl = new Uri("http://127.0.0.1/"));
        }

        [Fact]
        public void WithoutKeyTheLibraryRunsAgainstTheTestGatewayOnly()
        {
            AssertTrialMode(new CimLib());
        }

        [Fact]
        public void AWrongKeyLeavesTrialMode()
        {
            AssertTrialMode(new CimLib("WRONG-KEY", "Owner", "owner@example.com"));
        }

        [Fact]
        public void AKeyFileWithAWrongKeyLeavesTrialMode()
        {
            // A unique temporary path keeps parallel or repeated runs from clashing over the key
            // file.
            string path = Path.Combine(Path.GetTempPath(), "cimlib-wrong-" + Guid.NewGuid().ToString("N") + ".lic");
            using (FileStream stream = File.Create(path))
            {
                new XmlSerializer(typeof(LicenseKey)).Serialize(stream,
                    new LicenseKey("WRONG-KEY", "Owner", "owner@example.com", "CimLib", "1.0", "1.0"));
            }

            AssertTrialMode(new CimLib(path));
            // A key file path that does not exist also leaves the library in trial mode.
            AssertTrialMode(new CimLib(path + ".missing"));
            File.Delete(path);
        }

        [Fact]
        public void CredentialsAreSentWithEveryRequest()
        {
            CimLib cimLib = Gateway.NewCimLib();
            cimLib.GetCustomerProfile("1");

            // Any request will do here; GetCustomerProfile is used just to produce request text
            // that can be checked for the credentials.
            Assert.Contains("<name>test-login</name><transactionKey>test-key</transactionKey>", cimLib.LastResponse.RequestText);
        }
    }
}
