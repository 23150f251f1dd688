using System.IO.Compression;

namespace Tests;

public class ReportTests
{
    static int Insert(string table, params object[] columnsAndValues)
    {
        var columns = columnsAndValues.Where((_, i) => i % 2 == 0).ToList();
        var sql = $"INSERT INTO \"{table}\" (\"{string.Join("\", \"", columns)}\") VALUES ({string.Join(", ", columns.Select((_, i) => "@p" + i))}) RETURNING *";
        return Convert.ToInt32(Site.Sql(sql, columnsAndValues.Where((_, i) => i % 2 == 1).ToArray()));
    }

    // Costs of 500000 due 9 days ago and 300000 due in 9 days; the student pays 120000 and 45000 on the day, and 70000 cancelled.
    static (int Year, string Nis, DateTime Day) Arrange()
    {
        var nis = Site.Unique("R");
        var day = new DateTime(2000, 1, 1).AddDays(Random.Shared.Next(20000));
        var level = Insert("EducationalLevels", "Name", "SD");
        var branch = Insert("InstitutionBranches", "InstitutionId", Site.Sql("""SELECT min("InstitutionId") FROM "Institutions" """), "Name", "C", "IsActive", true);
        var school = Insert("Schools", "InstitutionBranchId", branch, "EducationalLevelId", level, "Name", nis, "IsActive", true);
        var year = Insert("EducationYears", "SchoolId", school, "Name", "2024", "IsActive", true);
        var student = Insert("Students", "IdentificationNumber", nis, "Name", nis, "SchoolId", school, "IsActive", true);
        var user = Site.Sql("""SELECT min("UserId") FROM "Users" """);
        foreach (var (amount, due, payments) in new[] { (500000m, -9, new[] { (120000m, false), (70000m, true) }), (300000m, 9, new[] { (45000m, false) }) })
        {
            var cost = Insert("EducationCosts", "EducationYearId", year, "Name", "SPP", "Amount", amount, "DueDate", DateTime.Today.AddDays(due), "IsOptional", false, "IsActive", true);
            foreach (var (paid, cancelled) in payments)
            {
                var payment = Insert("Payments", "StudentId", student, "UserId", user, "PaymentDate", day, "IsCancelled", cancelled);
                Insert("PaymentDetails", "PaymentId", payment, "EducationCostId", cost, "Amount", paid);
            }
        }
        return (year, nis, day);
    }

    static async Task AssertFigures(Site site, string page, string download, params int[] figures)
    {
        await site.Get(page);
        var response = await site.Send(new HttpRequestMessage(HttpMethod.Get, download));
        var sheet = new StreamReader(new ZipArchive(await response.Content.ReadAsStreamAsync()).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
        foreach (var figure in figures)
        {
            Assert.Contains($">{figure}<", site.Html);
            Assert.Contains($"<v>{figure}</v>", sheet);
        }
        Assert.DoesNotContain("70000", site.Html);
    }

    [Fact]
    public async Task BillAndPaymentInformationAndItsDownload()
    {
        var (year, nis, _) = Arrange();
        var site = await Site.SignedIn();
        Assert.Contains("NIS harus diisi", await site.Get($"/BillAndPaymentInformation?EducationYearId={year}"));
        var query = $"?EducationYearId={year}&IdentificationNumber={nis}";
        await AssertFigures(site, "/BillAndPaymentInformation" + query, "/BillAndPaymentInformation/DownloadBillAndPaymentInformation" + query, 500000, 120000, 380000, 300000, 45000, 255000);
    }

    [Fact]
    public async Task OverdueBillReportAndItsDownload()
    {
        var (year, _, _) = Arrange();
        var site = await Site.SignedIn();
        Assert.Contains("Tahun ajaran harus diisi", await site.Get("/OverdueBillReport"));
        await AssertFigures(site, $"/OverdueBillReport?EducationYearId={year}", $"/OverdueBillReport/DownloadReport?EducationYearId={year}", 380000);
    }

    [Fact]
    public async Task PaymentReportOfADay()
    {
        var (_, nis, day) = Arrange();
        var site = await Site.SignedIn();
        Assert.Contains("Tanggal harus diisi", await site.Get("/PaymentReport"));
        await site.Get($"/PaymentReport?PaymentDate={day:yyyy-MM-dd}");
        Assert.Contains(nis, site.Html);
        Assert.Contains(">165000<", site.Html);
        Assert.DoesNotContain("70000", site.Html);
    }
}
