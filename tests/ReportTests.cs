using System.IO.Compression;

namespace Tests;

public class ReportTests
{
    // A student (NIS and name: nis) of a new year with SPP 500000 due 9 days ago and Buku 300000 due in 9 days; on the day
    // the student pays 120000 of SPP and 45000 of Buku, and 70000 of SPP in a payment that is cancelled. Returns the year.
    static int Arrange(string nis, DateTime day) => Convert.ToInt32(Site.Sql(@"WITH
l AS (INSERT INTO ""EducationalLevels""(""Name"") VALUES('SD') RETURNING *),
b AS (INSERT INTO ""InstitutionBranches""(""InstitutionId"",""Name"",""IsActive"") SELECT MIN(""InstitutionId""),'C',true FROM ""Institutions"" RETURNING *),
s AS (INSERT INTO ""Schools""(""InstitutionBranchId"",""EducationalLevelId"",""Name"",""IsActive"") SELECT ""InstitutionBranchId"",""EducationalLevelId"",'S',true FROM l,b RETURNING *),
y AS (INSERT INTO ""EducationYears""(""SchoolId"",""Name"",""IsActive"") SELECT ""SchoolId"",'2024',true FROM s RETURNING *),
st AS (INSERT INTO ""Students""(""IdentificationNumber"",""Name"",""SchoolId"",""IsActive"") SELECT @p0,@p0,""SchoolId"",true FROM s RETURNING *),
k AS (INSERT INTO ""EducationCosts""(""EducationYearId"",""Name"",""Amount"",""DueDate"",""IsOptional"",""IsActive"")
SELECT ""EducationYearId"",n,a,CURRENT_DATE+d,false,true FROM y,(VALUES('SPP',500000,-9),('Buku',300000,9)) v(n,a,d) RETURNING *),
p AS (INSERT INTO ""Payments""(""StudentId"",""UserId"",""PaymentDate"",""IsCancelled"")
SELECT ""StudentId"",(SELECT MIN(""UserId"") FROM ""Users""),@p1,c FROM st,(VALUES(false),(true)) v(c) RETURNING *),
d AS (INSERT INTO ""PaymentDetails""(""PaymentId"",""EducationCostId"",""Amount"")
SELECT ""PaymentId"",""EducationCostId"",a FROM p,k,(VALUES(false,'SPP',120000),(false,'Buku',45000),(true,'SPP',70000)) v(c,n,a) WHERE ""IsCancelled""=c AND ""Name""=n)
SELECT ""EducationYearId"" FROM y", nis, day));

    static async Task AssertFigures(Site site, string page, string download, params int[] figures)
    {
        var response = await site.Send(new HttpRequestMessage(HttpMethod.Get, download));
        var sheet = new StreamReader(new ZipArchive(await response.Content.ReadAsStreamAsync()).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();
        await site.Get(page);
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
        var nis = Site.Unique("N");
        var query = $"?EducationYearId={Arrange(nis, DateTime.Today)}&IdentificationNumber={nis}";
        var site = await Site.SignedIn();
        Assert.Contains("NIS harus diisi", await site.Get("/BillAndPaymentInformation"));
        await AssertFigures(site, "/BillAndPaymentInformation" + query, "/BillAndPaymentInformation/DownloadBillAndPaymentInformation" + query, 500000, 120000, 380000, 300000, 45000, 255000, 165000);
    }

    [Fact]
    public async Task OverdueBillReportAndItsDownload()
    {
        var year = Arrange(Site.Unique("N"), DateTime.Today);
        var site = await Site.SignedIn();
        Assert.Contains("Tahun ajaran harus diisi", await site.Get("/OverdueBillReport"));
        await AssertFigures(site, $"/OverdueBillReport?EducationYearId={year}", $"/OverdueBillReport/DownloadReport?EducationYearId={year}", 380000);
    }

    [Fact]
    public async Task PaymentReportOfADay()
    {
        var nis = Site.Unique("N");
        var day = new DateTime(1900, 1, 1).AddDays(Random.Shared.Next(30000));
        Arrange(nis, day);
        var site = await Site.SignedIn();
        Assert.Contains("Tanggal harus diisi", await site.Get("/PaymentReport"));
        await site.Get($"/PaymentReport?PaymentDate={day:yyyy-MM-dd}");
        Assert.Contains(nis, site.Html);
        Assert.Contains(">165000<", site.Html);
        Assert.DoesNotContain("70000", site.Html);
    }
}
