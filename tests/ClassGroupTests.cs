namespace Tests;

public class ClassGroupTests
{
    [Fact]
    public async Task CreateShowsDetailsThenEditRenamesAndListFindsIt()
    {
        var y = Site.NewYear();
        var site = await Site.SignedIn();
        await site.Post("/ClassGroup/Create", ("EducationYearId", y.Year + ""), ("ClassLevelId", y.Level + ""), ("Name", "VII-X"));
        Assert.Contains("Data berhasil disimpan", site.Html);
        await site.Get(site.Html.Split('"').First(s => s.Contains("/Edit/")));
        var name = Site.Unique("VII-");
        await site.Submit(site.Url, ("Name", name));
        Assert.Contains(name + "</a>", await site.Get("/ClassGroup?Keyword=" + name));
    }
}
