namespace ClassLibrary.Service.OverdueBillReportModule.Models;

public class OverdueBillReportSearchFromVM
{
    [Required(ErrorMessage = "Tahun ajaran harus diisi")]
    public int? EducationYearId { get; set; }

    public List<object[]> Rows { get; set; } = new();

    public Dictionary<int, string> EducationYears
    {
        get
        {
            using var db = new DatabaseContext();
            return db.EducationYears.Include(y => y.School).ToDictionary(y => y.EducationYearId, y => y.School.Name + " - " + y.Name);
        }
    }
}
