using ClassLibrary.Service.Models;
using ClassLibrary.Service.OverdueBillReportModule.Models;

namespace ClassLibrary.Service.BillAndPaymentInformationModule.Models;

public class BillAndPaymentInformationSearchFormVM : EducationYearSearchFormVM, IValidatableObject
{
    [Required(ErrorMessage = "NIS harus diisi")]
    public string IdentificationNumber { get; set; }

    public Student Student { get; set; }
    public List<BillVM> Bills { get; set; } = new();
    public List<Payment> Payments { get; set; } = new();

    public IEnumerable<object[]> Rows => Bills.Select(b => new object[] { b.EducationCostName, b.Amount, b.Paid, b.Remaining })
        .Prepend(new object[] { IdentificationNumber + " " + Student?.Name, "Jumlah", "Dibayar", "Sisa" })
        .Concat(Payments.Select(p => new object[] { "Pembayaran " + p.PaymentDate.ToString("dd-MM-yyyy"), p.PaymentDetails.Sum(d => d.Amount) }));

    public Student FindStudent()
    {
        using var db = new DatabaseContext();
        return db.Students.FirstOrDefault(s => s.IdentificationNumber == IdentificationNumber && db.EducationYears.Any(y => y.EducationYearId == EducationYearId && y.SchoolId == s.SchoolId));
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (FindStudent() == null)
        {
            yield return new ValidationResult("Siswa tidak ditemukan di sekolah tahun ajaran ini");
        }
    }
}
