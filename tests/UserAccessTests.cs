/*
 * One test takes a new user account through its whole life: it is created, a duplicate email is
 * rejected, it is found by keyword, its modules are edited and it signs in. Then it is deactivated
 * while a payment refers to it, and deleted once that payment is gone.
 */
namespace Tests;

public class UserAccessTests
{
    [Fact]
    public async Task CreateSearchEditUnauthorizedDeactivateDelete()
    {
        var admin = await Site.SignedIn();
        string email = Site.Unique("u") + "@x.id";
        await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "Budi"), ("Password", "rahasia"), ("IsActive", "true"), ("Modules", "Siswa"));
        // With a path-only URL such as /UserAccess/Edit/5?x, the split gives "", UserAccess, Edit,
        // 5, so index 3 is the id.
        string id = admin.Url.Split('/', '?')[3], delete = "/UserAccess/Delete/" + id;
        Assert.Contains("Email sudah dipakai", await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "B"), ("Password", "x")));
        Assert.DoesNotContain(Site.AdminEmail + "<", await admin.Get("/UserAccess?Keyword=" + email));
        Assert.Contains(email + "<", admin.Html);
        await admin.Get("/UserAccess/Edit/" + id);
        Assert.Contains("Aktivasi, Pembayaran", await admin.Submit("/UserAccess/Edit/" + id, ("Email", email), ("IsActive", "true"), ("Modules", "Payment")));
        Assert.Contains(Site.AdminEmail, await (await Site.SignedIn(email, "rahasia")).Get("/School"));
        // A payment row that refers to this user makes the delete page offer deactivation.
        Site.Add("Payments", "StudentId,UserId,PaymentDate,IsCancelled", Site.NewYear().Student, int.Parse(id), DateTime.Today, true);
        Assert.Contains("\"Nonaktifkan\"", await admin.Get(delete));
        await admin.Submit(delete, ("submit", "Nonaktifkan"));
        Assert.Contains("Email atau password salah.", (await Site.SignedIn(email, "rahasia")).Html);
        // With the payment row gone, the Hapus submit can remove the user outright.
        Site.Sql("DELETE FROM \"Payments\" WHERE \"UserId\" = @p0", int.Parse(id));
        Assert.DoesNotContain(email, await admin.Submit(delete, ("submit", "Hapus")));
    }
}
