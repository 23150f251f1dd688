/*
 * Test client for a running instance of the site, located by SITE_URL and SITE_DB or local
 * defaults. Each Site keeps its own cookies, so a sign-in lasts for its later requests. It records
 * the final URL and decoded HTML of the last response, which Token and Submit read to build the
 * next post. Static helpers insert rows straight into PostgreSQL and build a fresh school year, so
 * tests don't depend on each other's data.
 */
using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

namespace Tests;

public class Site
{
    public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("SITE_DB") ?? "Host=127.0.0.1;Database=schoolfee;Username=schoolfee;Password=schoolfee";
    public const string AdminEmail = "admin@sekolah.local", AdminPassword = "admin123";

    /// <summary>
    /// One cookie container per instance holds the session and antiforgery cookies; the default
    /// handler follows redirects.
    /// </summary>
    private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(BaseUrl) };

    public string Url { get; private set; }
    public string Html { get; private set; }

    public static async Task<Site> SignedIn(string email = AdminEmail, string password = AdminPassword)
    {
        var site = new Site();
        await site.Get("/ApplicationAccess/Login");
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", email), ("Password", password));
        return site;
    }

    public async Task<string> Get(string path) => Read(await client.GetAsync(path));

    public async Task<string> Post(string path, params (string Name, string Value)[] fields) =>
        Read(await client.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)))));

    public async Task<HttpResponseMessage> Send(HttpRequestMessage request) => await client.SendAsync(request);

    private string Read(HttpResponseMessage response)
    {
        // RequestMessage is the final request after any redirects, so Url is the page where the
        // request ended.
        Url = response.RequestMessage.RequestUri.PathAndQuery;
        // Decoding HTML entities lets tests match plain text.
        return Html = WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
    }

    /// <summary>
    /// Returns "" when the page has no antiforgery field, because Groups[1] of a failed match is
    /// empty.
    /// </summary>
    public string Token() => Regex.Match(Html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]*)\"").Groups[1].Value;

    /// <summary>Runs SQL on the site's database (parameters @p0, @p1, ...) for test data.</summary>
    public static object Sql(string sql, params object[] args)
    {
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("p" + i, args[i]);
        return command.ExecuteScalar();
    }

    public static int Add(string table, string columns, params object[] values) =>
        (int)Sql($"INSERT INTO \"{table}\" (\"{columns.Replace(",", "\",\"")}\") VALUES ({string.Join(",", values.Select((v, i) => "@p" + i))}) RETURNING *", values);

    /// <summary>A school (class levels VII, VIII), its active year 2026/2027 with group VII-A, and an active student of the
    /// school (NIS and name: a unique text) not placed in a group yet.</summary>
    public static (int School, int Level, int Year, int Group, int Student, string Nis) NewYear()
    {
        var level = Add("EducationalLevels", "Name", "SMP");
        // Branches attach to the lowest existing institution id, so the database must already hold
        // an institution.
        var branch = Add("InstitutionBranches", "InstitutionId,Name,IsActive", Sql("SELECT MIN(\"InstitutionId\") FROM \"Institutions\""), "Cabang", true);
        var school = Add("Schools", "InstitutionBranchId,EducationalLevelId,Name,IsActive", branch, level, "SMP", true);
        var classLevel = Add("ClassLevels", "EducationalLevelId,ClassLevelOrder,Name", level, 1, "VII");
        Add("ClassLevels", "EducationalLevelId,ClassLevelOrder,Name", level, 2, "VIII");
        var year = Add("EducationYears", "SchoolId,Name,IsActive", school, "2026/2027", true);
        var nis = Unique("N");
        // The student's NIS and name are the same unique text, so a search by NIS finds only this
        // student.
        return (school, classLevel, year, Add("ClassGroups", "EducationYearId,ClassLevelId,Name", year, classLevel, "VII-A"), Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", nis, nis, school, true), nis);
    }

    /// <summary>Posts the last page's hidden and text fields as they are, with the given ones set.</summary>
    public Task<string> Submit(string path, params (string Name, string Value)[] set) =>
        Post(path, Regex.Matches(Html, "name=\"([^\"]+)\" type=\"(?:hidden|text)\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Where(f => !set.Any(s => s.Name == f.Item1)).Concat(set).ToArray());

    /// <summary>
    /// Appends the first eight hex digits of a new GUID, so names differ between runs.
    /// </summary>
    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];
}
