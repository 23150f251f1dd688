using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.StudentModule.Models
{
    public class StudentSearchFormVM : BaseFormVM
    {
        /// <summary>Part of the NIS or the name.</summary>
        public string Keyword { get; set; }
    }

    public class StudentDataVM : StudentSearchFormVM
    {
        /// <summary>The students found, with their school.</summary>
        public List<Student> Students { get; set; } = new List<Student>();
    }

    public enum SubmitDetail
    {
        [Display(Name = "Ubah")] Edit,
        [Display(Name = "Hapus")] Delete,
        [Display(Name = "Nonaktifkan")] SoftDelete
    }

    public class StudentCreateFormVM : BaseFormVM, IValidatableObject
    {
        [Required(ErrorMessage = "Sekolah harus diisi")]
        public int? SchoolId { get; set; }

        [Required(ErrorMessage = "NIS harus diisi")]
        public string IdentificationNumber { get; set; }

        [Required(ErrorMessage = "Nama harus diisi")]
        public string Name { get; set; }

        public List<School> Schools
        {
            get
            {
                using (var db = new DatabaseContext())
                {
                    return db.Schools.Where(s => s.IsActive || s.SchoolId == SchoolId).OrderBy(s => s.Name).ToList();
                }
            }
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            int id = (this as StudentEditFormVM)?.StudentId ?? 0;
            using (var db = new DatabaseContext())
            {
                if (db.Students.Any(s => s.SchoolId == SchoolId && s.IdentificationNumber == IdentificationNumber && s.StudentId != id))
                {
                    yield return new ValidationResult("NIS sudah dipakai di sekolah ini");
                }
            }
        }
    }

    public class StudentEditFormVM : StudentCreateFormVM
    {
        public int StudentId { get; set; }
    }

    public class StudentDetailFormVM : BaseFormVM
    {
        [ScaffoldColumn(false)] public int StudentId { get; set; }
        [Display(Name = "NIS")] public string IdentificationNumber { get; set; }
        [Display(Name = "Nama")] public string Name { get; set; }
        [Display(Name = "Sekolah")] public string SchoolName { get; set; }
        [Display(Name = "Aktif")] public bool IsActive { get; set; }
        [ScaffoldColumn(false)] public bool InUse { get; set; }
    }

    public class StudentImportFormVM : BaseFormVM
    {
        [Required(ErrorMessage = "File harus diisi")]
        public HttpPostedFileBase FileUpload { get; set; }
    }
}
