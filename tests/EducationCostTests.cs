namespace Tests;

public class EducationCostTests
{
    /// <summary>An active year whose school's level has class level name+"K", with students name+"A" and name+"B" enrolled.</summary>
    public static string Year(string name) => Site.Sql(@"WITH l AS (INSERT INTO ""EducationalLevels"" DEFAULT VALUES RETURNING *),
b AS (INSERT INTO ""InstitutionBranches"" (""InstitutionId"", ""IsActive"") SELECT ""InstitutionId"", true FROM ""Institutions"" RETURNING *),
s AS (INSERT INTO ""Schools"" (""InstitutionBranchId"", ""EducationalLevelId"", ""IsActive"") SELECT ""InstitutionBranchId"", ""EducationalLevelId"", true FROM b, l RETURNING *),
c AS (INSERT INTO ""ClassLevels"" (""EducationalLevelId"", ""ClassLevelOrder"", ""Name"") SELECT ""EducationalLevelId"", 1, @p0 || 'K' FROM l RETURNING *),
y AS (INSERT INTO ""EducationYears"" (""SchoolId"", ""IsActive"") SELECT ""SchoolId"", true FROM s RETURNING *),
g AS (INSERT INTO ""ClassGroups"" (""EducationYearId"", ""ClassLevelId"") SELECT ""EducationYearId"", ""ClassLevelId"" FROM y, c RETURNING *),
st AS (INSERT INTO ""Students"" (""IdentificationNumber"", ""Name"", ""SchoolId"", ""IsActive"") SELECT n, @p0 || n, ""SchoolId"", true FROM s, (VALUES ('A'), ('B')) v(n) RETURNING *),
e AS (INSERT INTO ""Enrollments"" (""StudentId"", ""ClassGroupId"") SELECT ""StudentId"", ""ClassGroupId"" FROM st, g)
SELECT ""EducationYearId"" FROM y", name).ToString();

    public static async Task<string> Create(Site site, string year, string name, string optional = "false")
    {
        await site.Post("/EducationCost/Create", ("EducationYearId", year), ("Name", name), ("Amount", "150000"), ("DueDate", "2030-07-15"), ("IsOptional", optional), ("submit", "Simpan"));
        return site.Url.Split('/', '?')[3];
    }

    [Fact]
    public async Task CreateAndEditRefusingZeroAmountOrEmptyName()
    {
        var site = await Site.SignedIn();
        string name = Site.Unique("Biaya"), year = Year(name);
        await site.Post("/EducationCost/Create", ("EducationYearId", year), ("Amount", "0"), ("submit", "Muat Ulang"));
        Assert.Contains(name + "K", site.Html);
        Assert.Contains("Nama harus diisi", site.Html);
        Assert.Contains("Jumlah harus lebih dari 0", site.Html);
        string id = await Create(site, year, name);
        Assert.Contains("Data berhasil disimpan", site.Html);
        await site.Post("/EducationCost/Edit/" + id, ("EducationCostId", id), ("Name", name + "Baru"), ("Amount", "90000"), ("DueDate", "2030-08-01"));
        Assert.Contains(name + "Baru</a> 90,000", await site.Get("/EducationCost?EducationYearId=" + year));
    }

    [Fact]
    public async Task DeleteRemovesUnusedAndDeactivatesPaidCost()
    {
        var site = await Site.SignedIn();
        string name = Site.Unique("Biaya"), year = Year(name), unused = await Create(site, year, "X" + name), paid = await Create(site, year, name);
        Site.Sql(@"WITH p AS (INSERT INTO ""Payments"" (""StudentId"", ""UserId"", ""PaymentDate"", ""IsCancelled"") SELECT ""StudentId"", 1, now(), false FROM ""Students"" WHERE ""Name"" = @p0 RETURNING *)
INSERT INTO ""PaymentDetails"" (""PaymentId"", ""EducationCostId"", ""Amount"") SELECT ""PaymentId"", @p1, 1000 FROM p", name + "A", int.Parse(paid));
        await site.Post("/EducationCost/Delete/" + unused, ("EducationCostId", unused));
        Assert.Contains("Data berhasil dihapus", site.Html);
        Assert.Contains("Nonaktifkan", await site.Get("/EducationCost/Delete/" + paid));
        await site.Post("/EducationCost/Delete/" + paid, ("EducationCostId", paid));
        Assert.Contains("Data berhasil dinonaktifkan", site.Html);
        await site.Get("/EducationCost?EducationYearId=" + year);
        Assert.DoesNotContain("X" + name, site.Html);
        Assert.Contains("nonaktif</li>", site.Html);
    }
}
