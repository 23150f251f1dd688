using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentModule.Models
{
    public class StudentSearchFormVM : StudentModule.Models.StudentDataVM
    {
    }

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
        public List<BillDataVM> BillDataVMs { get; set; } = new List<BillDataVM>();

        /// <summary>The bills of the year of the latest enrolment.</summary>
        public static List<BillVM> LoadBills(int studentId)
        {
            using (var db = new DatabaseContext())
            {
                return BillVM.Load(db, studentId, db.Enrollments.Where(e => e.StudentId == studentId).OrderByDescending(e => e.EnrollmentId).Select(e => e.ClassGroup.EducationYearId).FirstOrDefault());
            }
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var bills = LoadBills(StudentId);
            if (!BillDataVMs.Any(b => b.PaymentAmount > 0))
            {
                yield return new ValidationResult("Jumlah bayar harus diisi");
            }
            foreach (var row in BillDataVMs.Where(b => b.PaymentAmount < 0 || b.PaymentAmount > (bills.FirstOrDefault(bill => bill.EducationCostId == b.Bill.EducationCostId)?.Remaining ?? 0)))
            {
                yield return new ValidationResult("Jumlah bayar " + row.Bill.EducationCostName + " tidak boleh negatif atau melebihi sisa tagihan.");
            }
        }
    }
}
