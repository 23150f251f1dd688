namespace Tests;

public class InstitutionTests
{
    static (string Branch, string Level) InUse()
    {
        int branch = Site.Add("InstitutionBranches", "InstitutionId,IsActive", 1, true), level = Site.Add("EducationalLevels", "Name", "J");
        Site.Add("Schools", "InstitutionBranchId,EducationalLevelId,IsActive", branch, level, true);
        return (branch + "", level + "");
    }

    static async Task<string> Press(Site site, params string[] buttons)
    {
        foreach (var button in buttons)
        {
            await site.Submit(site.Url, ("submit", button));
        }
        return site.Html;
    }

    [Fact]
    public async Task InstitutionIsEditedAndListsItsBranches()
    {
        var site = await Site.SignedIn();
        Assert.Contains("Nama harus diisi", await site.Post("/Institution/EditInstitution", ("Name", "")));
        string branch = InUse().Branch;
        Assert.Contains("<h2>Yayasan</h2>", await site.Post("/Institution/EditInstitution", ("Name", "Yayasan")));
        Assert.Contains("DetailsInstitutionBranch/" + branch, site.Html);
    }

    [Fact]
    public async Task BranchIsCreatedEditedAndDeletedOrDeactivated()
    {
        var site = await Site.SignedIn();
        string name = Site.Unique("C");
        await site.Post("/Institution/CreateInstitutionBranch", ("InstitutionBranchName", name));
        await Press(site, "Ubah");
        await site.Submit(site.Url, ("InstitutionBranchName", name + "X"));
        Assert.Contains(name + "X berhasil dihapus", await Press(site, "Hapus", "Hapus"));
        Assert.Contains("Nonaktifkan", await site.Get("/Institution/DeleteInstitutionBranch/" + InUse().Branch));
        Assert.Contains("dinonaktifkan", await Press(site, "Nonaktifkan"));
    }

    [Fact]
    public async Task SchoolIsCreatedEditedFoundAndDeletedOrDeactivated()
    {
        var site = await Site.SignedIn();
        Assert.Contains("Cabang harus diisi", await site.Post("/School/Create"));
        var (branch, level) = InUse();
        string name = Site.Unique("S");
        await site.Post("/School/Create", ("Name", name), ("Address", "A"), ("InstitutionBranchId", branch), ("EducationalLevelId", level));
        await Press(site, "Ubah");
        Assert.Contains("Jl. B", await site.Submit(site.Url, ("Address", "Jl. B"), ("InstitutionBranchId", branch), ("EducationalLevelId", level)));
        await site.Get("/School?Keyword=" + name.ToUpper());
        await site.Get(site.Html.Split("href=\"")[^1].Split('"')[0]);
        Assert.Contains(name + " berhasil dihapus", await Press(site, "Hapus", "Hapus"));
        Assert.Contains("Nonaktifkan", await site.Get("/School/Delete/" + Site.NewYear().School));
        Assert.Contains("dinonaktifkan", await Press(site, "Nonaktifkan"));
    }

    [Fact]
    public async Task LevelIsCreatedInTwoStepsEditedAndDeletedOrRefused()
    {
        var site = await Site.SignedIn();
        Assert.Contains("Jumlah tahun 1 sampai 20", await site.Post("/EducationalLevel/Create", ("NumberOfSchoolYears", "0")));
        string name = Site.Unique("L");
        await site.Post("/EducationalLevel/Create", ("Name", name), ("NumberOfSchoolYears", "3"));
        Assert.Contains("Kelas 7: Kelas I", await site.Submit(site.Url, ("NumberOfSchoolYears", "3"), ("EducationalLevelCreateFormDetailClassLevelVMs[0].Name", "Kelas 7")));
        Assert.Contains("Kelas IV: Kelas IV", await Press(site, "Ubah", "Tambah Tingkat"));
        Assert.DoesNotContain("Kelas IV", await Press(site, "Ubah", "Kurangi Tingkat"));
        Assert.Contains("Kelas III", await Press(site, "Ubah", "Batal"));
        await site.Submit(site.Url, ("Name", name + "X"));
        Assert.Contains(name + "X berhasil dihapus", await Press(site, "Hapus Jenjang Pendidikan", "Konfirmasi Hapus"));
        Assert.Contains("tidak dapat dihapus", await site.Post("/EducationalLevel/Delete", ("EducationalLevelId", InUse().Level), ("submit", "Konfirmasi Hapus")));
    }
}
