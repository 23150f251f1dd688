namespace Tests;

public class ClassGroupStudentTests
{
    [Fact]
    public async Task PlacesStudentsOnceAYearCountsAndRemovesThem()
    {
        var y = Site.NewYear();
        var groupB = Site.Add("ClassGroups", "EducationYearId,ClassLevelId,Name", y.Year, y.Level, "VII-B");
        var other = Site.Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", Site.Unique("N"), "Budi", y.School, true);
        var site = await Site.SignedIn();
        string manage(int group, string action) => $"/ClassGroupStudent/ManageStudent/{group}?StudentId={other}&ActionmManage={action}";
        await site.Get($"/ClassGroupStudent/ManageStudent/{y.Group}?Keyword={y.Nis}");
        await site.Get(site.Html.Split('"').First(s => s.Contains("=Add")));
        Assert.Contains("Siswa berhasil ditambahkan", await site.Get(manage(y.Group, "Add")));
        Assert.Contains("Siswa sudah ada", await site.Get(manage(groupB, "Add")));
        Assert.Contains("VII-A: 2 siswa</a>", await site.Get($"/ClassGroupStudent?EducationYearId={y.Year}"));
        Assert.Contains("Siswa berhasil dikeluarkan", await site.Get(manage(y.Group, "Remove")));
        Assert.Contains("Budi <a href=\"" + manage(y.Group, "Add"), site.Html);
    }

    [Fact]
    public async Task ChangeClassFindsStudentListsEnrolmentsAndMovesOne()
    {
        var y = Site.NewYear();
        var groupB = Site.Add("ClassGroups", "EducationYearId,ClassLevelId,Name", y.Year, y.Level, "VII-B");
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        var site = await Site.SignedIn();
        await site.Get("/ClassGroupStudent/ChangeClassSearchStudent?Keyword=" + y.Nis);
        await site.Get(site.Html.Split('"').First(s => s.Contains("ChangeClass?")));
        await site.Get(site.Html.Split('"').First(s => s.Contains("ChangeClassForm")));
        Assert.Contains("Rombongan belajar berhasil dipindah", await site.Post(site.Url, ("ClassGroupId", groupB + "")));
        Assert.Contains("VII-B", site.Html);
    }
}
