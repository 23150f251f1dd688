/*
 * Fills the student information page: students from StudentService's search, every education year
 * with its school, and the enrollments with class groups in the chosen year.
 */
using ClassLibrary.Service.StudentInformationModule.Models;
using ClassLibrary.Service.StudentModule;

namespace ClassLibrary.Service.StudentInformationModule;

public class StudentInformationService
{
    public StudentInformationDataVM GetStudent(StudentInformationSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.Students = new StudentService().GetStudent(model).Students;
        model.EducationYears = db.EducationYears.Include(y => y.School).ToArray();
        model.Enrollments = db.Enrollments.Include(e => e.ClassGroup).Where(e => e.ClassGroup.EducationYearId == model.EducationYearId).ToArray();
        return model;
    }
}
