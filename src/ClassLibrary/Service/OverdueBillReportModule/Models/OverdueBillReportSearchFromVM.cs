namespace ClassLibrary.Service.OverdueBillReportModule.Models;

public class EducationYearSearchFormVM
{
    [Required(ErrorMessage = "Tahun ajaran harus diisi")]
    public int? EducationYearId { get; set; }

    public Dictionary<int, string> EducationYears
    {
        get
        {
            using var db = new DatabaseContext();
            return db.EducationYears.Include(y => y.School).ToDictionary(y => y.EducationYearId, y => y.School.Name + " - " + y.Name);
        }
    }
}

public class OverdueBillReportSearchFromVM : EducationYearSearchFormVM
{
    public List<(Student Student, decimal Overdue)> Students { get; set; } = new();

    public IEnumerable<object[]> Rows => Students.Select(s => new object[] { s.Student.IdentificationNumber, s.Student.Name, s.Overdue })
        .Prepend(new object[] { "NIS", "Nama", "Tunggakan" }).Append(new object[] { "Total", "", Students.Sum(s => s.Overdue) });
}
