/*
 * Scripts the foundation setup screens in one session: a branch, the institution, an educational
 * level with its class levels, and a school are created, edited and then deleted or deactivated.
 * Set resubmits the current page with changed fields. Go visits each step that starts with '/',
 * presses the submit button with that caption otherwise, and returns the last page.
 */
namespace Tests;

public class InstitutionTests
{
    [Fact]
    public async Task FoundationJobs()
    {
        var (site, name) = (await Site.SignedIn(), Site.Unique("Y"));
        Task<string> Set(params (string, string)[] fields) => site.Submit(site.Url, fields);
        async Task<string> Go(params string[] steps)
        {
            foreach (var s in steps) await (s[0] == '/' ? site.Get(s) : Set(("submit", s)));
            return site.Html;
        }
        await site.Post("/Institution/CreateInstitutionBranch", ("InstitutionBranchName", name));
        // The new branch's id is the third path segment of the page reached after creation.
        var branch = site.Url.Split('/', '?')[3];
        await Go("Ubah");
        await Set(("InstitutionBranchName", name + "B"));
        // Posting the institution form with no fields triggers the name requirement.
        Assert.Contains("Nama harus diisi", await site.Post("/Institution/EditInstitution"));
        Assert.Contains(name + " ", await Set(("Name", name)));
        Assert.Contains(name + "B<", site.Html);
        // The range message appears before any number of school years is given.
        Assert.Contains("1 sampai 20", await site.Post("/EducationalLevel/Create", ("Name", name)));
        for (var i = 0; i < 2; i++) await Set(("NumberOfSchoolYears", "3"));
        var level = site.Url.Split('/', '?')[3];
        // Adding a class level past three shows Kelas IV; reducing and then cancelling must leave
        // it out.
        Assert.Contains("Kelas IV:", await Go("Ubah", "Tambah Tingkat"));
        Assert.DoesNotContain("Kelas IV", await Go("Ubah", "Kurangi Tingkat", "Ubah", "Batal"));
        Assert.Contains("Nama harus diisi", await Set(("Name", ""), ("submit", "Tambah Tingkat")));
        await Set(("Name", name + "L"));
        await site.Post("/School/Create", ("Name", name), ("Address", "A"), ("InstitutionBranchId", branch), ("EducationalLevelId", level));
        await Go("Ubah");
        // Submit resends only hidden and text inputs, so the branch and level choices are absent
        // and must be given on the next save.
        Assert.Contains("Cabang harus diisi", await Set(("Address", "Jl. B")));
        Assert.Contains("Jl. B", await Set(("InstitutionBranchId", branch), ("EducationalLevelId", level)));
        // While the school exists, the branch can only be deactivated and the level can't be
        // deleted.
        Assert.Contains("dinonaktifkan", await Go("/Institution/DeleteInstitutionBranch/" + branch, "Nonaktifkan"));
        Assert.Contains("tidak dapat", await Go("/EducationalLevel/Delete/" + level, "Konfirmasi Hapus"));
        await site.Get("/School?Keyword=" + name);
        // The last href on the search page is taken as the school's link.
        Assert.Contains(name + " berhasil", await Go(site.Html.Split("href=\"")[^1].Split('"')[0], "Hapus", "Hapus"));
        Assert.Contains(name + "L berhasil", await Go("/EducationalLevel/Details/" + level, "Hapus Jenjang Pendidikan", "Konfirmasi Hapus"));
        Assert.Contains(name + "B berhasil", await Go("/Institution/DetailsInstitutionBranch/" + branch, "Hapus", "Hapus"));
        // The school made by NewYear has an education year, so it is only deactivated.
        Assert.Contains("dinonaktifkan", await Go("/School/Delete/" + Site.NewYear().School, "Nonaktifkan"));
    }
}
