namespace Tests;

public class ClassGroupTests
{
    [Fact]
    public async Task CreateEditThenPlaceRemoveAndMoveStudents()
    {
        var y = Site.NewYear();
        var other = Site.Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", Site.Unique("N"), "Budi", y.School, true);
        var site = await Site.SignedIn();
        Task<string> follow(string part) => site.Get(site.Html.Split('"').First(s => s.Contains(part)));
        string manage(object group, string action) => $"/ClassGroupStudent/ManageStudent/{group}?StudentId={other}&ActionmManage={action}";
        await site.Post("/ClassGroup/Create", ("EducationYearId", y.Year + ""), ("ClassLevelId", y.Level + ""), ("Name", "VII-X"));
        await follow("/Edit/");
        var name = Site.Unique("VII-");
        var groupB = site.Url.Split('/').Last();
        Assert.Contains("Data berhasil disimpan", await site.Submit(site.Url, ("Name", name)));
        Assert.Contains(name + "</a>", await site.Get("/ClassGroup?Keyword=" + name));

        await site.Get($"/ClassGroupStudent/ManageStudent/{y.Group}?Keyword={y.Nis}");
        await follow("=Add");
        Assert.Contains("Siswa berhasil ditambahkan", await site.Get(manage(y.Group, "Add")));
        Assert.Contains("Siswa sudah ada", await site.Get(manage(groupB, "Add")));
        Assert.Contains("VII-A: 2 siswa</a>", await site.Get($"/ClassGroupStudent?EducationYearId={y.Year}"));
        Assert.Contains("Siswa berhasil dikeluarkan", await site.Get(manage(y.Group, "Remove")));

        await site.Get("/ClassGroupStudent/ChangeClassSearchStudent?Keyword=" + y.Nis);
        await follow("ChangeClass?");
        await follow("ChangeClassForm");
        Assert.Contains("Rombongan belajar berhasil dipindah", await site.Post(site.Url, ("ClassGroupId", groupB)));
        Assert.Contains(name, site.Html);
    }
}
