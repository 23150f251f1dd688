namespace Tests;

public class EducationYearTests
{
    [Fact]
    public async Task CreateManageEditDeleteAndDeactivate()
    {
        var y = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        Site.Add("ClassGroups", "EducationYearId,ClassLevelId,Name", y.Year, y.Level, "VII-B");
        var site = await Site.SignedIn();
        const string row = "EducationYearCreateFromClassLevelCountVMs[";
        await site.Get("/EducationYear/Create");
        await site.Submit(site.Url, ("SchoolId", y.School + ""), ("Name", "2027/2028"));
        await site.Submit(site.Url, (row + "0].ClassGroupCount", "2"), (row + "1].ClassGroupCount", "1"));
        Assert.Contains("VII</a>: VII-A, VII-B</p>", await site.Submit(site.Url, ("submit", "Simpan")));
        Assert.Contains("VIII</a>: VIII-A</p>", site.Html);
        await site.Get(site.Url.Replace("Details", "Edit"));
        Assert.Contains("2030/2031", await site.Submit(site.Url, ("Name", "2030/2031")));
        await site.Submit(site.Url, ("submit", "Hapus"));
        Assert.Contains("Data berhasil dihapus", await site.Submit(site.Url, ("submit", "Hapus")));

        await site.Get($"/EducationYear/Details/{y.Year}");
        var path = site.Html.Split('"').First(s => s.Contains("ActionFrom=Details"));
        await site.Get(path);
        Assert.Contains("Harus diisi", await site.Submit(path, ("submit", "Tambah")));
        await site.Submit(path, ("ClassGroupName", "VII-C"), ("submit", "Tambah"));
        const string group = "EducationYearManageClassGroupFromDetailClassGroupVMs[";
        await site.Submit(path, (group + "0].IsDeleteRequsted", "true"), (group + "1].IsDeleteRequsted", "true"), (group + "2].ClassGroupName", "VII-Z"), ("submit", "Simpan"));
        Assert.Contains("VII</a>: VII-A, VII-Z</p>", site.Html);
        Assert.Contains("value=\"Nonaktifkan\"", await site.Submit(site.Url, ("submit", "Hapus")));
        Assert.Contains("(tidak aktif)", await site.Submit(site.Url, ("submit", "Nonaktifkan")));
    }
}
