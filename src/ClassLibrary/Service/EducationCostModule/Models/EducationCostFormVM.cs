/*
 * Form models for education costs: the search form holds the year, its choices and results, with
 * OptionalOnly for subclasses to override. The edit form carries the editable fields with
 * validation rules and a usage flag, and the create form adds the year and an optional class
 * level.
 */
namespace ClassLibrary.Service.EducationCostModule.Models;

public class EducationCostSearchFormVM
{
    public int? EducationYearId { get; set; }
    public Dictionary<int, string> EducationYears;
    public List<EducationCost> EducationCosts;
    /// <summary>
    /// The optional registration search overrides this to true.
    /// </summary>
    public virtual bool OptionalOnly => false;
}

public class EducationCostEditFormVM
{
    [ScaffoldColumn(false)] public int EducationCostId { get; set; }
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }
    /// <summary>
    /// Accepts 0.01 up to 1e15, so zero and negative amounts fail.
    /// </summary>
    [Display(Name = "Jumlah"), Required(ErrorMessage = "Jumlah harus diisi"), Range(0.01, 1e15, ErrorMessage = "Jumlah harus lebih dari 0")]
    public decimal Amount { get; set; }
    [Display(Name = "Jatuh Tempo"), Required(ErrorMessage = "Jatuh tempo harus diisi"), DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
    public DateTime DueDate { get; set; } = DateTime.Today;
    [Display(Name = "Biaya Pilihan")] public bool IsOptional { get; set; }
    /// <summary>
    /// Set by LoadEditForm and DeleteEducationCost from the database.
    /// </summary>
    public bool IsUsed;

    public bool IsDeletable() => !IsUsed;
}

public class EducationCostCreateFormVM : EducationCostEditFormVM
{
    [ScaffoldColumn(false), Required(ErrorMessage = "Tahun ajaran harus diisi")] public int? EducationYearId { get; set; }
    /// <summary>
    /// Null makes the cost apply to every class level of the year.
    /// </summary>
    [ScaffoldColumn(false)] public int? ClassLevelId { get; set; }

    public Dictionary<int, string> ClassLevelList()
    {
        using var db = new DatabaseContext();
        // Class levels of the educational level of the chosen year's school, in ClassLevelOrder;
        // empty when the year is unset or unknown.
        return db.EducationYears.Where(y => y.EducationYearId == EducationYearId).SelectMany(y => y.School.EducationalLevel.ClassLevels)
            .OrderBy(l => l.ClassLevelOrder).ToDictionary(l => l.ClassLevelId, l => l.Name);
    }
}
