namespace Tests;

public class FoundationTests
{
    static string Id(Site site) => site.Url.Split('/', '?')[3];

    static int Branch() => Site.Add("InstitutionBranches", "InstitutionId,IsActive", 1, true);

    [Fact]
    public async Task InstitutionIsEditedAndBranchCreatedEditedDeleted()
    {
        var site = await Site.SignedIn();
        await site.Post("/Institution/EditInstitution", ("Name", ""));
        Assert.Contains("Nama harus diisi", site.Html);
        await site.Post("/Institution/EditInstitution", ("Name", "Yayasan Pendidikan"));
        Assert.Contains("<h2>Yayasan Pendidikan</h2>", site.Html);
        string name = Site.Unique("C");
        await site.Post("/Institution/CreateInstitutionBranch", ("InstitutionBranchName", name));
        await site.Post("/Institution/EditInstitutionBranch", ("InstitutionBranchId", Id(site)), ("InstitutionBranchName", name + "X"));
        await site.Submit("/Institution/DeleteInstitutionBranch", ("submit", "Hapus"));
        Assert.Contains(name + "X berhasil dihapus", site.Html);
    }

    [Fact]
    public async Task SchoolIsCreatedEditedFoundAndDeleted()
    {
        var site = await Site.SignedIn();
        await site.Post("/School/Create");
        Assert.Contains("Cabang harus diisi", site.Html);
        string name = Site.Unique("S"), branch = Branch() + "", level = Site.Add("EducationalLevels", "Name", "J") + "";
        await site.Post("/School/Create", ("Name", name), ("Address", "A"), ("InstitutionBranchId", branch), ("EducationalLevelId", level));
        string id = Id(site);
        await site.Post("/School/Edit", ("SchoolId", id), ("Name", name), ("Address", "Jl. B"), ("InstitutionBranchId", branch), ("EducationalLevelId", level));
        Assert.Contains("Jl. B", site.Html);
        Assert.Contains("/School/Details/" + id, await site.Get("/School?Keyword=" + name.ToUpper()));
        await site.Post("/School/Delete", ("SchoolId", id), ("submit", "Hapus"));
        Assert.Contains(name + " berhasil dihapus", site.Html);
    }

    [Fact]
    public async Task LevelIsCreatedWithNamedClassesGainsAndLosesOneAndIsDeleted()
    {
        var site = await Site.SignedIn();
        await site.Post("/EducationalLevel/Create", ("NumberOfSchoolYears", "0"));
        Assert.Contains("Jumlah tahun 1 sampai 20", site.Html);
        await site.Post("/EducationalLevel/Create", ("Name", "SMP"), ("NumberOfSchoolYears", "3"));
        await site.Submit("/EducationalLevel/Create", ("NumberOfSchoolYears", "3"), ("EducationalLevelCreateFormDetailClassLevelVMs[0].Name", "Kelas 7"));
        Assert.Contains("Kelas 7: Kelas I", site.Html);
        string id = Id(site);
        await site.Get("/EducationalLevel/Edit/" + id);
        await site.Submit("/EducationalLevel/Edit", ("submit", "Tambah Tingkat"));
        Assert.Contains("Kelas IV: Kelas IV", site.Html);
        await site.Get("/EducationalLevel/Edit/" + id);
        await site.Submit("/EducationalLevel/Edit", ("submit", "Kurangi Tingkat"));
        Assert.DoesNotContain("Kelas IV", site.Html);
        await site.Post("/EducationalLevel/Delete", ("EducationalLevelId", id), ("submit", "Konfirmasi Hapus"));
        Assert.Contains("SMP berhasil dihapus", site.Html);
    }

    [Fact]
    public async Task RecordsInUseAreDeactivatedOrKept()
    {
        var site = await Site.SignedIn();
        int branch = Branch(), level = Site.Add("EducationalLevels", "Name", "J");
        int school = Site.Add("Schools", "InstitutionBranchId,EducationalLevelId,IsActive", branch, level, true);
        Site.Add("EducationYears", "SchoolId,IsActive", school, true);
        Assert.Contains("Nonaktifkan", await site.Get("/School/Delete/" + school));
        await site.Post("/School/Delete", ("SchoolId", school + ""), ("submit", "Nonaktifkan"));
        await site.Post("/Institution/DeleteInstitutionBranch", ("InstitutionBranchId", branch + ""), ("submit", "Nonaktifkan"));
        await site.Post("/EducationalLevel/Delete", ("EducationalLevelId", level + ""), ("submit", "Konfirmasi Hapus"));
        Assert.Contains("tidak dapat dihapus", site.Html);
        Assert.Equal(false, Site.Sql("SELECT s.\"IsActive\" OR b.\"IsActive\" FROM \"Schools\" s JOIN \"InstitutionBranches\" b USING (\"InstitutionBranchId\") WHERE \"SchoolId\" = @p0", school));
    }
}
