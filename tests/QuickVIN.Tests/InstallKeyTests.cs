/*
 * Checks that GetInstallKey returns the shared key while its file exists and an empty string once
 * the file is deleted. The finally block rewrites the file so that later tests in the collection
 * see it again.
 */
using System.IO;
using PELVEDEX.DataAcquisition.ThirdPartyLogic;
using Xunit;

namespace QuickVIN.Tests
{
    [Collection("stand-in")]
    public class InstallKeyTests
    {
        [Fact]
        public void GetInstallKeyReadsTheKeyFromTheFileAndIsEmptyWithoutIt()
        {
            Assert.Equal(StandIn.Key, ThirdPartyHelper.GetInstallKey());

            File.Delete(StandIn.KeyFile);
            try
            {
                Assert.Equal("", ThirdPartyHelper.GetInstallKey());
            }
            finally
            {
                StandIn.WriteKeyFile();
            }
        }
    }
}
