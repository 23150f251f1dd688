/*
 * Searches, creates, edits and deletes schools. Create and edit share CreateSchool, and the edit
 * form is the detail form.
 */
using ClassLibrary.Service.SchoolModule.Models;

namespace ClassLibrary.Service.SchoolModule;

public class SchoolService
{
    public SchoolSearchFormVM GetSchool(SchoolSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // Matches names ignoring case. A null keyword concatenates as empty and lists all schools.
        model.Schools = db.Schools.Where(s => EF.Functions.ILike(s.Name, "%" + model.Keyword + "%")).ToArray();
        return model;
    }

    public int CreateSchool(SchoolCreateFormVM model)
    {
        using var db = new DatabaseContext();
        var school = db.Schools.Find(model.SchoolId) ?? db.Add(new School { IsActive = true }).Entity;
        // Copies the form's values onto the entity by matching property names, such as Name,
        // Address and the two ids.
        db.Entry(school).CurrentValues.SetValues(model);
        db.SaveChanges();
        return school.SchoolId;
    }

    public SchoolEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public void EditSave(SchoolEditFormVM model) => CreateSchool(model);

    public SchoolDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var s = db.Schools.Include("InstitutionBranch").Include("EducationalLevel").Single(x => x.SchoolId == id);
        // A school counts as used once an education year or a student refers to it.
        return new() { SchoolId = id, Name = s.Name, Address = s.Address, InstitutionBranchId = s.InstitutionBranchId, EducationalLevelId = s.EducationalLevelId, School = s, IsUsed = db.EducationYears.Any(y => y.SchoolId == id) || db.Students.Any(t => t.SchoolId == id) };
    }

    public Service.Models.DeleteInfoVM<DeleteInfoAction> DeleteSchool(SchoolDetailFormVM model)
    {
        bool used = LoadDetailForm(model.SchoolId).IsUsed;
        using var db = new DatabaseContext();
        var school = db.Schools.Find(model.SchoolId);
        // Deactivating first means a used school stays deactivated, and Action then keeps its
        // default, Deactivate.
        school.IsActive = false;
        if (!used) db.Remove(school);
        db.SaveChanges();
        return new() { Action = used ? default : DeleteInfoAction.DeleteSchool, Message = "Sekolah " + school.Name + (used ? " dipakai, maka dinonaktifkan." : " berhasil dihapus.") };
    }
}
