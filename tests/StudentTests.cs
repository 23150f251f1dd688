using OfficeOpenXml;

namespace Tests;

public class StudentTests
{
    [Fact]
    public async Task CreateFindEditDeleteRefusingTakenNis()
    {
        var y = Site.NewYear();
        var site = await Site.SignedIn();
        var nis = Site.Unique("N");
        Task<string> Save(string nis, string name = "Ani") => site.Submit(site.Url, ("SchoolId", $"{y.School}"), ("IdentificationNumber", nis), ("Name", name));
        Assert.Contains($"<option value=\"{y.School}\">", await site.Get("/Student/Create"));
        Assert.Contains("NIS sudah dipakai", await Save(y.Nis));
        Assert.Contains("Data berhasil ditambahkan.", await Save(nis));
        Assert.Contains(nis + "</a> Ani", await site.Get("/Student?Keyword=" + nis));
        await site.Get(site.Html.Split('"').First(s => s.StartsWith("/Student/Details/")));
        await site.Submit(site.Url, ("submit", "Ubah"));
        Assert.Contains("NIS sudah dipakai", await Save(y.Nis));
        Assert.Contains($"{nis} Budi, SMP", await Save(nis, "Budi"));
        await site.Submit(site.Url, ("submit", "Hapus"));
        Assert.Contains("Data berhasil dihapus.", await site.Submit(site.Url, ("submit", "Hapus")));
    }

    [Fact]
    public async Task EnrolledStudentShowsClassGroupAndIsDeactivated()
    {
        var y = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        var site = await Site.SignedIn();
        Assert.Contains("SMP: VII-A", await site.Get($"/StudentInformation?EducationYearId={y.Year}&Keyword={y.Nis}"));
        Assert.Contains("value=\"Nonaktifkan\"", await site.Get($"/Student/Delete/{y.Student}"));
        Assert.Contains("data dinonaktifkan", await site.Submit(site.Url, ("submit", "Nonaktifkan")));
    }

    [Fact]
    public async Task ImportTemplateRowsRefusingOtherFiles()
    {
        Site.NewYear();
        var site = await Site.SignedIn();
        async Task<HttpContent> Upload(byte[] file, string name = "a.xlsx") =>
            (await site.Send(new(HttpMethod.Post, "/Student/Import") { Content = new MultipartFormDataContent { { new ByteArrayContent(file), "FileUpload", name } } })).Content;
        using var package = new ExcelPackage(await (await site.Send(new(HttpMethod.Get, "/Student/DownloadImportTemplate"))).Content.ReadAsStreamAsync());
        package.Workbook.Worksheets.First().Cells["A2"].LoadFromText($"{Site.Unique("N")},Dewi,SMP\r\n,Eko,SMP\r\n1,Fajar,X");
        using var result = new ExcelPackage(await (await Upload(package.GetAsByteArray())).ReadAsStreamAsync());
        var sheet = result.Workbook.Worksheets.First();
        Assert.Equal("Hasil,Tersimpan,NIS harus diisi,Sekolah tidak ditemukan", string.Join(",", sheet.Cells["D1:D4"].Select(c => c.Text)));
        sheet.Cells["A1"].Value = "No";
        sheet.DeleteRow(2, 3);
        Assert.Matches("(?s)baris 1 harus NIS,Nama,Sekolah.*tidak ada baris data", await (await Upload(result.GetAsByteArray())).ReadAsStringAsync());
        Assert.Contains("file harus .xlsx", await (await Upload([1], "a.txt")).ReadAsStringAsync());
    }
}
