/*
 * Manages education years and their class groups. Creating a year takes two steps: LoadCreateForm
 * builds one row per class level of the school and fills group names up to each requested count,
 * then CreateEducationYear saves the year with all named groups. A year used by enrollments or
 * costs is deactivated instead of deleted, and the class group editor adds, renames and removes
 * the groups of one level.
 */
using ClassLibrary.Service.EducationYearModule.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationYearModule;

public class EducationYearService
{
    public EducationYearSearchFormVM GetEducationYear(EducationYearSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.EducationYears = db.EducationYears.Include(y => y.School).OrderBy(y => y.School.Name).ThenBy(y => y.Name).ToList();
        return model;
    }

    public EducationYearCreateFromVM LoadCreateForm(EducationYearCreateFromVM model)
    {
        using var db = new DatabaseContext();
        var rows = model.EducationYearCreateFromClassLevelCountVMs;
        // Rows are built only on the first load; later posts keep the user's rows and counts.
        if (rows.Count == 0)
        {
            // Class levels of the school's educational level, in ClassLevelOrder.
            rows.AddRange(db.Schools.Where(s => s.SchoolId == model.SchoolId).SelectMany(s => s.EducationalLevel.ClassLevels).OrderBy(c => c.ClassLevelOrder)
                .Select(c => new ClassLevelCountVM { ClassLevelId = c.ClassLevelId, ClassLevelName = c.Name }));
        }
        foreach (var row in rows)
        {
            // Adds only names beyond those already present, so edited earlier names stay; e.g.
            // level X with count 3 and one name adds X-B and X-C. A lower count removes nothing.
            for (int i = row.ClassGroupNames.Count; i < row.ClassGroupCount; i++)
            {
                row.ClassGroupNames.Add(row.ClassLevelName + "-" + (char)('A' + i));
            }
        }
        return model;
    }

    public int CreateEducationYear(EducationYearCreateFromVM model)
    {
        using var db = new DatabaseContext();
        // New years start active.
        var year = db.Add(new EducationYear { SchoolId = model.SchoolId.Value, Name = model.Name, IsActive = true }).Entity;
        // Groups refer to the new year through the navigation, so the one SaveChanges inserts the
        // year first and fills each group's EducationYearId.
        db.AddRange(model.EducationYearCreateFromClassLevelCountVMs.SelectMany(r => r.ClassGroupNames.Select(n => new ClassGroup { EducationYear = year, ClassLevelId = r.ClassLevelId, Name = n })));
        db.SaveChanges();
        // Generated by the database during SaveChanges.
        return year.EducationYearId;
    }

    public EducationYearEditFromVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        // Find returns null for an unknown id, which throws here.
        return new() { Id = id, Name = db.EducationYears.Find(id).Name };
    }

    public int EditSave(EducationYearEditFromVM model)
    {
        using var db = new DatabaseContext();
        db.EducationYears.Find(model.Id).Name = model.Name;
        db.SaveChanges();
        return model.Id;
    }

    public EducationYearDetailFromVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        return new()
        {
            EducationYearId = id,
            EducationYear = db.EducationYears.Include(y => y.School.EducationalLevel.ClassLevels).First(y => y.EducationYearId == id),
            IsInUse = db.Enrollments.Any(e => e.ClassGroup.EducationYearId == id) || db.EducationCosts.Any(c => c.EducationYearId == id),
            ClassGroups = db.ClassGroups.Where(g => g.EducationYearId == id).OrderBy(g => g.Name).ToList()
        };
    }

    public DeleteInfoVM Delete(EducationYearDetailFromVM model)
    {
        // Checked through a separate context before this one loads the year.
        var used = LoadDetailForm(model.EducationYearId).IsInUse;
        using var db = new DatabaseContext();
        var year = db.EducationYears.Find(model.EducationYearId);
        // Saved when the year is kept; when it is removed the flag goes with it.
        year.IsActive = false;
        if (!used)
        {
            db.Remove(year);
        }
        db.SaveChanges();
        return new() { Message = used ? "Tahun ajaran sudah dipakai, maka dinonaktifkan" : "Data berhasil dihapus", Action = used ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.Delete };
    }

    public EducationYearManageClassGroupFromVM LoadManageClassgroupForm(int educationYearId, int classLevelId)
    {
        using var db = new DatabaseContext();
        return new()
        {
            EducationYearId = educationYearId,
            ClassLevelId = classLevelId,
            EducationYearManageClassGroupFromDetailClassGroupVMs = db.ClassGroups.Where(g => g.EducationYearId == educationYearId && g.ClassLevelId == classLevelId).OrderBy(g => g.Name)
                .Select(g => new EducationYearManageClassGroupFromDetailClassGroupVM { ClassGroupId = g.ClassGroupId, ClassGroupName = g.Name }).ToList()
        };
    }

    public EducationYearManageClassGroupFromVM LoadManageClassgroupSave(EducationYearManageClassGroupFromVM model)
    {
        using var db = new DatabaseContext();
        foreach (var row in model.EducationYearManageClassGroupFromDetailClassGroupVMs)
        {
            // ClassGroupId 0 marks a new row, added at this year and level; other rows are loaded
            // and renamed.
            var group = row.ClassGroupId == 0 ? db.Add(new ClassGroup { EducationYearId = model.EducationYearId, ClassLevelId = model.ClassLevelId }).Entity : db.ClassGroups.Find(row.ClassGroupId);
            group.Name = row.ClassGroupName;
            // Removal is skipped while the group has enrollments, leaving it renamed. A new row
            // has id 0 and so no enrollments; removing an Added entity detaches it, so it is never
            // inserted.
            if (row.IsDeleteRequsted && !db.Enrollments.Any(e => e.ClassGroupId == row.ClassGroupId))
            {
                db.Remove(group);
            }
        }
        // All adds, renames and removals go through one save.
        db.SaveChanges();
        return model;
    }
}
