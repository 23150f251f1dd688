/*
 * Holds the report filter and table. Rows has a header, one row per student and a total.
 * EducationYears queries all years, inactive ones included, on every read.
 */
namespace ClassLibrary.Service.OverdueBillReportModule.Models;

public class OverdueBillReportSearchFromVM
{
    [Required(ErrorMessage = "Tahun ajaran harus diisi")]
    public int? EducationYearId { get; set; }

    public List<object[]> Rows { get; set; } = new();

    public Dictionary<int, string> EducationYears => EducationYearModule.Models.Choices.EducationYears(false);
}
