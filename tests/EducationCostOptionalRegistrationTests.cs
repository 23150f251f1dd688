namespace Tests;

public class EducationCostOptionalRegistrationTests
{
    [Fact]
    public async Task RegisterTwoStudentsThenUnregisterOne()
    {
        var site = await Site.SignedIn();
        string name = Site.Unique("Pilihan"), year = EducationCostTests.Year(name), id = await EducationCostTests.Create(site, year, name, "true");
        Assert.Contains("ManageStudent/" + id, await site.Get("/EducationCostOptionalRegistration?EducationYearId=" + year));
        foreach (var (student, status) in new[] { ("A", "Register"), ("B", "Register"), ("A", "UnRegister") })
        {
            await site.Post("/EducationCostOptionalRegistration/ManageStudent/" + id, ("Student.StudentId", Site.Sql(@"SELECT ""StudentId"" FROM ""Students"" WHERE ""Name"" = @p0", name + student).ToString()),
                ("EducationCostOptionalStatus", status), ("SearchStudentFormVM.EducationCostId", id), ("SearchStudentFormVM.Keyword", name));
        }
        Assert.Contains(name + "A (A) dibatalkan registrasi", site.Html);
        Assert.Matches(name + "A\\s*<input[^>]*>\\s*<input[^>]*\"Register\"", site.Html);
        Assert.Matches(name + "B\\s*<input[^>]*>\\s*<input[^>]*\"UnRegister\"", site.Html);
    }
}
