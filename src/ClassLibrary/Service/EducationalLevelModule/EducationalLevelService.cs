/*
 * Lists, creates, edits and deletes educational levels along with their ordered class levels.
 * Create and edit both go through Save, which reuses existing class level rows by position. The
 * edit form is the detail form, filled by LoadDetailForm in ClassLevelOrder. Deletion is refused
 * while any school uses the level.
 */
using ClassLibrary.Service.EducationalLevelModule.Models;

namespace ClassLibrary.Service.EducationalLevelModule;

public class EducationalLevelService
{
    public EducationalLevelSearchFormVM GetEducationalLevel(EducationalLevelSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.EducationalLevels = db.EducationalLevels.ToArray();
        return model;
    }

    public int CreateEducationalLevel(EducationalLevelCreateFormVM model) => Save(0, model.Name, model.EducationalLevelCreateFormDetailClassLevelVMs);

    public EducationalLevelEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public void EditSave(EducationalLevelEditFormVM model) => Save(model.EducationalLevelId, model.Name, model.EducationalLevelEditFormDetailClassLevelVMs);

    public EducationalLevelDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var rows = db.ClassLevels.Where(c => c.EducationalLevelId == id).OrderBy(c => c.ClassLevelOrder).Select(c => new EducationalLevelEditFormDetailClassLevelVM { Name = c.Name, Detail = c.Detail }).ToList();
        // NumberOfSchoolYears is derived from the stored class level count rather than kept
        // separately.
        return new() { EducationalLevelId = id, Name = db.EducationalLevels.Find(id).Name, NumberOfSchoolYears = rows.Count, EducationalLevelEditFormDetailClassLevelVMs = rows };
    }

    public Service.Models.DeleteInfoVM DeleteEducationalLevel(EducationalLevelDetailFormVM model)
    {
        using var db = new DatabaseContext();
        var level = db.EducationalLevels.Find(model.EducationalLevelId);
        bool used = db.Schools.Any(s => s.EducationalLevelId == level.EducationalLevelId);
        if (!used) db.Remove(level);
        db.SaveChanges();
        // When the level is in use, Action is default, which is RedirectToDetails, the first
        // DeleteInfoAction member.
        return new() { Action = used ? default : Service.Models.DeleteInfoAction.RedirectToIndex, Message = "Jenjang pendidikan " + level.Name + (used ? " dipakai sekolah, maka tidak dapat dihapus." : " berhasil dihapus.") };
    }

    int Save(int id, string name, IEnumerable<EducationalLevelCreateFormDetailClassLevelVM> rows)
    {
        using var db = new DatabaseContext();
        // An id with no matching level, such as 0 from the create form, adds a new level.
        var level = db.EducationalLevels.Find(id) ?? db.Add(new EducationalLevel()).Entity;
        var old = db.ClassLevels.Where(c => c.EducationalLevelId == id).OrderBy(c => c.ClassLevelOrder).ToList();
        level.Name = name;
        // Old class levels beyond the new row count stay attached only while a class group or
        // education cost still refers to them. Example: with 3 old levels and 2 rows, the third is
        // kept only if referenced.
        level.ClassLevels = old.Skip(rows.Count()).Where(c => db.ClassGroups.Any(g => g.ClassLevelId == c.ClassLevelId) || db.EducationCosts.Any(e => e.ClassLevelId == c.ClassLevelId)).ToList();
        int i = 0;
        foreach (var row in rows)
        {
            // Rows overwrite existing class levels by position, so their ClassLevelIds survive a
            // rename, and only extra rows create new ones. Because i is incremented first,
            // ClassLevelOrder is 1-based.
            var c = old.ElementAtOrDefault(i++) ?? new ClassLevel();
            (c.ClassLevelOrder, c.Name, c.Detail) = (i, row.Name, row.Detail);
            level.ClassLevels.Add(c);
        }
        db.SaveChanges();
        return level.EducationalLevelId;
    }
}
