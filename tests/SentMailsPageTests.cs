/*
 * Drives the sent-mails page over HTTP and checks the list, the subject and date filters, paging,
 * the redirects and the language of the names, and calls MyMailbox directly for its error path.
 * Postbacks are simulated by copying every hidden input from the previously fetched page and
 * adding form fields, so each test chains its posts from a fresh GET. Redirects are not followed,
 * which lets the tests check the status and the Location header.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using FT.TradingBL;
using Xunit;

// Runs against the site that ./start.sh serves, with the seed data of src/db/webadmin.sql.
public class SentMailsPageTests
{
    /// <summary>
    /// The assertions show that Count is echoed into lblCount and carried into some redirect URLs.
    /// </summary>
    const string Url = "http://127.0.0.1:8080/UserInfo/FrmViewClientSentItems.aspx?Count=7";
    /// <summary>
    /// Auto-redirect is off so that 302 responses stay visible.
    /// </summary>
    static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
    /// <summary>
    /// The expected lists show sixteen sent mails, newest first, with ten rows per grid page, so
    /// the first page ends at Mail 7.
    /// </summary>
    static readonly string[] FirstPage = Mails(16, 15, 14, 13, 12, 11, 10, 9, 8, 7);

    static string[] Mails(params int[] numbers) => numbers.Select(n => "Mail " + n).ToArray();

    /// <summary>
    /// Captures the link text of each lnkView control, which is the subject shown in each row, in
    /// page order.
    /// </summary>
    static string[] Subjects(string page) => Regex.Matches(page, "lnkView[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

    static string Get(string language = "en")
    {
        var request = new HttpRequestMessage(HttpMethod.Get, Url);
        request.Headers.Add("Accept-Language", language);
        return Client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
    }

    static HttpResponseMessage Post(string page, params string[] fields)
    {
        var form = new Dictionary<string, string>();
        // The pattern needs type before name and value inside each input. Values are HTML-decoded
        // because the markup escapes them and the form must post raw text.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\"[^>]*? name=\"([^\"]+)\"[^>]*? value=\"([^\"]*)\""))
            form[hidden.Groups[1].Value] = WebUtility.HtmlDecode(hidden.Groups[2].Value);
        // The fields alternate name and value, so callers pass an even count.
        for (int i = 0; i < fields.Length; i += 2)
            form[fields[i]] = fields[i + 1];
        // Explicit fields overwrite copied hidden fields of the same name, such as __EVENTTARGET.
        return Client.PostAsync(Url, new FormUrlEncodedContent(form)).Result;
    }

    static string PostPage(string page, params string[] fields) => Post(page, fields).Content.ReadAsStringAsync().Result;

    [Fact]
    public void ListsOnlyTheClientsSentMailsNewestFirstWithTheCount()
    {
        string page = Get();
        Assert.Equal(FirstPage, Subjects(page));
        Assert.Contains("<span id=\"lblCount\">7</span>", page);
    }

    [Fact]
    public void FiltersBySubjectAndSelectListsAllAgain()
    {
        // Posting __EVENTTARGET=ddlSubjectFilter mimics the dropdown's postback. Category 2 holds
        // every fourth mail.
        string payments = PostPage(Get(), "__EVENTTARGET", "ddlSubjectFilter", "ddlSubjectFilter", "2");
        Assert.Equal(Mails(16, 12, 8, 4), Subjects(payments));
        // Selecting "0" clears the filter, which matches the "0" check in GetClientInboxDetails.
        Assert.Equal(FirstPage, Subjects(PostPage(payments, "__EVENTTARGET", "ddlSubjectFilter", "ddlSubjectFilter", "0")));
    }

    [Fact]
    public void SearchesByDateRangeAndEmptyDatesListAll()
    {
        // Dates are sent as dd-MM-yyyy, the layout ConvertToNormalDate parses.
        string range = PostPage(Get(), "btnSubmit", "Search", "txtFromDate", "03-11-2026", "txtToDate", "05-11-2026");
        Assert.Equal(Mails(5, 4, 3), Subjects(range));
        // Empty dates remove the range.
        Assert.Equal(FirstPage, Subjects(PostPage(range, "btnSubmit", "Search", "txtFromDate", "", "txtToDate", "")));
    }

    [Fact]
    public void PagingKeepsTheSubjectFilter()
    {
        string orders = PostPage(Get(), "__EVENTTARGET", "ddlSubjectFilter", "ddlSubjectFilter", "1");
        // Category 1 holds the twelve mails outside category 2, so page 1 shows ten of them and
        // page 2 the last two.
        Assert.Equal(Mails(15, 14, 13, 11, 10, 9, 7, 6, 5, 3), Subjects(orders));
        // Page$2 is posted with ddlSubjectFilter still set to 1, and the expected rows show that
        // the filter survives paging.
        string secondPage = PostPage(orders, "__EVENTTARGET", "grdViewSentMail", "__EVENTARGUMENT", "Page$2", "ddlSubjectFilter", "1");
        Assert.Equal(Mails(2, 1), Subjects(secondPage));
    }

    [Fact]
    public void ViewRedirectsWithTheClickedRowsId()
    {
        // ctl03 is the second data row, with ctl02 being the first, so the clicked mail is Mail 15
        // and the redirect carries ID=15.
        var response = Post(Get(), "__EVENTTARGET", "grdViewSentMail$ctl03$lnkView");
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.EndsWith("/frmComposeMail.aspx?ViewDetails=S&ID=15&FormId=Compose&Sub=&Count=7", response.Headers.Location.ToString());
    }

    /// <summary>
    /// Link buttons post through __EVENTTARGET and submit buttons post by name and caption. The
    /// compose link keeps Count=7 while the compose button drops it.
    /// </summary>
    [Theory]
    [InlineData("__EVENTTARGET", "lnkInbox", "/frmMyMailBox.aspx")]
    [InlineData("btnBack", "Back", "/frmMyMailBox.aspx")]
    [InlineData("__EVENTTARGET", "lnkCompose", "/frmComposeMail.aspx?ID=&FormId=Compose&Sub=&Count=7")]
    [InlineData("btnCompose", "Compose", "/frmComposeMail.aspx?ID=&FormId=Compose&Sub=")]
    [InlineData("__EVENTTARGET", "lnkSentMails", "/FrmViewClientSentItems.aspx?Count=7")]
    public void LinksAndButtonsRedirect(string field, string value, string location)
    {
        var response = Post(Get(), field, value);
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.EndsWith(location, response.Headers.Location.ToString());
    }

    [Fact]
    public void NamesFollowTheBrowsersLanguage()
    {
        // The two requests differ only in Accept-Language, so the title and column headings change
        // with that header alone.
        string french = Get("fr");
        Assert.Contains("<title>Courriers envoyés</title>", french);
        Assert.Contains("<th scope=\"col\">Destinataire</th>", french);
        string english = Get("en");
        Assert.Contains("<title>Sent Mails</title>", english);
        Assert.Contains("<th scope=\"col\">To</th>", english);
    }

    [Fact]
    public void FailedQueryGivesItsError()
    {
        // Port 1 is expected to refuse the connection, so Execute's catch path runs without a
        // database.
        var response = new MyMailbox("Driver={MariaDB Unicode};Server=127.0.0.1;Port=1;Database=webadmin;Uid=webadmin;Pwd=webadmin")
            .GetClientInboxDetails(0, "C1001", "CLIENT", "S", null, null, "");
        Assert.False(response.ResponseStatus);
        // Messages holds the driver's exception message, not the full exception.
        Assert.Contains("Can't connect", response.Messages[0]);
    }
}
