using System;
using System.Collections.Generic;
using Welvidex.Opentree.Licensing;
using Xunit;

namespace Program.Tests.Licensing
{
    public class LicensingHelperTests
    {
        [Fact]
        public void FeatureIsRefused_WithNoDaysLeftAndTheHostsError()
        {
            Assert.False(LicensingHelper.CheckOutFeature("OPENTREE_CLIENT"));
            Assert.Contains("OPENTREE_CLIENT", LicensingHelper.FeaturesList);

            var (days, serial, error) = LicensingHelper.GetLicenseData("OPENTREE_CLIENT");

            Assert.Equal(0, days);
            Assert.Null(serial);
            Assert.Contains("No licence is available", error);
        }

        [Fact]
        public void LicenseDetails_MarkAFeatureWithNoDaysExpired()
        {
            var detail = Assert.Single(LicensingHelper.GetLicenseDetails(new List<string> { "OPENTREE_CLIENT" }));

            Assert.Equal("OPENTREE_CLIENT", detail.Feature);
            Assert.Equal("Expired", detail.ExpirationDate);
            Assert.Throws<ArgumentNullException>(() => LicensingHelper.GetLicenseDetails(null));
        }
    }
}
