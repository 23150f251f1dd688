using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationYearModule;

namespace ClassLibrary.Service.ClassGroupModule.Models;

public class ClassGroupSearchFormVM
{
    public string Keyword { get; set; }
    public List<ClassGroup> ClassGroups { get; set; }
}

public class ClassGroupCreateFormVM
{
    [Required(ErrorMessage = "Tahun ajaran harus diisi")]
    public int? EducationYearId { get; set; }

    [Required(ErrorMessage = "Tingkat kelas harus diisi")]
    public int? ClassLevelId { get; set; }

    [Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    public Dictionary<int, string> EducationYears => Choices.EducationYears();
    public Dictionary<int, string> ClassLevels => Choices.ClassLevels();
}

public class ClassGroupEditFormVM
{
    [ScaffoldColumn(false)]
    public int ClassGroupId { get; set; }

    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }
}
