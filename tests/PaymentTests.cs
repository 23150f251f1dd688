using System.Text.RegularExpressions;

namespace Tests;

public class PaymentTests
{
    // A student (NIS, name: nis) enrolled in a new year whose bills are SPP 100000 and Buku 50000.
    static int Arrange(string nis) => Convert.ToInt32(Site.Sql(@"WITH
l AS (INSERT INTO ""EducationalLevels""(""Name"") VALUES('SD') RETURNING *),
b AS (INSERT INTO ""InstitutionBranches""(""InstitutionId"",""Name"",""IsActive"") SELECT MIN(""InstitutionId""),'C',true FROM ""Institutions"" RETURNING *),
s AS (INSERT INTO ""Schools""(""InstitutionBranchId"",""EducationalLevelId"",""Name"",""IsActive"") SELECT ""InstitutionBranchId"",""EducationalLevelId"",'S',true FROM l,b RETURNING *),
y AS (INSERT INTO ""EducationYears""(""SchoolId"",""Name"",""IsActive"") SELECT ""SchoolId"",'2024',true FROM s RETURNING *),
c AS (INSERT INTO ""ClassLevels""(""EducationalLevelId"",""ClassLevelOrder"",""Name"") SELECT ""EducationalLevelId"",1,'1' FROM l RETURNING *),
g AS (INSERT INTO ""ClassGroups""(""EducationYearId"",""ClassLevelId"",""Name"") SELECT ""EducationYearId"",""ClassLevelId"",'1A' FROM y,c RETURNING *),
st AS (INSERT INTO ""Students""(""IdentificationNumber"",""Name"",""SchoolId"",""IsActive"") SELECT @p0,@p0,""SchoolId"",true FROM s RETURNING *),
e AS (INSERT INTO ""Enrollments""(""StudentId"",""ClassGroupId"") SELECT ""StudentId"",""ClassGroupId"" FROM st,g),
k AS (INSERT INTO ""EducationCosts""(""EducationYearId"",""Name"",""Amount"",""DueDate"",""IsOptional"",""IsActive"")
SELECT ""EducationYearId"",n,a,'2024-07-01',false,true FROM y,(VALUES('SPP',100000),('Buku',50000)) v(n,a))
SELECT ""StudentId"" FROM st", nis));

    // Posts the last page's inputs back with some changed (they come first: a field posted twice binds its first value).
    static Task<string> Submit(Site site, params (string, string)[] changes) => site.Post(site.Url, changes.Concat(Regex.Matches(site.Html,
        "<input[^>]* name=\"([^\"]+)\"[^>]* value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, m.Groups[2].Value))).ToArray());

    // Pays SPP and Buku through the confirm step; returns the receipt number.
    static async Task<string> Pay(Site site, int student, string spp, string buku = "")
    {
        await site.Get($"/Payment/BillingDetail/{student}");
        await Submit(site, ("BillDataVMs[0].PaymentAmount", spp), ("BillDataVMs[1].PaymentAmount", buku));
        Assert.Contains("Konfirmasi Pembayaran", site.Html);
        await Submit(site);
        return Regex.Match(site.Url, @"Details/(\d+)").Groups[1].Value;
    }

    [Fact]
    public async Task PayShowsReceiptPrintLowerBillsAndInformation()
    {
        var nis = Site.Unique("N");
        int student = Arrange(nis);
        var site = await Site.SignedIn();
        Assert.Contains($"BillingDetail/{student}", await site.Get("/Payment?Keyword=" + nis));
        var id = await Pay(site, student, "40000", "50000");
        Assert.Contains("Pembayaran Berhasil Disimpan.", site.Html);
        Assert.Contains("<th>90000</th>", await site.Get("/Payment/Print/" + id));
        Assert.DoesNotContain("Keluar", site.Html);
        Assert.Contains("<td>60000</td><td>01/07/2024</td>", await site.Get($"/Payment/BillingDetail/{student}"));
        Assert.Contains("<td>90000</td><td>Sah</td>", await site.Get($"/PaymentInformation?Keyword={nis}&StartDate={DateTime.Today:yyyy-MM-dd}"));
        Assert.DoesNotContain("<td>90000</td>", await site.Get($"/PaymentInformation?Keyword={nis}&EndDate=2020-01-01"));
    }

    [Fact]
    public async Task OverpaymentIsRefused()
    {
        var site = await Site.SignedIn();
        await site.Get($"/Payment/BillingDetail/{Arrange(Site.Unique("N"))}");
        await Submit(site, ("BillDataVMs[1].PaymentAmount", "50001"));
        Assert.Contains("Jumlah bayar Buku tidak boleh negatif atau melebihi sisa tagihan.", site.Html);
    }

    [Fact]
    public async Task CancelNeedsReasonOpensTheBillAgainAndIsListed()
    {
        var nis = Site.Unique("N");
        int student = Arrange(nis);
        var site = await Site.SignedIn();
        var id = await Pay(site, student, "30000");
        Assert.Contains($"Cancel?PaymentId={id}", await site.Get("/PaymentCancellation?Keyword=" + nis));
        await site.Post($"/PaymentCancellation/Cancel?PaymentId={id}", ("PaymentId", id), ("Reason", ""));
        Assert.Contains("Alasan harus diisi", site.Html);
        await site.Post(site.Url, ("PaymentId", id), ("Reason", "Dobel"));
        Assert.Contains($"Pembayaran dengan nomor kwitansi {id} berhasil dibatalkan.", site.Html);
        Assert.Contains("<td>100000</td><td>01/07/2024</td>", await site.Get($"/Payment/BillingDetail/{student}"));
        Assert.Contains($"<td>{id}</td><td>{nis}</td><td>{nis}</td><td>Dobel</td>", await site.Get("/PaymentCancellationInformation"));
    }
}
