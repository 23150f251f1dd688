namespace Tests;

public class ClassGroupTests
{
    [Fact]
    public async Task CreateAndEditGroup()
    {
        var (_, level, year, _, _) = EducationYearTests.NewYear();
        var site = await Site.SignedIn();
        await site.Get("/ClassGroup/Create");
        await site.Post("/ClassGroup/Create", ("EducationYearId", year + ""), ("ClassLevelId", level + ""), ("Name", "VII-X"));
        Assert.Contains("Data berhasil disimpan", site.Html);
        var edit = site.Url.Replace("Details", "Edit").Split('?')[0];
        await site.Get(edit);
        var name = Site.Unique("VII-");
        await EducationYearTests.Submit(site, edit, ("Name", name));
        Assert.Contains("Data berhasil disimpan", site.Html);
        Assert.Contains(name + "</a>", await site.Get("/ClassGroup?Keyword=" + name));
    }
}
