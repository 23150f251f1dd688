using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.OverdueBillReportModule.Models
{
    public class EducationYearSearchFormVM : BaseFormVM
    {
        [Required(ErrorMessage = "Tahun ajaran harus diisi")]
        public int? EducationYearId { get; set; }

        public Dictionary<int, string> EducationYears
        {
            get
            {
                using (var db = new DatabaseContext())
                {
                    return db.EducationYears.Include(y => y.School).ToDictionary(y => y.EducationYearId, y => y.School.Name + " - " + y.Name);
                }
            }
        }
    }

    public class OverdueBillReportSearchFromVM : EducationYearSearchFormVM
    {
        public List<OverdueStudentVM> Students { get; set; } = new List<OverdueStudentVM>();
        public decimal Total => Students.Sum(s => s.Overdue);
    }

    public class OverdueStudentVM
    {
        public Student Student { get; set; }
        public decimal Overdue { get; set; }
    }
}
