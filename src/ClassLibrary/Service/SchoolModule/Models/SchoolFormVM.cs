/*
 * Form models for schools. The create form fills its branch and level choices in its constructor,
 * so every instance runs two queries. That includes instances built by model binding or by the
 * service, and the edit and detail forms inherit it.
 */
namespace ClassLibrary.Service.SchoolModule.Models;

public enum SubmitDetail { [Display(Name = "Ubah")] Edit, [Display(Name = "Hapus")] Delete, [Display(Name = "Nonaktifkan")] ForceDelete }

/// <summary>
/// Deactivate is the default value, returned when a used school is only deactivated.
/// </summary>
public enum DeleteInfoAction { Deactivate, DeleteSchool }

public class SchoolSearchFormVM
{
    public string Keyword { get; set; }
    public School[] Schools;
}

public class SchoolCreateFormVM : Service.Models.BaseFormVM
{
    public int SchoolId { get; set; }
    [Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }
    [Required(ErrorMessage = "Alamat harus diisi")] public string Address { get; set; }
    [Required(ErrorMessage = "Cabang harus diisi")] public int? InstitutionBranchId { get; set; }
    [Required(ErrorMessage = "Jenjang pendidikan harus diisi")] public int? EducationalLevelId { get; set; }
    public InstitutionBranch[] InstitutionBranches;
    public EducationalLevel[] EducationalLevels;

    /// <summary>
    /// Only active branches are offered, but every educational level is.
    /// </summary>
    public SchoolCreateFormVM()
    {
        using var db = new DatabaseContext();
        InstitutionBranches = db.InstitutionBranches.Where(b => b.IsActive).ToArray();
        EducationalLevels = db.EducationalLevels.ToArray();
    }
}

public class SchoolEditFormVM : SchoolCreateFormVM
{
}

public class SchoolDetailFormVM : SchoolEditFormVM
{
    public School School;
    public bool IsUsed;
}
