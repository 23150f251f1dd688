using Npgsql;

namespace Tests;

[CollectionDefinition("Web.config", DisableParallelization = true)]
public class WebConfigCollection
{
}

/// <summary>Saving rewrites Web.config, which restarts the site: this runs alone, after the other tests.</summary>
[Collection("Web.config")]
public class DatabaseConnectionTests
{
    [Fact]
    public async Task VerifiedPasswordOpensConnectionFormWhichSavesWebConfig()
    {
        var db = new NpgsqlConnectionStringBuilder(Site.ConnectionString);
        var site = new Site();
        await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", "salah"));
        Assert.Contains("Password database salah", site.Html);
        await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", db.Password));
        Assert.Contains("value=\"" + db.Database + "\"", site.Html);
        string path = AppContext.BaseDirectory + "../../../../src/WebApplication/Web.config", original = File.ReadAllText(path);
        var before = File.GetLastWriteTimeUtc(path);
        await site.Post("/DatabaseConnection/ChangeDbConnectionSave", ("Server", db.Host), ("Port", db.Port.ToString()), ("Database", db.Database), ("UserName", db.Username), ("Password", db.Password));
        Assert.True(File.GetLastWriteTimeUtc(path) > before);
        Assert.Contains("LicenseServerUrl", File.ReadAllText(path));
        File.WriteAllText(path, original);
    }
}
