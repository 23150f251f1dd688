using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationCostModule;
using ClassLibrary.Service.EducationCostOptionalRegistrationModule.Models;

namespace ClassLibrary.Service.EducationCostOptionalRegistrationModule;

public class EducationCostOptionalRegistrationService
{
    public EducationCostOptionalRegistrationSearchFormVM GetEducationCost(EducationCostOptionalRegistrationSearchFormVM model)
    {
        new EducationCostService().GetEducationCost(model);
        model.EducationCosts.RemoveAll(c => !c.IsOptional || !c.IsActive);
        return model;
    }

    public EducationCostOptionalSearchStudentFormVM LoadSearchStudentForm(EducationCostOptionalSearchStudentFormVM model)
    {
        string keyword = (model.Keyword ?? "").ToLower();
        using var db = new DatabaseContext();
        var cost = model.EducationCost = db.EducationCosts.Find(model.EducationCostId);
        model.Students = db.Enrollments
            .Where(e => e.ClassGroup.EducationYearId == cost.EducationYearId && (cost.ClassLevelId == null || e.ClassGroup.ClassLevelId == cost.ClassLevelId)
                && e.Student.IsActive && (e.Student.IdentificationNumber.ToLower().Contains(keyword) || e.Student.Name.ToLower().Contains(keyword)))
            .Select(e => e.Student).Distinct().OrderBy(s => s.Name).ToList();
        model.RegisteredIds = db.EducationCostOptionalRegistrations.Where(r => r.EducationCostId == cost.EducationCostId).Select(r => r.StudentId).ToList();
        return model;
    }

    public void registration(EducationCostOptionalRegisterUnRegisterFormVM model)
    {
        using var db = new DatabaseContext();
        model.Student = db.Students.Find(model.Student.StudentId);
        db.RemoveRange(db.EducationCostOptionalRegistrations.Where(r => r.EducationCostId == model.EducationCostId && r.StudentId == model.Student.StudentId));
        if (model.EducationCostOptionalStatus == EducationCostOptionalStatusEnum.Register)
        {
            db.Add(new EducationCostOptionalRegistration { EducationCostId = model.EducationCostId, StudentId = model.Student.StudentId });
        }
        db.SaveChanges();
    }
}
