namespace Tests;

public class ClassGroupStudentTests
{
    [Fact]
    public async Task PlacesStudentsOnceAYearRemovesAndMovesThem()
    {
        var (school, level, year, groupA, ani) = EducationYearTests.NewYear();
        var groupB = EducationYearTests.Add("ClassGroups", "EducationYearId,ClassLevelId,Name", year, level, "VII-B");
        var budi = EducationYearTests.Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", Site.Unique("N"), "Budi", school, true);
        var site = await Site.SignedIn();
        var manage = $"/ClassGroupStudent/ManageStudent/{groupA}?StudentId=";
        Assert.DoesNotContain("Budi", await site.Get($"/ClassGroupStudent/ManageStudent/{groupA}?Keyword=ani"));
        await site.Get(manage + ani + "&ActionmManage=Add");
        await site.Get(manage + budi + "&ActionmManage=Add");
        Assert.Contains("Siswa berhasil ditambahkan", site.Html);
        await site.Get($"/ClassGroupStudent/ManageStudent/{groupB}?StudentId={ani}&ActionmManage=Add");
        Assert.Contains("Siswa sudah ada di rombongan belajar", site.Html);
        Assert.Contains("VII-A</a>: 2 siswa", await site.Get($"/ClassGroupStudent?EducationYearId={year}"));
        await site.Get(manage + budi + "&ActionmManage=Remove");
        Assert.Contains("Siswa berhasil dikeluarkan", site.Html);

        await site.Get($"/ClassGroupStudent/ChangeClass?StudentId={ani}");
        var form = site.Html.Split('"').First(s => s.Contains("ChangeClassForm"));
        await site.Get(form);
        await site.Post(form, ("ClassGroupId", groupB + ""));
        Assert.Contains("Rombongan belajar berhasil dipindah", site.Html);
        Assert.Contains("VII-B", site.Html);
    }
}
