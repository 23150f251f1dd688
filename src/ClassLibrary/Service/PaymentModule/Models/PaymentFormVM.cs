/*
 * Form models for taking a payment. Each row pairs a bill with the amount to pay, and the form
 * revalidates posted rows against bills reloaded from the database.
 */
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentModule.Models;

public class StudentSearchFormVM : StudentModule.Models.StudentSearchFormVM;

public class BillDataVM
{
    public BillVM Bill { get; set; }
    public decimal? PaymentAmount { get; set; }
}

public class BillPaymentFormVM : BaseFormVM, IValidatableObject
{
    public int StudentId { get; set; }
    public Student Student { get; set; }
    public string ActionSubmitOption { get; set; }
    public List<BillDataVM> BillDataVMs { get; set; } = new();

    public List<BillVM> Bills()
    {
        using var db = new DatabaseContext();
        Student = db.Students.Find(StudentId);
        // Bills come from the education year of the latest enrollment by EnrollmentId. With no
        // enrollment, the year id falls back to 0. This method also sets Student.
        return BillVM.Load(db, StudentId, db.Enrollments.Where(e => e.StudentId == StudentId).OrderByDescending(e => e.EnrollmentId).Select(e => e.ClassGroup.EducationYearId).FirstOrDefault());
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        var bills = Bills();
        // Replaces each posted bill with the stored bill of the same cost id, so Remaining
        // reflects the database rather than posted values.
        BillDataVMs.ForEach(r => r.Bill = bills.FirstOrDefault(b => b.EducationCostId == r.Bill.EducationCostId) ?? r.Bill);
        if (!BillDataVMs.Any(r => r.PaymentAmount > 0))
        {
            yield return new ValidationResult("Jumlah bayar harus diisi");
        }
        // A null amount fails both comparisons and is skipped. Example: a Remaining of 300000
        // rejects an amount of 350000.
        foreach (var r in BillDataVMs.Where(r => r.PaymentAmount < 0 || r.PaymentAmount > r.Bill.Remaining))
        {
            yield return new ValidationResult($"Jumlah bayar {r.Bill.EducationCostName} tidak boleh negatif atau melebihi sisa tagihan.");
        }
    }
}
