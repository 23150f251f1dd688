using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationCostModule.Models;

public enum EducationCostSubmitEnum
{
    [Display(Name = "Simpan")] Save,
    [Display(Name = "Muat Ulang")] Reload,
    Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] Deactivate
}

public class EducationCostSearchFormVM : BaseFormVM
{
    public int? EducationYearId { get; set; }
    public Dictionary<int, string> EducationYears { get; set; }
    public List<EducationCost> EducationCosts { get; set; }
}

public abstract class EducationCostFormVM : BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    [Display(Name = "Jumlah"), Required(ErrorMessage = "Jumlah harus diisi"), Range(0.01, 1e15, ErrorMessage = "Jumlah harus lebih dari 0")]
    public decimal Amount { get; set; }

    [Display(Name = "Jatuh Tempo"), Required(ErrorMessage = "Jatuh tempo harus diisi"), DataType(DataType.Date)]
    [DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
    public DateTime DueDate { get; set; } = DateTime.Today;

    [Display(Name = "Biaya Pilihan")]
    public bool IsOptional { get; set; }
}

public class EducationCostCreateFormVM : EducationCostFormVM
{
    [ScaffoldColumn(false), Required(ErrorMessage = "Tahun ajaran harus diisi")]
    public int? EducationYearId { get; set; }

    [ScaffoldColumn(false)]
    public int? ClassLevelId { get; set; }

    public Dictionary<int, string> EducationYearList() => EducationCostService.EducationYears(true);

    public Dictionary<int, string> ClassLevelList() => EducationCostService.ClassLevels(EducationYearId);
}

public class EducationCostEditFormVM : EducationCostFormVM
{
    [ScaffoldColumn(false)]
    public int EducationCostId { get; set; }

    [ScaffoldColumn(false)]
    public bool IsUsed { get; set; }

    public bool IsDeletable() => !IsUsed;
}
