using System.IO;
using LicenseUpdaterStandard.LicenseManagement;
using LicenseUpdaterStandard.Utilities;
using Xunit;

public class LicenseFileTests
{
    [Fact]
    public void SplitLicenseSeparatesOnSpacesLineBreaksTabsAndBackslashes()
    {
        string[] parts = License.SplitLicense("INCREMENT feature vendor 1.0 \\\n\tHOSTID=BKID=123456  ISSUED=05-03-2021\n");

        Assert.Equal(new[] { "INCREMENT", "feature", "vendor", "1.0", "HOSTID=BKID=123456", "ISSUED=05-03-2021" }, parts);
    }

    [Fact]
    public void InstallLicenseUpdateFileRefusesOtherFilesAndLicencesWithoutOneHostId()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        try
        {
            string zip = Path.Combine(folder, "update.zip");
            File.WriteAllText(zip, "INCREMENT feature vendor HOSTID=BKID=123456 ISSUED=05-03-2021");
            string twoHosts = Path.Combine(folder, "two.lic");
            File.WriteAllText(twoHosts, "INCREMENT a HOSTID=BKID=1 ISSUED=05-03-2021\nINCREMENT b HOSTID=BKID=2 ISSUED=05-03-2021");

            Assert.False(Updater.InstallLicenseUpdateFile(new FileInfo(zip)));
            Assert.False(Updater.InstallLicenseUpdateFile(new FileInfo(twoHosts)));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
