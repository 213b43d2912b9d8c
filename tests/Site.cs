using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>The site, started with the README's start command for the tests and stopped after them.</summary>
public sealed class Site : IDisposable
{
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public const string PageUrl = "http://127.0.0.1:8080/IPO/frmLandingPage.aspx";
    private readonly Process process;

    public Site()
    {
        process = Process.Start("bash", Path.Combine(Root, "start.sh"));
        Browser browser = new Browser("admin");
        for (int i = 0; ; i++)
        {
            try
            {
                browser.Get();
                return;
            }
            catch (Exception)
            {
                if (i == 120)
                {
                    Dispose();
                    throw;
                }
                Thread.Sleep(1000);
            }
        }
    }

    public void Dispose()
    {
        Process.Start("kill", process.Id.ToString()).WaitForExit();
        process.WaitForExit();
    }
}

/// <summary>A signed-in user's browser: basic auth, cookies, and postbacks as __doPostBack sends them.</summary>
public sealed class Browser
{
    private readonly HttpClient client;
    public string Html { get; private set; }

    public Browser(string user)
    {
        client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() });
        client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + user)));
    }

    public string Get()
    {
        HttpResponseMessage response = client.GetAsync(Site.PageUrl).Result;
        response.EnsureSuccessStatusCode();
        return Html = response.Content.ReadAsStringAsync().Result;
    }

    /// <summary>Posts the form back with the control as __EVENTTARGET; the new page or the redirect is the answer.</summary>
    public HttpResponseMessage PostBack(string target)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
        {
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        }
        form["__EVENTTARGET"] = target;
        HttpResponseMessage response = client.PostAsync(Site.PageUrl, new FormUrlEncodedContent(form)).Result;
        Html = response.Content.ReadAsStringAsync().Result;
        return response;
    }

    /// <summary>The grid row whose code cell holds the code.</summary>
    public string Row(string code)
    {
        return Regex.Match(Html, "<tr>((?:(?!</tr>).)*<td>" + code + "</td>.*?)</tr>", RegexOptions.Singleline).Groups[1].Value;
    }

    /// <summary>The postback target of a link in the HTML, or null when the link posts nothing back.</summary>
    public static string Target(string html, string id)
    {
        Match m = Regex.Match(html, "__doPostBack\\(&#39;([^&]*" + id + ")&#39;");
        return m.Success ? m.Groups[1].Value : null;
    }
}
