using System;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class TrialModeTests
    {
        [Fact]
        public void WithoutKeyTheLibraryRunsAgainstTheTestGatewayOnly()
        {
            CimLib cimLib = new CimLib();

            Assert.False(cimLib.IsLicenseKeyValid);
            Assert.Equal(StandardGatewayUrl.Test, cimLib.GatewayUrl);
            cimLib.GatewayUrl = StandardGatewayUrl.Test;
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.GatewayUrl = StandardGatewayUrl.Live);
        }
    }
}
