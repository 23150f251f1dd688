using OfficeOpenXml;

namespace Tests;

public class StudentTests
{
    public static string School(string name) => Site.Sql("""
        WITH b AS (INSERT INTO "InstitutionBranches" ("InstitutionId", "Name", "IsActive") SELECT min("InstitutionId"), @p0, true FROM "Institutions" RETURNING "InstitutionBranchId"),
        l AS (INSERT INTO "EducationalLevels" ("Name") VALUES (@p0) RETURNING "EducationalLevelId")
        INSERT INTO "Schools" ("InstitutionBranchId", "EducationalLevelId", "Name", "IsActive") SELECT b.*, l.*, @p0, true FROM b, l RETURNING "SchoolId"
        """, name).ToString();

    public static async Task<string> Create(Site site, string school, string nis)
    {
        await site.Post("/Student/Create", ("SchoolId", school), ("IdentificationNumber", nis), ("Name", "Budi"));
        return site.Url.Split('/', '?')[3];
    }

    public static object Enrol(string studentId, string group) => Site.Sql("""
        WITH y AS (INSERT INTO "EducationYears" ("SchoolId", "Name", "IsActive") SELECT "SchoolId", '2024', true FROM "Students" WHERE "StudentId" = @p0 RETURNING *),
        l AS (INSERT INTO "ClassLevels" ("EducationalLevelId", "ClassLevelOrder", "Name") SELECT min("EducationalLevelId"), 1, 'I' FROM "EducationalLevels" RETURNING *),
        g AS (INSERT INTO "ClassGroups" ("EducationYearId", "ClassLevelId", "Name") SELECT y."EducationYearId", l."ClassLevelId", @p1 FROM y, l RETURNING *),
        e AS (INSERT INTO "Enrollments" ("StudentId", "ClassGroupId") SELECT @p0, "ClassGroupId" FROM g)
        SELECT "EducationYearId" FROM y
        """, int.Parse(studentId), group);

    [Fact]
    public async Task CreateFindEditAndDeleteStudentRefusingDuplicateNis()
    {
        var site = await Site.SignedIn();
        string school = School(Site.Unique("S")), nis = Site.Unique("N"), id = await Create(site, school, nis);
        Assert.Contains("NIS sudah dipakai", await site.Post("/Student/Create", ("SchoolId", school), ("IdentificationNumber", nis), ("Name", "Ani")));
        Assert.Contains(nis + "</a>", await site.Get("/Student?Keyword=" + nis));
        await site.Post("/Student/Edit/" + id, ("StudentId", id), ("SchoolId", school), ("IdentificationNumber", nis), ("Name", "Budi Santoso"));
        Assert.Contains("Budi Santoso</div>", site.Html);
        Assert.Contains("Data berhasil dihapus.", await site.Post("/Student/Delete/" + id, ("StudentId", id), ("submit", "Hapus")));
    }

    [Fact]
    public async Task EnrolledStudentIsDeactivated()
    {
        var site = await Site.SignedIn();
        string id = await Create(site, School(Site.Unique("S")), Site.Unique("N"));
        Enrol(id, "K");
        Assert.Contains("Nonaktifkan", await site.Get("/Student/Delete/" + id));
        Assert.Contains("data dinonaktifkan", await site.Post(site.Url, ("StudentId", id), ("submit", "Nonaktifkan")));
    }

    static async Task<Stream> Upload(Site site, byte[] file, string name) => await (await site.Send(new(HttpMethod.Post, "/Student/Import")
    {
        Content = new MultipartFormDataContent { { new ByteArrayContent(file), "FileUpload", name } }
    })).Content.ReadAsStreamAsync();

    [Fact]
    public async Task ImportFromTemplateReportsEachRowAndRefusesOtherFiles()
    {
        var site = await Site.SignedIn();
        string school = Site.Unique("S");
        School(school);
        using var package = new ExcelPackage(await (await site.Send(new(HttpMethod.Get, "/Student/DownloadImportTemplate"))).Content.ReadAsStreamAsync());
        package.Workbook.Worksheets.First().Cells["A2"].LoadFromText($"{Site.Unique("N")},Dewi,{school}\r\n{Site.Unique("N")},Eko,{school}\r\n{Site.Unique("N")},Fajar,X");
        using var result = new ExcelPackage(await Upload(site, package.GetAsByteArray(), "a.xlsx"));
        var sheet = result.Workbook.Worksheets.First();
        Assert.Equal("Hasil,Tersimpan,Tersimpan,Sekolah tidak ditemukan", string.Join(",", sheet.Cells["D1:D4"].Select(c => c.Text)));
        sheet.Cells["A1"].Value = "No";
        sheet.DeleteRow(2, 3);
        string html = new StreamReader(await Upload(site, result.GetAsByteArray(), "a.xlsx")).ReadToEnd();
        Assert.Contains("baris 1 harus NIS,Nama,Sekolah", html);
        Assert.Contains("tidak ada baris data", html);
        Assert.Contains("file harus .xlsx", new StreamReader(await Upload(site, [1, 2], "a.txt")).ReadToEnd());
    }
}
