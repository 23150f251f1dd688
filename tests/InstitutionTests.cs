namespace Tests;

public class InstitutionTests
{
    [Fact]
    public async Task FoundationJobs()
    {
        var (site, name) = (await Site.SignedIn(), Site.Unique("Y"));
        async Task<string> Go(params string[] steps)
        {
            foreach (var s in steps) await (s[0] == '/' ? site.Get(s) : site.Submit(site.Url, ("submit", s)));
            return site.Html;
        }
        await site.Post("/Institution/CreateInstitutionBranch", ("InstitutionBranchName", name));
        string branch = site.Url.Split('/', '?')[3];
        await Go("Ubah");
        await site.Submit(site.Url, ("InstitutionBranchName", name + "B"));
        Assert.Contains("Nama harus diisi", await site.Post("/Institution/EditInstitution"));
        Assert.Contains("<p>" + name, await site.Post("/Institution/EditInstitution", ("Name", name)));
        Assert.Contains(branch + "\">" + name + "B", site.Html);
        Assert.Contains("Jumlah tahun 1 sampai 20", await site.Post("/EducationalLevel/Create", ("NumberOfSchoolYears", "0")));
        await site.Post("/EducationalLevel/Create", ("Name", name), ("NumberOfSchoolYears", "3"));
        Assert.Contains("Kelas III: Kelas III", await site.Submit(site.Url, ("NumberOfSchoolYears", "3")));
        string level = site.Url.Split('/', '?')[3];
        Assert.Contains("Kelas IV: Kelas IV", await Go("Ubah", "Tambah Tingkat"));
        Assert.DoesNotContain("Kelas IV", await Go("Ubah", "Kurangi Tingkat"));
        await Go("Ubah", "Batal");
        await site.Submit(site.Url, ("Name", name + "L"));
        Assert.Contains("Cabang harus diisi", await site.Post("/School/Create"));
        await site.Post("/School/Create", ("Name", name), ("Address", "A"), ("InstitutionBranchId", branch), ("EducationalLevelId", level));
        await Go("Ubah");
        Assert.Contains("Jl. B", await site.Submit(site.Url, ("Address", "Jl. B"), ("InstitutionBranchId", branch), ("EducationalLevelId", level)));
        Assert.Contains("dinonaktifkan", await Go("/Institution/DeleteInstitutionBranch/" + branch, "Nonaktifkan"));
        Assert.Contains("tidak dapat dihapus", await Go("/EducationalLevel/Delete/" + level, "Konfirmasi Hapus"));
        await site.Get("/School?Keyword=" + name.ToUpper());
        Assert.Contains(name + " berhasil dihapus", await Go(site.Html.Split("href=\"")[^1].Split('"')[0], "Hapus", "Hapus"));
        Assert.Contains(name + "L berhasil dihapus", await Go("/EducationalLevel/Details/" + level, "Hapus Jenjang Pendidikan", "Konfirmasi Hapus"));
        Assert.Contains(name + "B berhasil dihapus", await Go("/Institution/DetailsInstitutionBranch/" + branch, "Hapus", "Hapus"));
        Assert.Contains("dinonaktifkan", await Go("/School/Delete/" + Site.NewYear().School, "Nonaktifkan"));
    }
}
