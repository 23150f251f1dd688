using ClassLibrary.Service.StudentInformationModule.Models;
using ClassLibrary.Service.StudentModule;

namespace ClassLibrary.Service.StudentInformationModule;

public class StudentInformationService
{
    public StudentInformationDataVM GetStudent(StudentInformationSearchFormVM model)
    {
        using var db = new DatabaseContext();
        return new StudentInformationDataVM
        {
            Keyword = model.Keyword,
            EducationYearId = model.EducationYearId,
            EducationYears = db.EducationYears.Include(y => y.School).ToList(),
            Students = new StudentService().GetStudent(model).Students,
            Enrollments = db.Enrollments.Include(e => e.ClassGroup).Where(e => e.ClassGroup.EducationYearId == model.EducationYearId).ToList()
        };
    }
}
