using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.InstitutionModule.Models;

public enum SubmitDetail
{
    [Display(Name = "Ubah")] Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] ForceDelete
}

public class InstitutionEditFormVM : BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    public List<InstitutionBranch> InstitutionBranches { get; set; }
}

public class InstitutionBranchCreateFormVM : BaseFormVM
{
    [Display(Name = "Nama Cabang"), Required(ErrorMessage = "Nama cabang harus diisi")]
    public string InstitutionBranchName { get; set; }
}

public class InstitutionBranchEditFormVM : InstitutionBranchCreateFormVM
{
    [ScaffoldColumn(false)] public int InstitutionBranchId { get; set; }
}

public class InstitutionBranchDetailFormVM : InstitutionBranchEditFormVM
{
    [ScaffoldColumn(false)] public bool IsUsed { get; set; }
}
