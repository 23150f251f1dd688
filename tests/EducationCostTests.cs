/*
 * Takes an education cost through its whole life on fresh data from Site.NewYear: create with
 * validation, optional registration of an enrolled student, edit, deactivate, unregister and
 * finally delete.
 */
namespace Tests;

public class EducationCostTests
{
    [Fact]
    public async Task CostIsCreatedEditedRegisteredDeactivatedAndDeleted()
    {
        var (site, y) = (await Site.SignedIn(), Site.NewYear());
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        // Reloading with only a year fills the class level list (VIII among them) and shows the
        // name and amount errors.
        await site.Post("/EducationCost/Create", ("EducationYearId", y.Year + ""), ("Amount", "0"), ("submit", "Muat Ulang"));
        Assert.Contains("VIII</option>", site.Html);
        Assert.Contains("Nama harus diisi", site.Html);
        Assert.Contains("Jumlah harus lebih dari 0", site.Html);
        await site.Submit(site.Url, ("EducationYearId", y.Year + ""), ("ClassLevelId", y.Level + ""), ("Name", y.Nis), ("Amount", "5000"), ("IsOptional", "true"), ("submit", "Simpan"));
        // The saved cost's page path carries the id as its third segment; e.g.
        // "/EducationCost/Details/5?x" splits on '/' and '?' into "", "EducationCost", "Details",
        // "5", "x".
        string cost = site.Url.Split('/', '?')[3], manage = $"/EducationCostOptionalRegistration/ManageStudent/{cost}?Keyword={y.Nis}";
        Assert.Contains("ManageStudent/" + cost, await site.Get("/EducationCostOptionalRegistration?EducationYearId=" + y.Year));
        await site.Get(manage);
        Assert.Contains($"Siswa {y.Nis} ({y.Nis}) berhasil di-registrasikan", await site.Submit(manage, ("EducationCostOptionalStatus", "Register")));
        await site.Get("/EducationCost/Details/" + cost);
        await site.Submit(site.Url, ("submit", "Edit"));
        Assert.Contains("Data berhasil disimpan", await site.Submit(site.Url, ("Amount", "9000")));
        await site.Submit(site.Url, ("submit", "Hapus"));
        // A cost with a registered student is only deactivated, and the list still shows it with
        // the edited amount 9,000 and level VII.
        Assert.Contains("Data berhasil dinonaktifkan", await site.Submit(site.Url));
        Assert.Contains(y.Nis + "</a> 9,000 VII", await site.Get("/EducationCost?EducationYearId=" + y.Year));
        await site.Get(manage);
        Assert.Contains("dibatalkan registrasi", await site.Submit(manage, ("EducationCostOptionalStatus", "UnRegister")));
        await site.Get("/EducationCost/Delete/" + cost);
        // Once the registration is cancelled the cost is really deleted.
        Assert.Contains("Data berhasil dihapus", await site.Submit(site.Url));
    }
}
