namespace Tests;

public class UserAccessTests
{
    private static async Task<(Site Admin, string Email, string Id)> Create(string module)
    {
        var admin = await Site.SignedIn();
        string email = Site.Unique("user") + "@sekolah.local";
        await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "Budi"), ("Password", "rahasia"), ("IsActive", "true"), ("Modules", module));
        return (admin, email, admin.Url.Split('/', '?')[3]);
    }

    [Fact]
    public async Task CreateRefusesTakenEmailAndUserSeesWhoHoldsOtherModule()
    {
        var (admin, email, _) = await Create("Siswa");
        Assert.Contains("Modul: Aktivasi, Siswa", admin.Html);
        await admin.Post("/UserAccess/Create", ("Email", email), ("Name", "Budi"), ("Password", "x"));
        Assert.Contains("Email sudah dipakai", admin.Html);
        var user = await Site.SignedIn(email, "rahasia");
        await user.Get("/UserAccess");
        Assert.StartsWith("/ApplicationAccess/Unauthorized", user.Url);
        Assert.Contains(Site.AdminEmail, user.Html);
    }

    [Fact]
    public async Task EditChangesModulesAndPassword()
    {
        var (admin, email, id) = await Create("Siswa");
        await admin.Post("/UserAccess/Edit/" + id, ("UserId", id), ("Email", email), ("Name", "Budi"), ("IsActive", "true"), ("Password", "baru"), ("Modules", "Payment"));
        Assert.Contains("Modul: Aktivasi, Pembayaran", admin.Html);
        Assert.Equal("/Home/Menu", (await Site.SignedIn(email, "baru")).Url);
    }

    [Fact]
    public async Task DeleteRemovesUserWithoutPaymentsElseDeactivates()
    {
        var (admin, email, id) = await Create("Siswa");
        await admin.Post("/UserAccess/Delete/" + id, ("UserId", id), ("submit", "Hapus"));
        Assert.DoesNotContain(">" + email + "<", admin.Html);
        (admin, email, id) = await Create("Payment");
        Site.Sql(@"WITH b AS (INSERT INTO ""InstitutionBranches"" (""InstitutionId"", ""IsActive"") VALUES (0, false) RETURNING *), l AS (INSERT INTO ""EducationalLevels"" DEFAULT VALUES RETURNING *),
            s AS (INSERT INTO ""Schools"" (""InstitutionBranchId"", ""EducationalLevelId"", ""IsActive"") SELECT ""InstitutionBranchId"", ""EducationalLevelId"", false FROM b, l RETURNING *),
            t AS (INSERT INTO ""Students"" (""SchoolId"", ""IsActive"") SELECT ""SchoolId"", false FROM s RETURNING *)
            INSERT INTO ""Payments"" (""StudentId"", ""UserId"", ""PaymentDate"", ""IsCancelled"") SELECT ""StudentId"", @p0, now(), true FROM t", int.Parse(id));
        Assert.Contains("value=\"Nonaktifkan\"", await admin.Get("/UserAccess/Delete/" + id));
        await admin.Post("/UserAccess/Delete/" + id, ("UserId", id), ("submit", "Nonaktifkan"));
        Assert.Contains("Data berhasil dinonaktifkan", admin.Html);
        Assert.Contains("Email atau password salah.", (await Site.SignedIn(email, "rahasia")).Html);
    }
}
