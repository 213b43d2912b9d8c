using System.Text.RegularExpressions;
using Xunit;

public class LandingPageTests : IClassFixture<Site>
{
    [Fact]
    public void ClientWithBondsSeesCurrentIssuesAndBonds()
    {
        Browser browser = new Browser("client");
        browser.Get();

        string alpha = browser.Row("ALPHA");
        Assert.Matches("<td>IPO</td><td>\\d{2}-\\d{2}-\\d{4} \\d{2}:\\d{2}:\\d{2}</td><td>\\d{2}-\\d{2}-\\d{4} \\d{2}:\\d{2}:\\d{2}</td><td>100</td><td>110</td><td>Book Building</td>", alpha);
        Assert.Contains(">Apply</a>", alpha);
        Assert.Matches("<td>BONDONE</td><td>Bond for type 1</td>.*<td>\\d{2}-\\d{2}-\\d{4} \\d{2}:\\d{2}:\\d{2}</td>", browser.Row("BONDONE"));
        Assert.DoesNotContain("<td>OMEGA</td>", browser.Html);
    }

    [Fact]
    public void BondApplyNeedsTheClientTypeAsAWholeToken()
    {
        Browser browser = new Browser("client");
        browser.Get();

        Assert.Contains(">Apply</a>", browser.Row("BONDONE"));
        Assert.DoesNotContain(">Apply</a>", browser.Row("BONDTWELVE"));
    }
}
