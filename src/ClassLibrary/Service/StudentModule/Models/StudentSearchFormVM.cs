/*
 * Form models for students: search and result list, detail buttons, create, edit and detail forms,
 * and the import upload.
 */
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.StudentModule.Models;

public class StudentSearchFormVM : BaseFormVM
{
    public string Keyword { get; set; }
}

public class StudentDataVM : StudentSearchFormVM
{
    public List<Student> Students { get; set; }
}

public enum SubmitDetail
{
    [Display(Name = "Ubah")] Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] SoftDelete
}

public class StudentCreateFormVM : BaseFormVM, IValidatableObject
{
    public int StudentId { get; set; }
    [Required(ErrorMessage = "Sekolah harus diisi")] public int? SchoolId { get; set; }
    [Required(ErrorMessage = "NIS harus diisi")] public string IdentificationNumber { get; set; }
    [Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }

    /// <summary>
    /// Queried on every read: active schools plus the student's current school, so an inactive
    /// school stays selectable while editing.
    /// </summary>
    public School[] Schools
    {
        get
        {
            using var db = new DatabaseContext();
            return db.Schools.Where(s => s.IsActive || s.SchoolId == SchoolId).OrderBy(s => s.Name).ToArray();
        }
    }

    public IEnumerable<ValidationResult> Validate(ValidationContext c)
    {
        using var db = new DatabaseContext();
        // An NIS must be unique within a school. Excluding StudentId lets a student keep its own
        // NIS, while a new student with id 0 is checked against all students.
        return db.Students.Any(s => s.SchoolId == SchoolId && s.IdentificationNumber == IdentificationNumber && s.StudentId != StudentId) ? [new("NIS sudah dipakai di sekolah ini")] : [];
    }
}

public class StudentEditFormVM : StudentCreateFormVM;

public class StudentDetailFormVM : StudentEditFormVM
{
    public string SchoolName;
    public bool IsActive, InUse;
}

public class StudentImportFormVM : BaseFormVM
{
    /// <summary>
    /// Import takes a single required uploaded file.
    /// </summary>
    [Required(ErrorMessage = "File harus diisi")] public System.Web.HttpPostedFileBase FileUpload { get; set; }
}
