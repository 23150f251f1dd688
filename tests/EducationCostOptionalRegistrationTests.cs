namespace Tests;

public class EducationCostOptionalRegistrationTests
{
    [Fact]
    public async Task ListSearchRegisterAndUnregister()
    {
        var (site, y) = (await Site.SignedIn(), Site.NewYear());
        int cost = EducationCostTests.Cost(y.Year, y.Nis);
        Site.Add("Enrollments", "StudentId,ClassGroupId", y.Student, y.Group);
        Assert.Contains("ManageStudent/" + cost, await site.Get("/EducationCostOptionalRegistration?EducationYearId=" + y.Year));
        string path = $"/EducationCostOptionalRegistration/ManageStudent/{cost}?Keyword={y.Nis}";
        Assert.Contains("value=\"Register\"", await site.Get(path));
        Assert.Contains($"Siswa {y.Nis} ({y.Nis}) berhasil di-registrasikan", await site.Submit(path, ("EducationCostOptionalStatus", "Register")));
        Assert.Contains("value=\"UnRegister\"", site.Html);
        Assert.Contains("dibatalkan registrasi", await site.Submit(path, ("EducationCostOptionalStatus", "UnRegister")));
    }
}
