/*
 * Lists, creates and renames class groups; each method opens its own context and saves at once.
 */
using ClassLibrary.Service.ClassGroupModule.Models;

namespace ClassLibrary.Service.ClassGroupModule;

public class ClassGroupService
{
    public ClassGroupSearchFormVM GetClassGroup(ClassGroupSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // Case-insensitive ILIKE over school, year and group names joined by spaces, so one
        // keyword can span two names; a null keyword gives "%%" and matches every group.
        model.ClassGroups = db.ClassGroups.Include(g => g.EducationYear.School).Include(g => g.ClassLevel)
            .Where(g => EF.Functions.ILike(g.EducationYear.School.Name + " " + g.EducationYear.Name + " " + g.Name, $"%{model.Keyword}%")).OrderBy(g => g.Name).ToList();
        return model;
    }

    public int CreateClassGroup(ClassGroupCreateFormVM model)
    {
        using var db = new DatabaseContext();
        // .Value throws when an id is missing, so the create form must have passed validation.
        var group = db.Add(new ClassGroup { EducationYearId = model.EducationYearId.Value, ClassLevelId = model.ClassLevelId.Value, Name = model.Name }).Entity;
        db.SaveChanges();
        // The key is filled in from the database by SaveChanges.
        return group.ClassGroupId;
    }

    public ClassGroupEditFormVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        // Find returns null for an unknown id, which throws here.
        return new() { Id = id, Name = db.ClassGroups.Find(id).Name };
    }

    public int EditSave(ClassGroupEditFormVM model)
    {
        using var db = new DatabaseContext();
        db.ClassGroups.Find(model.Id).Name = model.Name;
        db.SaveChanges();
        return model.Id;
    }
}
