using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.OverdueBillReportModule.Models;

namespace ClassLibrary.Service.OverdueBillReportModule
{
    public class OverdueBillReportService
    {
        // validate: the form has not passed ModelState (a download).
        public OverdueBillReportSearchFromVM LoadReport(OverdueBillReportSearchFromVM model, bool validate)
        {
            if (validate && !Validator.TryValidateObject(model, new ValidationContext(model), null))
            {
                return model;
            }
            using (var db = new DatabaseContext())
            {
                model.Students = db.Students.Where(s => db.EducationYears.Any(y => y.EducationYearId == model.EducationYearId && y.SchoolId == s.SchoolId)).OrderBy(s => s.Name).ToList()
                    .Select(s => new OverdueStudentVM { Student = s, Overdue = BillVM.Load(db, s.StudentId, model.EducationYearId.Value).Where(b => b.IsOverdue).Sum(b => b.Remaining) })
                    .Where(s => s.Overdue > 0).ToList();
            }
            return model;
        }

        public MemoryStream DownlodReport(int? educationYearId)
        {
            var model = LoadReport(new OverdueBillReportSearchFromVM { EducationYearId = educationYearId }, true);
            var rows = model.Students.Select(s => new object[] { s.Student.IdentificationNumber, s.Student.Name, s.Overdue }).ToList();
            rows.Add(new object[] { "Total", "", model.Total });
            return rows.ToWorkbook("Tunggakan");
        }
    }
}
