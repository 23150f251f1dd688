using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.StudentModule.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.StudentModule
{
    public class StudentService
    {
        /// <summary>Students whose NIS or name holds the keyword.</summary>
        public StudentDataVM GetStudent(StudentSearchFormVM model)
        {
            string keyword = (model.Keyword ?? "").ToLower();
            using (var db = new DatabaseContext())
            {
                return new StudentDataVM
                {
                    Keyword = model.Keyword,
                    Students = db.Students.Include(s => s.School)
                        .Where(s => s.IdentificationNumber.ToLower().Contains(keyword) || s.Name.ToLower().Contains(keyword))
                        .OrderBy(s => s.Name).Take(100).ToList()
                };
            }
        }
    }
}
