/*
 * Registers and unregisters students for optional education costs, reusing the cost listing it
 * inherits. The student search lists active students enrolled in the cost's year, at the cost's
 * class level when it has one, and returns the ids already registered so each row can show its
 * state.
 */
using ClassLibrary.Service.EducationCostModule;
using ClassLibrary.Service.EducationCostOptionalRegistrationModule.Models;

namespace ClassLibrary.Service.EducationCostOptionalRegistrationModule;

public class EducationCostOptionalRegistrationService : EducationCostService
{
    public EducationCostOptionalSearchStudentFormVM LoadSearchStudentForm(EducationCostOptionalSearchStudentFormVM model)
    {
        using var db = new DatabaseContext();
        var cost = model.EducationCost = db.EducationCosts.Find(model.EducationCostId);
        // cost.ClassLevelId ?? the group's level makes the level test pass for costs with no class
        // level. The keyword match is a case-insensitive contains, and a null keyword matches all.
        // Distinct drops repeats when a student has more than one matching enrollment.
        model.Students = db.Enrollments.Where(e => e.ClassGroup.EducationYearId == cost.EducationYearId && (cost.ClassLevelId ?? e.ClassGroup.ClassLevelId) == e.ClassGroup.ClassLevelId
                && e.Student.IsActive && (e.Student.IdentificationNumber + " " + e.Student.Name).ToLower().Contains((model.Keyword ?? "").ToLower()))
            .Select(e => e.Student).Distinct().OrderBy(s => s.Name).ToList();
        model.RegisteredIds = db.EducationCostOptionalRegistrations.Where(r => r.EducationCostId == model.EducationCostId).Select(r => r.StudentId).ToList();
        return model;
    }

    public void registration(EducationCostOptionalRegisterUnRegisterFormVM model)
    {
        using var db = new DatabaseContext();
        // Reloads the student by the posted id.
        model.Student = db.Students.Find(model.Student.StudentId);
        // Points the nested search form at the same cost.
        model.SearchStudentFormVM.EducationCostId = model.EducationCostId;
        // Existing rows go first, so Register leaves exactly one row and UnRegister none, whatever
        // the prior state.
        db.RemoveRange(db.EducationCostOptionalRegistrations.Where(r => r.EducationCostId == model.EducationCostId && r.StudentId == model.Student.StudentId));
        if (model.EducationCostOptionalStatus == EducationCostOptionalStatusEnum.Register)
        {
            db.Add(new EducationCostOptionalRegistration { EducationCostId = model.EducationCostId, StudentId = model.Student.StudentId });
        }
        db.SaveChanges();
    }
}
