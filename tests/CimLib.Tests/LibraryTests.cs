/*
 * Checks library-wide behaviour of CimLib: how gateway errors are listed or thrown, and what
 * LastResponse keeps. It also covers tracing to a file and to TraceMessages, timings per request
 * type, and how ReferenceId differs from UserData. Errors are provoked by blanking a credential on
 * a CimLib after it has stored a profile, so the next call fails on the gateway.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void GatewayErrorsAreListedWithTheirSourceAndReference()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "errors-1");
            // The failed Save leaves the profile LiveModified. Its error entry holds the source
            // object and the full response, and FindAll filters by request type, by source object
            // or by reference Id.
            cimLib.TransactionKey = string.Empty;
            profile.ReferenceId = "ref-errors-1";

            GatewayResponse response = profile.Save();

            Assert.True(response.ErrorsOccurred);
            Assert.Equal("ref-errors-1", response.ReferenceId);
            Assert.Equal(CimObjectLoadState.LiveModified, profile.LoadState);
            GatewayError error = Assert.Single(cimLib.GatewayErrors);
            Assert.Same(profile, error.Source);
            Assert.Same(response, error.FullResponse);
            Assert.Single(cimLib.GatewayErrors.FindAll(CimServiceRequestType.UpdateCustomerProfile));
            Assert.Single(cimLib.GatewayErrors.FindAll(profile));
            Assert.Single(cimLib.GatewayErrors.FindAll("ref-errors-1"));
            Assert.Empty(cimLib.GatewayErrors.FindAll(CimServiceRequestType.DeleteCustomerProfile));
        }

        [Fact]
        public void ThrowOnGatewayErrorThrowsInsteadOfListing()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "throws-1");
            // With ThrowOnGatewayError set, the failure becomes a CimLibGatewayException carrying
            // source, request type and LastResponse, and nothing is added to GatewayErrors.
            cimLib.ApiLogin = string.Empty;
            cimLib.ThrowOnGatewayError = true;
            profile.Email = "throws@example.com";

            CimLibGatewayException e = Assert.Throws<CimLibGatewayException>(() => profile.Save());

            Assert.Same(profile, e.ExceptionSource);
            Assert.Equal(CimServiceRequestType.UpdateCustomerProfile, e.RequestType);
            Assert.Same(cimLib.LastResponse, e.Response);
            Assert.Empty(cimLib.GatewayErrors);
        }

        [Fact]
        public void LastResponseDescribesTheLastCall()
        {
            CimLib cimLib = Gateway.NewCimLib();

            // GetShipToAddress is sent as a getCustomerProfileRequest, so that is the
            // LastRequestType. For an unknown profile, LastResponse keeps the reason code and text
            // plus both the request and response XML.
            cimLib.GetShipToAddress("424242", "1");

            GatewayResponse last = cimLib.LastResponse;
            Assert.Equal(CimServiceRequestType.GetCustomerProfile, cimLib.LastRequestType);
            Assert.Equal("E00040", last.ReasonCode);
            Assert.False(string.IsNullOrEmpty(last.ReasonText));
            Assert.Contains("getCustomerProfileRequest", last.RequestText);
            Assert.Contains("E00040", last.ResponseXmlText);
        }

        [Fact]
        public void TracingWritesEachCallToTheTraceFileAndMessages()
        {
            CimLib cimLib = Gateway.NewCimLib();
            // A fresh Guid in the name gives every run its own trace file.
            string path = Path.Combine(Path.GetTempPath(), "cimlib-trace-" + Guid.NewGuid().ToString("N") + ".log");
            cimLib.TraceFile = path;
            cimLib.TraceLevel = TraceLevel.Verbose;
            try
            {
                cimLib.GetCustomerProfile("31337");

                Assert.Equal(path, cimLib.TraceFile);
                Assert.Contains(cimLib.TraceMessages, line => line.Contains("getCustomerProfileRequest") && line.Contains("E00040"));
                // The trace file's listener is taken as the last one in Trace.Listeners; it is
                // removed and closed before the file is read.
                TraceListener listener = Trace.Listeners[Trace.Listeners.Count - 1];
                Trace.Listeners.Remove(listener);
                listener.Close();
                Assert.Contains("Sending getCustomerProfileRequest", File.ReadAllText(path));
                Assert.Equal(string.Empty, cimLib.TraceExceptionType);
            }
            finally
            {
                // TraceLevel goes back to Off in finally so that later tests run without tracing.
                cimLib.TraceLevel = TraceLevel.Off;
            }
        }

        [Fact]
        public void TimingsCountTheCallsOfEachRequestType()
        {
            CimLib cimLib = Gateway.NewCimLib();
            // Two profile reads and one lazy populate, which sends only a GetCustomerProfileIds
            // request, leave exactly two entries in Timings: two calls of one type and one of the
            // other.
            cimLib.GetCustomerProfile("1");
            cimLib.GetCustomerProfile("2");
            cimLib.PopulateFromGateway(PopulateFromGatewayMethod.LazyLoad);

            RequestTypeCallTiming timing = cimLib.Timings[CimServiceRequestType.GetCustomerProfile];
            Assert.Equal(2, timing.Calls);
            Assert.True(timing.TotalTime > TimeSpan.Zero);
            Assert.Equal(1, cimLib.Timings[CimServiceRequestType.GetCustomerProfileIds].Calls);
            Assert.Equal(2, cimLib.Timings.Count);
        }

        [Fact]
        public void ReferenceIdIsEchoedAndUserDataStaysLocal()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = cimLib.CreateCustomerProfile();
            profile.MerchantCustomerId = "refid-1";
            profile.ReferenceId = "ref-create";
            object tag = new object();
            profile.UserData = tag;

            // The create request carries ReferenceId and the reply echoes it. UserData stays on
            // the object and leaves no trace of the tag object in the request text.
            cimLib.CustomerProfiles.Add(profile);

            Assert.Equal("ref-create", cimLib.LastResponse.ReferenceId);
            Assert.Same(tag, profile.UserData);
            Assert.DoesNotContain("System.Object", cimLib.LastResponse.RequestText);
        }
    }
}
