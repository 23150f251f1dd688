using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.SchoolModule.Models;
using Microsoft.EntityFrameworkCore;
using DeleteInfoVM = ClassLibrary.Service.Models.DeleteInfoVM<ClassLibrary.Service.SchoolModule.Models.DeleteInfoAction>;

namespace ClassLibrary.Service.SchoolModule;

public class SchoolService
{
    public SchoolSearchFormVM GetSchool(SchoolSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.Schools = db.Schools.Include(s => s.InstitutionBranch).Include(s => s.EducationalLevel)
            .Where(s => s.Name.ToLower().Contains((model.Keyword ?? "").ToLower())).OrderBy(s => s.Name).ToList();
        return model;
    }

    public int CreateSchool(SchoolCreateFormVM model) => Save(0, model);

    public SchoolEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public void EditSave(SchoolEditFormVM model) => Save(model.SchoolId, model);

    public SchoolDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var s = db.Schools.Include(x => x.InstitutionBranch).Include(x => x.EducationalLevel).Single(x => x.SchoolId == id);
        return new SchoolDetailFormVM
        {
            SchoolId = id, Name = s.Name, Address = s.Address, InstitutionBranchId = s.InstitutionBranchId, EducationalLevelId = s.EducationalLevelId, School = s,
            IsUsed = db.EducationYears.Any(y => y.SchoolId == id) || db.Students.Any(t => t.SchoolId == id)
        };
    }

    public DeleteInfoVM DeleteSchool(SchoolDetailFormVM model)
    {
        bool used = LoadDetailForm(model.SchoolId).IsUsed;
        using var db = new DatabaseContext();
        var school = db.Schools.Find(model.SchoolId);
        school.IsActive = false;
        db.Entry(school).State = used ? EntityState.Modified : EntityState.Deleted;
        db.SaveChanges();
        return new DeleteInfoVM { Action = used ? DeleteInfoAction.Deactivate : DeleteInfoAction.DeleteSchool, Message = "Sekolah " + school.Name + (used ? " dipakai, maka dinonaktifkan." : " berhasil dihapus.") };
    }

    private int Save(int id, SchoolCreateFormVM model)
    {
        using var db = new DatabaseContext();
        var school = db.Schools.Find(id) ?? db.Add(new School { IsActive = true }).Entity;
        db.Entry(school).CurrentValues.SetValues(model);
        db.SaveChanges();
        return school.SchoolId;
    }
}
