/*
 * Tests the addMenuComment.aspx page end to end. A shared fixture starts the site and waits until
 * it answers, and each test sends HTTP requests while reading and writing the menucomment table
 * directly through MySQL. Tests seed their own rows, then check either the form values in the
 * returned HTML or the stored row. They need a local pos database reachable with the posuser
 * login.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;
using Xunit;

// Starts the site with ./start-site and stops it after the tests.
public class Site : IDisposable
{
    /// <summary>
    /// Redirects are not followed, so tests can check the 302 status and its Location header
    /// instead of landing on the list page.
    /// </summary>
    public readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
    {
        BaseAddress = new Uri("http://127.0.0.1:8080/")
    };
    private readonly Process _process;

    public Site()
    {
        _process = Process.Start(AppContext.BaseDirectory + "../../../../start-site");
        // The first request compiles the page.
        for (int _try = 0; ; _try++)
        {
            // Retries every half second while the site is not yet up; the filter stops catching
            // once _try reaches 120, so after about a minute the last failure propagates and the
            // fixture fails.
            try
            {
                this.Client.GetAsync("addMenuComment.aspx").Result.EnsureSuccessStatusCode();
                return;
            }
            catch (Exception) when (_try < 120)
            {
                System.Threading.Thread.Sleep(500);
            }
        }
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree, not only the script's own process.
        _process.Kill(true);
    }
}

public class AddMenuCommentTests : IClassFixture<Site>
{
    private const string _connection = "server=localhost;database=pos;user id=posuser;password=posuser";
    private readonly HttpClient _client;

    public AddMenuCommentTests(Site site)
    {
        _client = site.Client;
    }

    private static string query(string sql)
    {
        using (MySqlConnection _conn = new MySqlConnection(_connection))
        {
            _conn.Open();
            // Convert.ToString gives an empty string when there is no row or the value is NULL.
            return Convert.ToString(new MySqlCommand(sql, _conn).ExecuteScalar());
        }
    }

    private static string seed()
    {
        // The INSERT yields no result set, so ExecuteScalar returns the LAST_INSERT_ID() value,
        // the new id, from the same connection.
        return query("INSERT INTO menucomment (ProductLevelID, MenuCommentName_0, MenuCommentName_1, MenuCommentName_2, "
            + "MenuCommentName_3, MenuCommentOrdering, UpdateDate) VALUES (3, 'Hot', 'Warm', 'Cold', 'Iced', 4, '2000-01-01'); "
            + "SELECT LAST_INSERT_ID()");
    }

    // The row's fields; the last one is 1 when the row was updated in the last minute.
    private static string row(string id)
    {
        // For example, a freshly seeded row reads 3|Hot|Warm|Cold|Iced|4|0.
        return query("SELECT CONCAT_WS('|', ProductLevelID, MenuCommentName_0, MenuCommentName_1, MenuCommentName_2, "
            + "MenuCommentName_3, MenuCommentOrdering, UpdateDate > NOW() - INTERVAL 1 MINUTE) FROM menucomment WHERE MenuCommentID = " + id);
    }

    private HttpResponseMessage open(string url)
    {
        return _client.GetAsync(url).Result;
    }

    private static string body(HttpResponseMessage response)
    {
        return response.Content.ReadAsStringAsync().Result;
    }

    private HttpResponseMessage submit(string url, string order)
    {
        Dictionary<string, string> _form = new Dictionary<string, string>
        {
            { "txtNameDefault", "Chef's" }, { "txtName1", "a" }, { "txtName2", "b" }, { "txtName3", "c" },
            { "txtGroupOrder", order }, { "btnSubmit", "Save" }
        };
        // Copies every hidden field whose id starts with two underscores from a fresh GET, so the
        // POST carries that page's state; the btnSubmit entry makes it a Save click.
        foreach (Match _hidden in Regex.Matches(body(this.open(url)), "id=\"(__\\w+)\" value=\"([^\"]*)\""))
        {
            _form[_hidden.Groups[1].Value] = _hidden.Groups[2].Value;
        }
        return _client.PostAsync(url, new FormUrlEncodedContent(_form)).Result;
    }

    private static string names(string html)
    {
        string _names = "";
        foreach (string _box in new[] { "txtNameDefault", "txtName1", "txtName2", "txtName3", "txtGroupOrder" })
        {
            // Needs value before name in the markup; decoding lets the stored apostrophe compare
            // as typed, and a missing box contributes an empty field.
            _names += WebUtility.HtmlDecode(Regex.Match(html, "value=\"([^\"]*)\" name=\"" + _box + "\"").Groups[1].Value) + "|";
        }
        return _names;
    }

    private static void assertTexts(string html, int productLevelId)
    {
        string[] _labels = { "Menu comment", "Default name", "Name 1", "Name 2", "Name 3", "Display order" };
        for (int _i = 0; _i < _labels.Length; _i++)
        {
            // Label1 to Label6 must carry these texts in this order.
            Assert.Contains("id=\"Label" + (_i + 1) + "\">" + _labels[_i] + "</span>", html);
        }
        Assert.Contains("value=\"Save\" id=\"btnSubmit\"", html);
        Assert.Contains("value=\"Cancel\"", html);
        // The two '<' characters are expected unescaped in the page's markup.
        Assert.Contains("<a href='listMenuComment.aspx?productLevelId=" + productLevelId + "'><< Back to menu comments</a>", html);
    }

    [Fact]
    public void EditViewShowsStoredCommentAndTexts()
    {
        string _html = body(this.open("addMenuComment.aspx?page=edit&id=" + seed() + "&productLevelId=3"));
        Assert.Equal("Hot|Warm|Cold|Iced|4|", names(_html));
        assertTexts(_html, 3);
    }

    [Fact]
    public void BlankFormHasEmptyNamesOrderZeroAndBackLinkToLevelZero()
    {
        string _html = body(this.open("addMenuComment.aspx"));
        Assert.Equal("||||0|", names(_html));
        assertTexts(_html, 0);
    }

    [Fact]
    public void SaveInEditModeWritesEveryFieldAndRedirectsToList()
    {
        string _id = seed();
        // The URL's level 5 differs from the seeded 3, so a stored 5 shows that the level comes
        // from the query string and not the row.
        HttpResponseMessage _response = this.submit("addMenuComment.aspx?page=edit&id=" + _id + "&productLevelId=5", "7");
        Assert.Equal(HttpStatusCode.Found, _response.StatusCode);
        Assert.EndsWith("listMenuComment.aspx?productLevelId=5", _response.Headers.Location.ToString());
        Assert.Equal("5|Chef's|a|b|c|7|1", row(_id));
    }

    [Fact]
    public void SubmitOutsideEditModeAddsRowAndRedirectsToList()
    {
        HttpResponseMessage _response = this.submit("addMenuComment.aspx?productLevelId=6", "8");
        Assert.Equal(HttpStatusCode.Found, _response.StatusCode);
        Assert.EndsWith("listMenuComment.aspx?productLevelId=6", _response.Headers.Location.ToString());
        // The highest id is taken as the new row, which holds only if nothing else inserted in
        // between.
        Assert.Equal("6|Chef's|a|b|c|8|1", row(query("SELECT MAX(MenuCommentID) FROM menucomment")));
    }

    [Fact]
    public void BlankDisplayOrderEndsInErrorWithRowUnchanged()
    {
        string _id = seed();
        HttpResponseMessage _response = this.submit("addMenuComment.aspx?page=edit&id=" + _id + "&productLevelId=5", "");
        Assert.Equal(HttpStatusCode.InternalServerError, _response.StatusCode);
        // The final 0 shows that even UpdateDate kept its seeded value.
        Assert.Equal("3|Hot|Warm|Cold|Iced|4|0", row(_id));
    }

    [Fact]
    public void EditIdWithNoRowEndsInError()
    {
        // 2147483647 is int.MaxValue, an id the seeded rows are not expected to reach.
        HttpResponseMessage _response = this.open("addMenuComment.aspx?page=edit&id=2147483647&productLevelId=3");
        Assert.Equal(HttpStatusCode.InternalServerError, _response.StatusCode);
    }
}
