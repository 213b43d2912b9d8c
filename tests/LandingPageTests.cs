/*
 * End-to-end tests of the landing page over HTTP. All tests in the class share one Site fixture.
 * Each test signs in as a named user, then either inspects the rendered grids with regular
 * expressions or posts back a link and reads where the page redirects. Rows are picked by their
 * code cell through Browser.Row and links by their postback target through Browser.Target, so each
 * assertion stays scoped to one issue or bond.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using Xunit;

public class LandingPageTests : IClassFixture<Site>
{
    /// <summary>
    /// Matches the shape of a date cell: two-digit day and month, four-digit year, then hours,
    /// minutes and seconds. It does not check the values.
    /// </summary>
    private const string DateAndTime = "\\d{2}-\\d{2}-\\d{4} \\d{2}:\\d{2}:\\d{2}";

    /// <summary>
    /// Get must run here, because Html, which Row, Target and PostBack all read, is unset until the
    /// first page load.
    /// </summary>
    private static Browser SignIn(string user)
    {
        Browser browser = new Browser(user);
        browser.Get();
        return browser;
    }

    /// <summary>Signs in, posts back the link of the row (or page) and returns the answer.</summary>
    private static HttpResponseMessage Click(string user, string code, string link)
    {
        Browser browser = SignIn(user);
        // A null code searches the whole page, for page-level links like lnkIPO. Otherwise only
        // the row is searched, so a link from another row is never taken.
        return browser.PostBack(Browser.Target(code == null ? browser.Html : browser.Row(code), link));
    }

    private static string Location(HttpResponseMessage response)
    {
        // Auto redirect is off in Browser, so a successful click shows up as 302 Found. The target
        // is read from the header and decoded so that the query text compares as written.
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        return WebUtility.UrlDecode(response.Headers.Location.OriginalString);
    }

    [Fact]
    public void BondsShowOnlyForProductMaskWithBonds()
    {
        Browser client = SignIn("client");
        Assert.Contains("<td>ALPHA</td>", client.Row("ALPHA"));
        Assert.Matches("<td>BONDONE</td><td>Bond for type 1</td>.*<td>" + DateAndTime + "</td><td>" + DateAndTime + "</td>", client.Row("BONDONE"));

        Browser client4 = SignIn("client4");
        Assert.Contains("<td>ALPHA</td>", client4.Row("ALPHA"));
        // For this user the bond grid, label and link are absent from the markup, not just hidden.
        Assert.DoesNotContain("id=\"grdBond\"", client4.Html);
        Assert.DoesNotContain("id=\"lblBond\"", client4.Html);
        Assert.DoesNotContain("id=\"lnkBond\"", client4.Html);
    }

    [Fact]
    public void AdminsSeeViewLinksAndTheirGroupsLimitApplyAndView()
    {
        Browser admin = SignIn("admin");
        Assert.Matches("<td style=\"display:none;\">Alpha Ltd</td><td><a id=\"[^\"]*lnkView[^\"]*\" href=\"javascript:__doPostBack", admin.Row("ALPHA"));
        Assert.NotNull(Browser.Target(admin.Row("BONDONE"), "lnkView"));
        Assert.Contains(">Apply</a>", admin.Row("BONDONE"));

        Browser limited = SignIn("limitedadmin");
        // A view link the group may not use renders disabled, with the aspNetDisabled class and no
        // postback href.
        Assert.Matches("<td>ALPHA</td>.*<a id=\"[^\"]*lnkView[^\"]*\" class=\"aspNetDisabled\">Alpha Ltd</a>", limited.Row("ALPHA"));
        Assert.DoesNotContain("lnkApply", limited.Html);
        Assert.Matches("<a id=\"[^\"]*lnkView[^\"]*\" class=\"aspNetDisabled\">Bond for type 1</a>", limited.Row("BONDONE"));
    }

    [Fact]
    public void IssueRowsAreFormattedAndApplyNeedsBothDatesAndTheClientType()
    {
        Browser client = SignIn("client");
        Assert.Contains("<th scope=\"col\">IPO Code</th>", client.Html);
        Assert.Matches("<td>Alpha Ltd</td>.*<td>IPO</td><td>" + DateAndTime + "</td><td>" + DateAndTime + "</td><td>100</td><td>110</td><td>Book Building</td>", client.Row("ALPHA"));
        Assert.Matches("<td>FPO</td>.*<td>Fixed</td>", client.Row("BETA"));
        Assert.Contains("<td>OFS</td>", client.Row("GAMMA"));
        Assert.DoesNotContain("<td>OMEGA</td>", client.Html);

        Assert.Contains(">Apply</a>", client.Row("ALPHA"));
        Assert.DoesNotContain(">Apply</a>", client.Row("BETA"));
        Assert.DoesNotContain(">Apply</a>", client.Row("DELTA"));
    }

    [Fact]
    public void IssueApplyAndViewRedirectUnlessABuyBackClientHasNoUcc()
    {
        // OfferType in the query is the number from FTEnums.OfferType: 1 for IPO and 3 for
        // BuyBack, even though GAMMA's row shows OFS.
        Assert.EndsWith("/IPO/frmBidTransactionNew.aspx?IPOCode=ALPHA&BidMode=1&Page=frmLandingPage.aspx&OfferType=1&Revision=N", Location(Click("client", "ALPHA", "lnkApply")));
        Assert.EndsWith("/IPO/frmBidTransactionNew.aspx?IPOCode=GAMMA&BidMode=1&Page=frmLandingPage.aspx&OfferType=3&Revision=N", Location(Click("client", "GAMMA", "lnkApply")));
        Assert.EndsWith("/Admin/IPO/frmIssueMaster.aspx?Mode=V&IPOCode=ALPHA&Page=frmLandingPage.aspx&OfferType=1", Location(Click("admin", "ALPHA", "lnkView")));

        HttpResponseMessage noUcc = Click("noucc", "GAMMA", "lnkApply");
        Assert.Equal(HttpStatusCode.OK, noUcc.StatusCode);
        // The message reaches the browser as an alert with a JSON-quoted string, which is why the
        // expected text starts with a double quote.
        Assert.Contains("alert(\"Your UCC details could not be fetched", noUcc.Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void BondApplyAndViewRedirectWithTheBondCode()
    {
        Assert.EndsWith("/IPO/frmBondBidTransactionNew.aspx?BondCode=BONDONE&BidMode=1&Page=frmLandingPage.aspx", Location(Click("client", "BONDONE", "lnkApply")));
        Assert.EndsWith("/Admin/IPO/frmBondMaster.aspx?Mode=V&BondCode=BONDTWELVE&Page=frmLandingPage.aspx", Location(Click("admin", "BONDTWELVE", "lnkView")));
    }

    [Fact]
    public void FullListLinksRedirectAndAreDisabledForAnInactiveClient()
    {
        Assert.EndsWith("/IPO/frmIPOList.aspx", Location(Click("client", null, "lnkIPO")));
        Assert.EndsWith("/IPO/frmBondList.aspx", Location(Click("client", null, "lnkBond")));

        Browser inactive = SignIn("inactive");
        Assert.Contains("<td>ALPHA</td>", inactive.Row("ALPHA"));
        // Null means the link is rendered without a postback target, so an inactive user cannot
        // follow it.
        Assert.Null(Browser.Target(inactive.Html, "lnkIPO"));
        Assert.Null(Browser.Target(inactive.Html, "lnkBond"));
        Assert.DoesNotContain(">Apply</a>", inactive.Html);
    }

    [Fact]
    public void AnErrorIsLoggedAndThePageStillRenders()
    {
        string log = Path.Combine(Site.Root, "src/App_Data/ErrorLog.txt");
        // Only text appended after this offset is read back, so entries from earlier runs cannot
        // satisfy the assertion.
        long before = File.Exists(log) ? new FileInfo(log).Length : 0;

        Browser unregistered = SignIn("unregistered");
        Assert.Contains("id=\"lnkIPO\"", unregistered.Html);

        using FileStream stream = File.OpenRead(log);
        stream.Position = before;
        Assert.Contains("frmLandingPage.aspx Page_Load: ", new StreamReader(stream).ReadToEnd());
    }

    [Fact]
    public void BondApplyNeedsTheClientTypeAsAWholeToken()
    {
        Browser browser = SignIn("client");
        Assert.Contains(">Apply</a>", browser.Row("BONDONE"));
        // As the test's name says, a client type that matches only part of an entry in the bond's
        // comma list must not enable Apply.
        Assert.DoesNotContain(">Apply</a>", browser.Row("BONDTWELVE"));
    }
}
