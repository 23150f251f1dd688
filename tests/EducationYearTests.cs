namespace Tests;

public class EducationYearTests
{
    [Fact]
    public async Task CreateAsksCountsThenDefaultNamesAndListsTheYear()
    {
        var site = await Site.SignedIn();
        const string row = "EducationYearCreateFromClassLevelCountVMs[";
        await site.Get("/EducationYear/Create");
        await site.Submit(site.Url, ("SchoolId", Site.NewYear().School + ""), ("Name", "2027/2028"));
        await site.Submit(site.Url, (row + "0].ClassGroupCount", "2"), (row + "1].ClassGroupCount", "1"));
        await site.Submit(site.Url, ("submit", "Simpan"));
        Assert.Contains("VII</a>: VII-A, VII-B</p>", site.Html);
        Assert.Contains("VIII</a>: VIII-A</p>", site.Html);
        Assert.Contains(site.Url + "\"", await site.Get("/EducationYear"));
    }

    [Fact]
    public async Task ManageClassGroupFromDetailsAddsRenamesAndDeletesButKeepsGroupWithStudents()
    {
        var y = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        Site.Add("ClassGroups", "EducationYearId,ClassLevelId,Name", y.Year, y.Level, "VII-B");
        var site = await Site.SignedIn();
        await site.Get($"/EducationYear/Details/{y.Year}");
        var path = site.Html.Split('"').First(s => s.Contains("ActionFrom=Details"));
        const string row = "EducationYearManageClassGroupFromDetailClassGroupVMs[";
        await site.Get(path);
        Assert.Contains("Harus diisi", await site.Submit(path, ("submit", "Tambah")));
        await site.Submit(path, ("ClassGroupName", "VII-C"), ("submit", "Tambah"));
        await site.Submit(path, (row + "0].IsDeleteRequsted", "true"), (row + "1].IsDeleteRequsted", "true"), (row + "2].ClassGroupName", "VII-Z"), ("submit", "Simpan"));
        Assert.Contains("VII</a>: VII-A, VII-Z</p>", site.Html);
    }

    [Fact]
    public async Task EditRenamesAndDeleteRemovesUnusedYearButDeactivatesUsedOne()
    {
        var used = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", used.Student, used.Group);
        var site = await Site.SignedIn();
        foreach (var (year, button, message) in new[] { (Site.NewYear().Year, "Hapus", "Data berhasil dihapus"), (used.Year, "Nonaktifkan", "(tidak aktif)") })
        {
            await site.Get($"/EducationYear/Edit/{year}");
            Assert.Contains("2030/2031", await site.Submit(site.Url, ("Name", "2030/2031")));
            Assert.Contains($"value=\"{button}\"", await site.Submit(site.Url, ("submit", "Hapus")));
            Assert.Contains(message, await site.Submit(site.Url, ("submit", button)));
        }
    }
}
