using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationYearModule.Models;

public enum SubmitCreate { Lanjut, Simpan }

public enum SubmitDetail { [Display(Name = "Ubah")] Edit, [Display(Name = "Hapus")] Delete, [Display(Name = "Nonaktifkan")] NonActiveDelete }

public enum SubmitManageClassGroup { [Display(Name = "Tambah")] AddClassGroup, Simpan }

public class EducationYearSearchFormVM
{
    public List<EducationYear> EducationYears { get; set; }
}

public class EducationYearCreateFromVM : BaseFormVM, IValidatableObject
{
    [Required(ErrorMessage = "Sekolah harus diisi")]
    public int? SchoolId { get; set; }

    [Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    public Dictionary<int, string> Schools => Choices.Schools();
    public List<EducationYearCreateFromClassLevelCountVM> EducationYearCreateFromClassLevelCountVMs { get; set; } = new();

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        if (EducationYearCreateFromClassLevelCountVMs.Any(c => c.ClassGroupNames.Any(string.IsNullOrWhiteSpace)))
        {
            yield return new ValidationResult("Nama rombongan belajar harus diisi");
        }
    }
}

public class EducationYearCreateFromClassLevelCountVM
{
    public int ClassLevelId { get; set; }
    public string ClassLevelName { get; set; }

    [Range(0, 26, ErrorMessage = "Jumlah rombongan belajar 0 sampai 26")]
    public int ClassGroupCount { get; set; }

    public List<string> ClassGroupNames { get; set; } = new();
}

public class EducationYearEditFromVM
{
    [ScaffoldColumn(false)]
    public int EducationYearId { get; set; }

    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }
}

public class EducationYearDetailFromVM : BaseFormVM
{
    public int EducationYearId { get; set; }
    public EducationYear EducationYear { get; set; }
    public bool IsInUse { get; set; }
    public List<ClassLevel> ClassLevels { get; set; }
    public List<ClassGroup> ClassGroups { get; set; }
}

public class EducationYearManageClassGroupFromVM : BaseFormVM
{
    public int EducationYearId { get; set; }
    public int ClassLevelId { get; set; }
    public string ClassGroupName { get; set; }
    public List<EducationYearManageClassGroupFromDetailClassGroupVM> EducationYearManageClassGroupFromDetailClassGroupVMs { get; set; } = new();
}

public class EducationYearManageClassGroupFromDetailClassGroupVM
{
    public int ClassGroupId { get; set; }

    [Required(ErrorMessage = "Nama rombongan belajar harus diisi")]
    public string ClassGroupName { get; set; }

    public string ClassGroupNameOld { get; set; }
    public bool IsDeleteRequsted { get; set; }
}
