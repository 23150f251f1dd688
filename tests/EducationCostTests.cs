namespace Tests;

public class EducationCostTests
{
    public static int Cost(int year, string name) =>
        Site.Add("EducationCosts", "EducationYearId,Name,Amount,DueDate,IsOptional,IsActive", year, name, 1000m, DateTime.Today, true, true);

    [Fact]
    public async Task CreateEditDeleteAndDeactivateCosts()
    {
        var (site, y) = (await Site.SignedIn(), Site.NewYear());
        await site.Post("/EducationCost/Create", ("EducationYearId", y.Year + ""), ("Amount", "0"), ("submit", "Muat Ulang"));
        Assert.Contains("VIII</option>", site.Html);
        Assert.Contains("Nama harus diisi", site.Html);
        Assert.Contains("Jumlah harus lebih dari 0", site.Html);
        await site.Submit(site.Url, ("EducationYearId", y.Year + ""), ("ClassLevelId", y.Level + ""), ("Name", y.Nis), ("Amount", "5000"), ("IsOptional", "true"), ("submit", "Simpan"));
        Site.Add("EducationCostOptionalRegistrations", "EducationCostId,StudentId", int.Parse(site.Url.Split('/', '?')[3]), y.Student);
        await site.Submit(site.Url, ("submit", "Edit"));
        Assert.Contains("Data berhasil disimpan", await site.Submit(site.Url, ("Amount", "9000")));
        await site.Submit(site.Url, ("submit", "Hapus"));
        Assert.Contains("Data berhasil dinonaktifkan", await site.Submit(site.Url));
        await site.Get("/EducationCost/Delete/" + Cost(y.Year, "X" + y.Nis));
        Assert.Contains("Data berhasil dihapus", await site.Submit(site.Url));
        Assert.Contains(y.Nis + "</a> 9,000 VII", await site.Get("/EducationCost?EducationYearId=" + y.Year));
        Assert.DoesNotContain("X" + y.Nis, site.Html);
        Assert.Contains("nonaktif</p>", site.Html);
    }
}
