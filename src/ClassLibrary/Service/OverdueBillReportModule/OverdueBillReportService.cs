/*
 * Builds the overdue-bill report for one education year and exports it as an Excel workbook.
 */
using System.IO;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.OverdueBillReportModule.Models;

namespace ClassLibrary.Service.OverdueBillReportModule;

public class OverdueBillReportService
{
    public OverdueBillReportSearchFromVM LoadReport(OverdueBillReportSearchFromVM model, bool validate)
    {
        using var db = new DatabaseContext();
        // Takes the students of the chosen year's school, ordered by name. For each one it sums
        // the overdue Remaining values from BillVM.Load and drops students owing nothing. Example:
        // debts of 150000 and 50000 produce a Total row of 200000.
        var rows = db.Students.Where(s => db.EducationYears.Any(y => y.EducationYearId == model.EducationYearId && y.SchoolId == s.SchoolId)).OrderBy(s => s.Name).ToList()
            .Select(s => new object[] { s.IdentificationNumber, s.Name, BillVM.Load(db, s.StudentId, model.EducationYearId.Value).Where(b => b.IsOverdue).Sum(b => b.Remaining) }).Where(r => (decimal)r[2] > 0).ToList();
        model.Rows = rows.Prepend(new object[] { "NIS", "Nama", "Tunggakan" }).Append(new object[] { "Total", "", rows.Sum(r => (decimal)r[2]) }).ToList();
        return model;
    }

    /// <summary>
    /// Exports the same rows, header and total included, to a sheet named Tunggakan.
    /// </summary>
    public MemoryStream DownlodReport(int? educationYearId) => LoadReport(new() { EducationYearId = educationYearId }, true).Rows.ToWorkbook("Tunggakan");
}
