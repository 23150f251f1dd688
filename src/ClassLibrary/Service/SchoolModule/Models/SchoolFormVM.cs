using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.SchoolModule.Models;

public enum SubmitDetail
{
    [Display(Name = "Ubah")] Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] ForceDelete
}

public enum DeleteInfoAction
{
    DeleteSchool,
    Deactivate
}

public class SchoolSearchFormVM : BaseFormVM
{
    public string Keyword { get; set; }
    public List<School> Schools { get; set; }
}

public class SchoolCreateFormVM : BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    [Display(Name = "Alamat"), Required(ErrorMessage = "Alamat harus diisi")]
    public string Address { get; set; }

    [ScaffoldColumn(false), Required(ErrorMessage = "Cabang harus diisi")]
    public int? InstitutionBranchId { get; set; }

    [ScaffoldColumn(false), Required(ErrorMessage = "Jenjang pendidikan harus diisi")]
    public int? EducationalLevelId { get; set; }

    public List<InstitutionBranch> InstitutionBranches
    {
        get
        {
            using var db = new DatabaseContext();
            return db.InstitutionBranches.Where(b => b.IsActive).ToList();
        }
    }

    public List<EducationalLevel> EducationalLevels
    {
        get
        {
            using var db = new DatabaseContext();
            return db.EducationalLevels.ToList();
        }
    }
}

public class SchoolEditFormVM : SchoolCreateFormVM
{
    [ScaffoldColumn(false)] public int SchoolId { get; set; }
}

public class SchoolDetailFormVM : SchoolEditFormVM
{
    public School School { get; set; }
    [ScaffoldColumn(false)] public bool IsUsed { get; set; }
}
