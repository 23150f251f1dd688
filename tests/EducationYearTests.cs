/*
 * Covers education years, class groups and student placement in one scripted session. Local
 * helpers resubmit the current page with changed fields, follow the first link containing a
 * fragment, and call ManageStudent with an add or remove action. A year is created in two steps
 * (group counts per level, then save), a group is created and renamed, students are placed and
 * moved, and the year's groups are managed from its details page before the year is deactivated.
 */
namespace Tests;

public class EducationYearTests
{
    [Fact]
    public async Task YearsClassGroupsAndTheirStudents()
    {
        var y = Site.NewYear();
        var other = Site.Add("Students", "IdentificationNumber,Name,SchoolId,IsActive", Site.Unique("N"), "Budi", y.School, true);
        var (site, b) = (await Site.SignedIn(), Site.Unique("VII-B"));
        Task<string> submit(params (string, string)[] set) => site.Submit(site.Url, set);
        // Splitting the HTML on double quotes yields the attribute values, so the first value
        // containing the fragment is opened as a link.
        Task<string> follow(string part) => site.Get(site.Html.Split('"').First(s => s.Contains(part)));
        Task<string> manage(object group, object student, string action) => site.Get($"/ClassGroupStudent/ManageStudent/{group}?StudentId={student}&ActionManage={action}");
        const string row = "EducationYearCreateFromClassLevelCountVMs[";
        await site.Get("/EducationYear/Create");
        await submit(("SchoolId", y.School + ""), ("Name", "2027/2028"));
        // Rows 0 and 1 are class levels VII and VIII: two groups for VII and one for VIII, named
        // VII-A, VII-B and VIII-A.
        await submit((row + "0].ClassGroupCount", "2"), (row + "1].ClassGroupCount", "1"));
        Assert.Contains("VII-A, VII-B</p>", await submit(("submit", "Simpan")));
        Assert.Contains("VIII-A</p>", site.Html);
        await site.Get(site.Url.Replace("Details", "Edit"));
        Assert.Contains("2030/2031", await submit(("Name", "2030/2031")));
        await submit(("submit", "Hapus"));
        // The first Hapus opens the delete page and this one confirms it.
        Assert.Contains("Data berhasil dihapus", await submit(("submit", "Hapus")));

        await site.Post("/ClassGroup/Create", ("EducationYearId", y.Year + ""), ("ClassLevelId", y.Level + ""), ("Name", "X"));
        await follow("/Edit/");
        // The edit page URL ends with the new group's id.
        var group = site.Url.Split('/').Last();
        await submit(("Name", b));
        Assert.Contains(b + "</a>", await site.Get("/ClassGroup?Keyword=" + b));

        Assert.Contains($"?StudentId={y.Student}&", await site.Get($"/ClassGroupStudent/ManageStudent/{y.Group}?Keyword={y.Nis}"));
        await manage(y.Group, y.Student, "Add");
        await manage(y.Group, other, "Add");
        // Adding a student to a second group of the same year is refused.
        Assert.Contains("Siswa sudah ada", await manage(group, other, "Add"));
        await manage(y.Group, other, "Remove");
        // With the second student removed, VII-A holds only the seeded student.
        Assert.Contains("VII-A: 1 siswa</a>", await site.Get($"/ClassGroupStudent?EducationYearId={y.Year}"));
        await site.Get("/ClassGroupStudent/ChangeClassSearchStudent?Keyword=" + y.Nis);
        await follow("ChangeClass?");
        await follow("ChangeClassForm");
        Assert.Contains(b, await site.Post(site.Url, ("ClassGroupId", group)));

        await site.Get($"/EducationYear/Details/{y.Year}");
        await follow("ActionFrom=Details");
        Assert.Contains("Harus diisi", await submit(("submit", "Tambah")));
        await submit(("ClassGroupName", "VII-C"), ("submit", "Tambah"));
        const string g = "EducationYearManageClassGroupFromDetailClassGroupVMs[";
        // Delete flags and a rename are posted per row; after saving, the summary must list VII-C
        // and VII-Z under VII.
        await submit((g + "0].IsDeleteRequsted", "true"), (g + "1].IsDeleteRequsted", "true"), (g + "1].ClassGroupName", "VII-Z"), ("submit", "Simpan"));
        Assert.Contains("VII</a>: VII-C, VII-Z</p>", site.Html);
        // Delete on this year offers a Nonaktifkan button, and pressing it deactivates the year.
        Assert.Contains("\"Nonaktifkan\"", await submit(("submit", "Hapus")));
        Assert.Contains("dinonaktifkan", await submit(("submit", "Nonaktifkan")));
    }
}
