/*
 * End-to-end tests against a running site through the Site client: public pages, the login
 * redirect and validation, module-based menu content, redirects after sign-in and sign-out, and
 * the fixed messages of the access error pages.
 */
namespace Tests;

public class ApplicationAccessTests
{
    [Fact]
    public async Task HomeLoginMenuAndLogout()
    {
        var site = new Site();
        Assert.Contains("Selamat datang", await site.Get("/"));
        Assert.Contains("Kontak", await site.Get("/Home/Contact"));
        await site.Get("/Home/Menu");
        // The menu needs sign-in, so the anonymous request ends on the login page with a
        // ReturnUrl.
        Assert.StartsWith("/ApplicationAccess/Login?ReturnUrl=", site.Url);
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", ""), ("Password", ""));
        Assert.Contains("Email harus diisi", site.Html);
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", Site.AdminEmail), ("Password", "salah"));
        Assert.Contains("Email atau password salah.", site.Html);
        // A local ReturnUrl is followed after sign-in, and its Keyword filters the menu, so
        // payment entries show and user management does not.
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", Site.AdminEmail), ("Password", Site.AdminPassword), ("ReturnUrl", "/Home/Menu?Keyword=pembayaran"));
        Assert.Contains("Pembatalan Pembayaran", site.Html);
        Assert.DoesNotContain("Kelola User", site.Html);
        await site.Get("/");
        // A signed-in visit to the home page is sent on to the menu.
        Assert.Equal("/Home/Menu", site.Url);
        await site.Post("/ApplicationAccess/Logout", ("__RequestVerificationToken", site.Token()));
        await site.Get("/Home/Menu");
        Assert.StartsWith("/ApplicationAccess/Login", site.Url);
        // An absolute ReturnUrl, even one naming this site, is not followed; sign-in lands on the
        // menu.
        await site.Post("/ApplicationAccess/Login", ("__RequestVerificationToken", site.Token()), ("Email", Site.AdminEmail), ("Password", Site.AdminPassword), ("ReturnUrl", Site.BaseUrl + "/Home/Contact"));
        Assert.Equal("/Home/Menu", site.Url);
    }

    /// <summary>
    /// Each row pairs a page with text it must contain; an unknown path is expected to echo the
    /// path back.
    /// </summary>
    [Theory]
    [InlineData("/no/such/page", "/no/such/page")]
    [InlineData("/ApplicationAccess/DatabaseNotSupported", "Database tidak dapat dihubungi")]
    [InlineData("/ApplicationAccess/RemoteAccessDisallowed", "tidak diizinkan")]
    [InlineData("/ApplicationAccess/LicenseInvalid", "Lisensi aplikasi tidak valid")]
    [InlineData("/ApplicationAccess/FeatureNotSupported", "tidak didukung")]
    public async Task PagesShowTheirMessage(string page, string message)
    {
        Assert.Contains(message, await new Site().Get(page));
    }
}
