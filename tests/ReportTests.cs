using System.IO.Compression;

namespace Tests;

public class ReportTests
{
    // SPP 500000 due 9 days ago, Buku 300000 due in 9 days; paid on a day of its own: 120000 + 45000, and 70000 cancelled.
    static (int Year, string Nis, DateTime Day) Arrange()
    {
        var s = Site.NewYear();
        var day = new DateTime(1900, 1, 1).AddDays(Random.Shared.Next(30000));
        int Cost(string name, int amount, int days) => Site.Add("EducationCosts", "EducationYearId,Name,Amount,DueDate,IsOptional,IsActive", s.Year, name, amount, DateTime.Today.AddDays(days), false, true);
        int Pay(bool cancelled) => Site.Add("Payments", "StudentId,UserId,PaymentDate,IsCancelled", s.Student, Site.Sql("SELECT MIN(\"UserId\") FROM \"Users\""), day, cancelled);
        var (spp, paid) = (Cost("SPP", 500000, -9), Pay(false));
        foreach (var (payment, cost, amount) in new[] { (paid, spp, 120000), (paid, Cost("Buku", 300000, 9), 45000), (Pay(true), spp, 70000) })
        {
            Site.Add("PaymentDetails", "PaymentId,EducationCostId,Amount", payment, cost, amount);
        }
        return (s.Year, s.Nis, day);
    }

    static async Task Check(string page, string message, string query, string download, params object[] figures)
    {
        var site = await Site.SignedIn();
        Assert.Contains(message, await site.Get(page));
        await site.Get(page + query);
        var sheet = download == null ? site.Html : new StreamReader(new ZipArchive(await (await site.Send(new(HttpMethod.Get, page + download + query))).Content.ReadAsStreamAsync()).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
        Assert.DoesNotContain("70000", site.Html);
        foreach (var figure in figures)
        {
            Assert.Contains($">{figure}<", site.Html);
            Assert.Contains($">{figure}<", sheet);
        }
    }

    [Fact]
    public async Task BillAndPaymentInformationAndItsDownload()
    {
        var (year, nis, _) = Arrange();
        await Check("/BillAndPaymentInformation", "NIS harus diisi", $"?EducationYearId={year}&IdentificationNumber={nis}", "/DownloadBillAndPaymentInformation", 380000, 255000, 165000);
    }

    [Fact]
    public async Task OverdueBillReportAndItsDownload() =>
        await Check("/OverdueBillReport", "Tahun ajaran harus diisi", $"?EducationYearId={Arrange().Year}", "/DownloadReport", 380000);

    [Fact]
    public async Task PaymentReportOfADay()
    {
        var (_, nis, day) = Arrange();
        await Check("/PaymentReport", "Tanggal harus diisi", $"?PaymentDate={day:yyyy-MM-dd}", null, nis, 120000, 45000, 165000);
    }
}
