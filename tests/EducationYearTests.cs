using System.Text.RegularExpressions;

namespace Tests;

public class EducationYearTests
{
    public static int Add(string table, string columns, params object[] values) =>
        (int)Site.Sql($"INSERT INTO \"{table}\" (\"{columns.Replace(",", "\",\"")}\") VALUES ({string.Join(",", values.Select((v, i) => "@p" + i))}) RETURNING *", values);

    /// <summary>A school (class levels VII, VIII), its year 2026/2027 with group VII-A, and a student not placed yet.</summary>
    public static (int School, int Level, int Year, int Group, int Student) NewYear()
    {
        var level = Add("EducationalLevels", "Name", "SMP");
        var branch = Add("InstitutionBranches", "InstitutionId,Name,IsActive", Site.Sql("SELECT MIN(\"InstitutionId\") FROM \"Institutions\""), "Cabang", true);
        var school = Add("Schools", "InstitutionBranchId,EducationalLevelId,Name,IsActive", branch, level, "SMP", true);
        var classLevel = Add("ClassLevels", "EducationalLevelId,ClassLevelOrder,Name", level, 1, "VII");
        Add("ClassLevels", "EducationalLevelId,ClassLevelOrder,Name", level, 2, "VIII");
        var year = Add("EducationYears", "SchoolId,Name,IsActive", school, "2026/2027", true);
        return (school, classLevel, year, Add("ClassGroups", "EducationYearId,ClassLevelId,Name", year, classLevel, "VII-A"), Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", Site.Unique("N"), "Ani", school, true));
    }

    /// <summary>Posts the last page's hidden and text fields as they are, with the given ones set.</summary>
    public static Task<string> Submit(Site site, string path, params (string Name, string Value)[] set) =>
        site.Post(path, Regex.Matches(site.Html, "name=\"([^\"]+)\" type=\"(?:hidden|text)\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, m.Groups[2].Value)).Where(f => !set.Any(s => s.Name == f.Item1)).Concat(set).ToArray());

    [Fact]
    public async Task CreateAsksGroupCountsThenNamesAndStoresYearWithGroups()
    {
        var site = await Site.SignedIn();
        const string path = "/EducationYear/Create", row = "EducationYearCreateFromClassLevelCountVMs[";
        await site.Get(path);
        await Submit(site, path, ("SchoolId", NewYear().School + ""), ("Name", "2027/2028"), ("submit", "Lanjut"));
        await Submit(site, path, (row + "0].ClassGroupCount", "2"), (row + "1].ClassGroupCount", "1"), ("submit", "Lanjut"));
        await Submit(site, path, ("submit", "Simpan"));
        Assert.Contains("VII</a>: VII-A, VII-B</p>", site.Html);
        Assert.Contains("VIII</a>: VIII-A</p>", site.Html);
    }

    [Fact]
    public async Task ManageClassGroupAddsRenamesAndDeletesButKeepsGroupWithStudents()
    {
        var (_, level, year, group, student) = NewYear();
        Add("Enrollments", "StudentId,ClassGroupId", student, group);
        Add("ClassGroups", "EducationYearId,ClassLevelId,Name", year, level, "VII-B");
        var site = await Site.SignedIn();
        var path = $"/EducationYear/ManageClassGroup?EducationYearId={year}&ClassLevelId={level}&ActionFrom=Details";
        const string row = "EducationYearManageClassGroupFromDetailClassGroupVMs[";
        await site.Get(path);
        await Submit(site, path, ("ClassGroupName", "VII-C"), ("submit", "Tambah"));
        await Submit(site, path, (row + "0].IsDeleteRequsted", "true"), (row + "1].IsDeleteRequsted", "true"), (row + "2].ClassGroupName", "VII-Z"), ("submit", "Simpan"));
        Assert.Contains("Data berhasil disimpan", site.Html);
        Assert.Contains("VII</a>: VII-A, VII-Z</p>", site.Html);
    }

    [Fact]
    public async Task EditRenamesAndDeleteRemovesUnusedYearButDeactivatesUsedOne()
    {
        var (_, _, year, _, _) = NewYear();
        var used = NewYear();
        Add("Enrollments", "StudentId,ClassGroupId", used.Student, used.Group);
        var site = await Site.SignedIn();
        await site.Get($"/EducationYear/Edit/{year}");
        await Submit(site, $"/EducationYear/Edit/{year}", ("Name", "2027/2028"));
        Assert.Contains("Data berhasil disimpan", site.Html);
        await site.Get($"/EducationYear/Delete/{year}");
        await Submit(site, $"/EducationYear/Delete/{year}", ("submit", "Hapus"));
        Assert.Contains("Data berhasil dihapus", site.Html);
        await site.Get($"/EducationYear/Delete/{used.Year}");
        await Submit(site, $"/EducationYear/Delete/{used.Year}", ("submit", "Nonaktifkan"));
        Assert.Contains("dinonaktifkan", site.Html);
        Assert.Contains("(tidak aktif)", await site.Get("/EducationYear"));
    }
}
