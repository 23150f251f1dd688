namespace Tests;

public class UserAccessTests
{
    [Fact]
    public async Task CreateSearchEditUnauthorizedDeactivateDelete()
    {
        var admin = await Site.SignedIn();
        string email = Site.Unique("u") + "@x.id";
        await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "Budi"), ("Password", "rahasia"), ("IsActive", "true"), ("Modules", "Siswa"));
        string id = admin.Url.Split('/', '?')[3], delete = "/UserAccess/Delete/" + id;
        Assert.NotEqual("rahasia", Site.Sql("SELECT \"Password\" FROM \"Users\" WHERE \"Email\" = @p0", email));
        await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "B"), ("Password", "x"));
        Assert.Contains("Email sudah dipakai", admin.Html);
        Assert.DoesNotContain(Site.AdminEmail + "<", await admin.Get("/UserAccess?Keyword=" + email));
        Assert.Contains(email + "<", admin.Html);
        await admin.Get("/UserAccess/Edit/" + id);
        await admin.Submit("/UserAccess/Edit/" + id, ("Email", email), ("IsActive", "true"), ("Modules", "Payment"));
        Assert.Contains("Modul: Aktivasi, Pembayaran", admin.Html);
        var user = await Site.SignedIn(email, "rahasia");
        await user.Get("/UserAccess");
        Assert.Contains(Site.AdminEmail, user.Html);
        int payment = Site.Add("Payments", "StudentId,UserId,PaymentDate,IsCancelled", Site.NewYear().Student, int.Parse(id), DateTime.Today, true);
        Assert.Contains("\"Nonaktifkan\"", await admin.Get(delete));
        await admin.Post(delete, ("UserId", id), ("submit", "Nonaktifkan"));
        Assert.Contains("Email atau password salah.", (await Site.SignedIn(email, "rahasia")).Html);
        Site.Sql("DELETE FROM \"Payments\" WHERE \"PaymentId\" = @p0", payment);
        await admin.Post(delete, ("UserId", id), ("submit", "Hapus"));
        Assert.DoesNotContain(email, admin.Html);
    }
}
