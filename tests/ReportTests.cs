/*
 * Seeds payments for a fresh student and checks three reports on screen and, where offered, as
 * downloaded workbooks. Each report must first ask for its filter, then show the expected figure
 * and never the cancelled 70000.
 */
using System.IO.Compression;

namespace Tests;

public class ReportTests
{
    [Fact]
    public async Task ReportsAndDownloads()
    {
        var s = Site.NewYear();
        // A random day between 1900 and about 1982 makes it unlikely that other data share this
        // payment date.
        var day = new DateTime(1900, 1, 1).AddDays(Random.Shared.Next(30000));
        int Cost(int days) => Site.Add("EducationCosts", "EducationYearId,Name,Amount,DueDate,IsOptional,IsActive", s.Year, "SPP", 500000, DateTime.Today.AddDays(days), false, true);
        var past = Cost(-9);
        // Two payments on a cost due nine days ago, one of them cancelled, and one payment on a
        // cost due in nine days.
        foreach (var (cost, cancelled, amount) in new[] { (past, false, 120000), (Cost(9), false, 45000), (past, true, 70000) })
        {
            Site.Add("PaymentDetails", "PaymentId,EducationCostId,Amount", Site.Add("Payments", "StudentId,UserId,PaymentDate,IsCancelled", s.Student, Site.Sql("SELECT MIN(\"UserId\") FROM \"Users\""), day, cancelled), cost, amount);
        }
        var site = await Site.SignedIn();
        // 380000 is the overdue cost's 500000 minus the 120000 validly paid; 165000 is 120000 plus
        // 45000, the payments not cancelled on the chosen day.
        foreach (var (page, message, query, download, figure) in new[]
        {
            ("/BillAndPaymentInformation", "NIS harus diisi", $"EducationYearId={s.Year}&IdentificationNumber={s.Nis}", "/DownloadBillAndPaymentInformation", 380000),
            ("/OverdueBillReport", "Tahun ajaran harus diisi", $"EducationYearId={s.Year}", "/DownloadReport", 380000),
            ("/PaymentReport", "Tanggal harus diisi", $"PaymentDate={day:yyyy-MM-dd}", null, 165000)
        })
        {
            Assert.Contains(message, await site.Get(page));
            Assert.Contains($">{figure}<", await site.Get(page + "?" + query));
            Assert.DoesNotContain("70000", site.Html);
            if (download != null)
            {
                // An xlsx file is a zip archive, so the first sheet's XML is read directly to find
                // the figure.
                var sheet = new ZipArchive(await (await site.Send(new(HttpMethod.Get, page + download + "?" + query))).Content.ReadAsStreamAsync()).GetEntry("xl/worksheets/sheet1.xml");
                Assert.Contains($">{figure}<", new StreamReader(sheet.Open()).ReadToEnd());
            }
        }
    }
}
