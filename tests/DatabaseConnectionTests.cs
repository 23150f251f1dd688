/*
 * Drives the activation and database connection screens. Saving a connection rewrites the web
 * application's Web.config on disk, so the test restores the file's text, and its collection turns
 * off parallel runs.
 */
using Npgsql;

namespace Tests;

/// <summary>
/// Tests in this collection run one at a time because they edit the shared Web.config.
/// </summary>
[CollectionDefinition("Web.config", DisableParallelization = true)]
public class WebConfigCollection
{
}

[Collection("Web.config")]
public class DatabaseConnectionTests
{
    [Fact]
    public async Task ActivationRefusedThenConnectionSaved()
    {
        var site = await Site.SignedIn();
        Assert.Contains("field-validation-error\">Device id harus diisi.", await site.Post("/Activation", ("SerialNumber", "SN-1"), ("DeviceId", "")));
        Assert.Contains("Serial number tidak terdaftar.", await site.Post("/Activation/Save", ("SerialNumber", "SN-1"), ("DeviceId", "pc"), ("LicenseLevel", "Basic")));
        Assert.Contains("Aplikasi belum diaktivasi.", await site.Get("/Activation/Details"));
        Assert.Contains("Password database salah", await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", "x")));
        // The correct database password, read from the test connection string, unlocks the
        // connection form.
        await site.Post("/DatabaseConnection/ChangeDbConnection", ("Password", new NpgsqlConnectionStringBuilder(Site.ConnectionString).Password));
        string path = AppContext.BaseDirectory + "../../../../src/WebApplication/Web.config", original = File.ReadAllText(path);
        Assert.Contains("berhasil disimpan", await site.Submit("/DatabaseConnection/ChangeDbConnectionSave", ("Server", "localhost"), ("Port", "5432")));
        string saved = File.ReadAllText(path);
        // The file is written back before the final assertion, so a failure of that assertion
        // still leaves it as it was.
        File.WriteAllText(path, original);
        // (?s) lets .* cross lines: the new host must appear somewhere after the LicenseServerUrl
        // setting.
        Assert.Matches("LicenseServerUrl(?s).*Host=localhost", saved);
    }
}
