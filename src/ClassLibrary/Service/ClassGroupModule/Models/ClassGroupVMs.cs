/*
 * Form models for class groups: the search carries a keyword and its results, and the create form
 * adds the year and class level to the shared name form.
 */
using ClassLibrary.Service.EducationYearModule.Models;

namespace ClassLibrary.Service.ClassGroupModule.Models;

public class ClassGroupSearchFormVM
{
    public string Keyword { get; set; }
    public List<ClassGroup> ClassGroups;
}

public class ClassGroupEditFormVM : NameFormVM;

public class ClassGroupCreateFormVM : NameFormVM
{
    [Required(ErrorMessage = "Tahun ajaran harus diisi")] public int? EducationYearId { get; set; }
    [Required(ErrorMessage = "Tingkat kelas harus diisi")] public int? ClassLevelId { get; set; }
}
