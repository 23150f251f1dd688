namespace Tests;

public class ApplicationAccessTests
{
    [Fact]
    public async Task HomeWelcomesVisitorsAndSendsSignedInUsersToMenu()
    {
        var site = new Site();
        Assert.Contains("Selamat datang", await site.Get("/"));
        Assert.Contains("Kontak", await site.Get("/Home/Contact"));
        site = await Site.SignedIn();
        await site.Get("/");
        Assert.Equal("/Home/Menu", site.Url);
    }

    [Fact]
    public async Task LoginRefusesWrongPasswordAndEmptyFields()
    {
        var site = await Site.SignedIn(Site.AdminEmail, "wrong");
        Assert.Contains("Email atau password salah.", site.Html);
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", ""), ("Password", ""));
        Assert.Contains("Email harus diisi", site.Html);
        Assert.Contains("Password harus diisi", site.Html);
    }

    [Fact]
    public async Task LoginGoesToReturnUrlAndLogoutSignsOut()
    {
        var site = new Site();
        await site.Get("/Home/Menu");
        Assert.StartsWith("/ApplicationAccess/Login?ReturnUrl=", site.Url);
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", Site.AdminEmail), ("Password", Site.AdminPassword), ("ReturnUrl", "/Home/Contact"));
        Assert.Equal("/Home/Contact", site.Url);
        await site.Post("/ApplicationAccess/Logout", ("__RequestVerificationToken", site.Token()));
        await site.Get("/Home/Menu");
        Assert.StartsWith("/ApplicationAccess/Login", site.Url);
    }

    [Fact]
    public async Task MenuListsHeldModulesFilteredByKeyword()
    {
        var site = await Site.SignedIn();
        Assert.Contains("Kelola User", await site.Get("/Home/Menu"));
        await site.Get("/Home/Menu?Keyword=pembayaran");
        Assert.Contains("Pembatalan Pembayaran", site.Html);
        Assert.DoesNotContain("Kelola User", site.Html);
    }

    [Fact]
    public async Task UnknownUrlShowsNotFoundWithTheUrl()
    {
        var site = new Site();
        Assert.Contains("/no/such/page", await site.Get("/no/such/page"));
        Assert.StartsWith("/Error/NotFound", site.Url);
    }

    [Theory]
    [InlineData("DatabaseNotSupported", "Database tidak dapat dihubungi")]
    [InlineData("RemoteAccessDisallowed", "tidak diizinkan")]
    [InlineData("LicenseInvalid", "Lisensi aplikasi tidak valid")]
    [InlineData("FeatureNotSupported", "tidak didukung")]
    public async Task MessagePagesShowTheirMessage(string page, string message)
    {
        Assert.Contains(message, await new Site().Get("/ApplicationAccess/" + page));
    }
}
