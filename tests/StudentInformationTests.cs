namespace Tests;

public class StudentInformationTests
{
    [Fact]
    public async Task SearchShowsClassGroupInChosenYear()
    {
        var site = await Site.SignedIn();
        string nis = Site.Unique("N"), group = Site.Unique("K");
        var year = StudentTests.Enrol(await StudentTests.Create(site, StudentTests.School(Site.Unique("S")), nis), group);
        Assert.Contains(group, await site.Get($"/StudentInformation?EducationYearId={year}&Keyword={nis}"));
    }
}
