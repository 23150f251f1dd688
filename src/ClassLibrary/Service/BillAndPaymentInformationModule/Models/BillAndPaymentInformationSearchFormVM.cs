/*
 * Search form for one student's bills: it reuses the education year of the overdue report form,
 * adds the student number, and fails validation unless a student with that number belongs to the
 * school of the chosen year.
 */
using ClassLibrary.Service.OverdueBillReportModule.Models;

namespace ClassLibrary.Service.BillAndPaymentInformationModule.Models;

public class BillAndPaymentInformationSearchFormVM : OverdueBillReportSearchFromVM, IValidatableObject
{
    [Required(ErrorMessage = "NIS harus diisi")]
    public string IdentificationNumber { get; set; }

    public Student FindStudent()
    {
        using var db = new DatabaseContext();
        // One query tests both the number and the school of the chosen year, so the same number in
        // another school is not matched.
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
