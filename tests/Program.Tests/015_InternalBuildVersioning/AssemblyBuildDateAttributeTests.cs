using System;
using Internal.Build.Versioning;
using Xunit;

namespace Program.Tests.InternalBuildVersioning
{
    public class AssemblyBuildDateAttributeTests
    {
        [Fact]
        public void ReadsExactDateAndLeavesUnreadableAsMinValue()
        {
            Assert.Equal(new DateTime(2021, 3, 5, 14, 7, 0), new AssemblyBuildDateAttribute("05/03/2021 14:07:00").BuildDate);
            Assert.Equal(DateTime.MinValue, new AssemblyBuildDateAttribute("2021-03-05").BuildDate);
        }
    }
}
