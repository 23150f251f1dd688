using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.OverdueBillReportModule.Models;

namespace ClassLibrary.Service.BillAndPaymentInformationModule.Models
{
    public class BillAndPaymentInformationSearchFormVM : EducationYearSearchFormVM, IValidatableObject
    {
        [Required(ErrorMessage = "NIS harus diisi")]
        public string IdentificationNumber { get; set; }

        public Student Student { get; set; }
        public List<BillVM> Bills { get; set; } = new List<BillVM>();
        public List<Payment> Payments { get; set; } = new List<Payment>();

        public Student FindStudent(DatabaseContext db)
        {
            return db.Students.FirstOrDefault(s => s.IdentificationNumber == IdentificationNumber
                && db.EducationYears.Any(y => y.EducationYearId == EducationYearId && y.SchoolId == s.SchoolId));
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            using (var db = new DatabaseContext())
            {
                if (FindStudent(db) == null)
                {
                    yield return new ValidationResult("Siswa tidak ditemukan di sekolah tahun ajaran ini");
                }
            }
        }
    }
}
