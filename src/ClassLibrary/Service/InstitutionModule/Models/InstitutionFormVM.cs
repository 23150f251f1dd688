/*
 * Form models for the institution and its branches. The branch edit and detail forms add nothing
 * to the create form, so one shape serves all three. IsUsed is a plain field filled by the
 * service.
 */
namespace ClassLibrary.Service.InstitutionModule.Models;

public enum SubmitDetail { [Display(Name = "Ubah")] Edit, [Display(Name = "Hapus")] Delete, [Display(Name = "Nonaktifkan")] ForceDelete }

public class InstitutionEditFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }
    public InstitutionBranch[] InstitutionBranches;
}

public class InstitutionBranchCreateFormVM : Service.Models.BaseFormVM
{
    public int InstitutionBranchId { get; set; }
    [Required(ErrorMessage = "Nama cabang harus diisi")] public string InstitutionBranchName { get; set; }
    public bool IsUsed;
}

public class InstitutionBranchEditFormVM : InstitutionBranchCreateFormVM
{
}

public class InstitutionBranchDetailFormVM : InstitutionBranchEditFormVM
{
}
