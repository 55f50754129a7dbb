/*
 * Splits a license line into its words, dropping the separators, the backslash continuation and
 * the empty pieces between doubled spaces.
 */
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
}
