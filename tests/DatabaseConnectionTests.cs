using Npgsql;

namespace Tests;

[CollectionDefinition("Web.config", DisableParallelization = true)]
public class WebConfigCollection
{
}

[Collection("Web.config")]
public class DatabaseConnectionTests
{
    [Fact]
    public async Task VerifyThenSaveToWebConfig()
    {
        var site = new Site();
        await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", "salah"));
        Assert.Contains("Password database salah", site.Html);
        await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", new NpgsqlConnectionStringBuilder(Site.ConnectionString).Password));
        string path = AppContext.BaseDirectory + "../../../../src/WebApplication/Web.config", original = File.ReadAllText(path);
        await site.Submit("/DatabaseConnection/ChangeDbConnectionSave", ("Port", "5432"));
        string saved = File.ReadAllText(path);
        File.WriteAllText(path, original);
        Assert.Contains("berhasil disimpan", site.Html);
        Assert.NotEqual(original, saved);
        Assert.Contains("LicenseServerUrl", saved);
    }
}
