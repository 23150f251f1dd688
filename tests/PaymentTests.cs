/*
 * Pays part of a bill and prints the receipt, checks amount validation and date filters, then
 * cancels the payment and checks that it is reported as cancelled and the balance is restored.
 */
namespace Tests;

public class PaymentTests
{
    [Fact]
    public async Task PayCancelAndFind()
    {
        // Deconstructs NewYear's tuple by position; the school and class level are not needed
        // here.
        var (_, _, year, group, student, nis) = Site.NewYear();
        Site.Add("Enrollments", "StudentId,ClassGroupId", student, group);
        Site.Add("EducationCosts", "EducationYearId,Name,Amount,DueDate,IsOptional,IsActive", year, "SPP", 100000, DateTime.Today, false, true);
        var site = await Site.SignedIn();
        var bill = $"/Payment/BillingDetail/{student}";
        Assert.Contains(bill, await site.Get("/Payment?Keyword=" + nis));
        await site.Get(bill);
        // The first submit sets 40000 on the only bill row, and the second posts the returned form
        // again, after which the URL holds the payment id.
        await site.Submit(bill, ("BillDataVMs[0].PaymentAmount", "40000"));
        await site.Submit(bill);
        var id = site.Url.Split('/', '?')[3];
        Assert.Contains("Kasir: Administrator", site.Html);
        Assert.Contains("Total: 40000", await site.Get("/Payment/Print/" + id));
        Assert.DoesNotContain("Keluar", site.Html);
        // The 100000 cost minus the 40000 paid leaves 60000.
        Assert.Contains("sisa 60000", await site.Get(bill));
        foreach (var amount in new[] { "-1", "60001", "" })
        {
            // Negative amounts and amounts above the 60000 left give the same message, and an
            // empty amount is reported as required.
            Assert.Contains(amount == "" ? "harus diisi" : "tidak boleh negatif", await site.Submit(bill, ("BillDataVMs[0].PaymentAmount", amount)));
        }
        var info = "/PaymentInformation?Keyword=" + nis;
        Assert.Contains(": 40000 Sah", await site.Get(info + $"&StartDate={DateTime.Today:yyyy-MM-dd}"));
        // An end date before today excludes the payment.
        Assert.DoesNotContain("Sah<", await site.Get(info + "&EndDate=2020-01-01"));
        Assert.Contains($"Cancel?PaymentId={id}", await site.Get("/PaymentCancellation?Keyword=" + id));
        Assert.Contains("Alasan harus diisi", await site.Post($"/PaymentCancellation/Cancel?PaymentId={id}", ("Reason", "")));
        Assert.DoesNotContain($"={id}\"", await site.Post(site.Url, ("Reason", "Dobel")));
        // Cancelling restores the full 100000.
        Assert.Contains("sisa 100000", await site.Get(bill));
        Assert.Contains("40000 Dibatalkan", await site.Get(info));
        Assert.Contains($"{nis}: Dobel (Administrator", await site.Get("/PaymentCancellationInformation"));
    }
}
