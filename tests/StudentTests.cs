/*
 * Exercises the student screens and the Excel import against the running site. A duplicate NIS is
 * refused, and a new student is added, edited and deleted. An enrolled student can only be
 * deactivated, and import results are read back from column D of the returned workbook.
 */
using OfficeOpenXml;

namespace Tests;

public class StudentTests
{
    [Fact]
    public async Task AllJobs()
    {
        var y = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        var site = await Site.SignedIn();
        var nis = Site.Unique("N");
        // Submits the current form with the school and one NIS used as both NIS and name.
        Task<string> Save(string nis) => site.Submit(site.Url, ("SchoolId", $"{y.School}"), ("IdentificationNumber", nis), ("Name", nis));
        await site.Get("/Student/Create");
        // y.Nis already belongs to the seeded student.
        Assert.Contains("NIS sudah dipakai", await Save(y.Nis));
        Assert.Contains("Data berhasil ditambahkan.", await Save(nis));
        await site.Submit(site.Url, ("submit", "Ubah"));
        Assert.Contains(nis + "x, SMP", await Save(nis + "x"));
        await site.Submit(site.Url, ("submit", "Hapus"));
        Assert.Contains("Data berhasil dihapus.", await site.Submit(site.Url, ("submit", "Hapus")));
        Assert.Contains($"{y.Student}\">{y.Nis}", await site.Get("/Student?Keyword=" + y.Nis));
        Assert.Contains("SMP: VII-A", await site.Get($"/StudentInformation?EducationYearId={y.Year}&Keyword={y.Nis}"));
        // The seeded student is enrolled, so delete offers deactivation only.
        Assert.Contains("Nonaktifkan", await site.Get($"/Student/Delete/{y.Student}"));
        Assert.Contains("data dinonaktifkan", await site.Submit(site.Url, ("submit", "Nonaktifkan")));

        async Task<HttpContent> Upload(byte[] file) =>
            (await site.Send(new(HttpMethod.Post, "/Student/Import") { Content = new MultipartFormDataContent { { new ByteArrayContent(file), "FileUpload", "a.xlsx" } } })).Content;
        // Data rows are loaded from A2 under the downloaded header: one valid row, one without NIS
        // and one with the unknown school X.
        using var package = new ExcelPackage(await (await site.Send(new(HttpMethod.Get, "/Student/DownloadImportTemplate"))).Content.ReadAsStreamAsync());
        package.Workbook.Worksheets.First().Cells["A2"].LoadFromText($"{nis}y,Dewi,SMP\r\n,Eko,SMP\r\n1,Fajar,X");
        using var result = new ExcelPackage(await (await Upload(package.GetAsByteArray())).ReadAsStreamAsync());
        var sheet = result.Workbook.Worksheets.First();
        // The result of each row, in D2:D4, must match in order.
        Assert.Equal("Tersimpan,NIS harus diisi,Sekolah tidak ditemukan", string.Join(",", sheet.Cells["D2:D4"].Select(c => c.Text)));
        // Deleting rows 1 to 4 leaves neither header nor data, so both validation messages come
        // back.
        sheet.DeleteRow(1, 4);
        Assert.Matches("(?s)baris 1 harus.*tidak ada baris data", await (await Upload(result.GetAsByteArray())).ReadAsStringAsync());
        // A one-byte file can't be opened as a workbook.
        Assert.Contains("file harus .xlsx", await (await Upload([1])).ReadAsStringAsync());
    }
}
