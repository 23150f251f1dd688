using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationYearModule.Models;
using ClassLibrary.Service.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.EducationYearModule;

public class EducationYearService
{
    public EducationYearSearchFormVM GetEducationYear(EducationYearSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.EducationYears = db.EducationYears.Include(y => y.School).OrderBy(y => y.School.Name).ThenBy(y => y.Name).ToList();
        return model;
    }

    /// <summary>First the class levels of the school, then default names (VII-A...) for the counts.</summary>
    public EducationYearCreateFromVM LoadCreateForm(EducationYearCreateFromVM model)
    {
        using var db = new DatabaseContext();
        if (model.EducationYearCreateFromClassLevelCountVMs.Count == 0)
        {
            model.EducationYearCreateFromClassLevelCountVMs = db.ClassLevels.Where(c => db.Schools.Any(s => s.SchoolId == model.SchoolId && s.EducationalLevelId == c.EducationalLevelId)).OrderBy(c => c.ClassLevelOrder)
                .Select(c => new EducationYearCreateFromClassLevelCountVM { ClassLevelId = c.ClassLevelId, ClassLevelName = c.Name }).ToList();
        }
        foreach (var row in model.EducationYearCreateFromClassLevelCountVMs)
        {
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
        var year = db.Add(new EducationYear { SchoolId = model.SchoolId.Value, Name = model.Name, IsActive = true }).Entity;
        foreach (var row in model.EducationYearCreateFromClassLevelCountVMs)
        {
            db.AddRange(row.ClassGroupNames.Select(n => new ClassGroup { EducationYear = year, ClassLevelId = row.ClassLevelId, Name = n }));
        }
        db.SaveChanges();
        return year.EducationYearId;
    }

    public EducationYearEditFromVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        return new EducationYearEditFromVM { EducationYearId = id, Name = db.EducationYears.Find(id).Name };
    }

    public int EditSave(EducationYearEditFromVM model)
    {
        using var db = new DatabaseContext();
        db.EducationYears.Find(model.EducationYearId).Name = model.Name;
        db.SaveChanges();
        return model.EducationYearId;
    }

    public EducationYearDetailFromVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var year = db.EducationYears.Include(y => y.School).First(y => y.EducationYearId == id);
        return new EducationYearDetailFromVM
        {
            EducationYearId = id,
            EducationYear = year,
            IsInUse = db.Enrollments.Any(e => e.ClassGroup.EducationYearId == id) || db.EducationCosts.Any(c => c.EducationYearId == id),
            ClassLevels = db.ClassLevels.Where(c => c.EducationalLevelId == year.School.EducationalLevelId).OrderBy(c => c.ClassLevelOrder).ToList(),
            ClassGroups = db.ClassGroups.Where(g => g.EducationYearId == id).OrderBy(g => g.Name).ToList()
        };
    }

    public DeleteInfoVM Delete(EducationYearDetailFromVM model)
    {
        bool isInUse = LoadDetailForm(model.EducationYearId).IsInUse;
        using var db = new DatabaseContext();
        var year = db.EducationYears.Find(model.EducationYearId);
        if (isInUse)
        {
            year.IsActive = false;
            db.SaveChanges();
            return new DeleteInfoVM { Message = "Tahun ajaran sudah dipakai, maka dinonaktifkan", Action = DeleteInfoAction.RedirectToDetails };
        }
        db.Remove(year);
        db.SaveChanges();
        return new DeleteInfoVM { Message = "Data berhasil dihapus", Action = DeleteInfoAction.Delete };
    }

    public EducationYearManageClassGroupFromVM LoadManageClassgroupForm(int educationYearId, int classLevelId)
    {
        using var db = new DatabaseContext();
        return new EducationYearManageClassGroupFromVM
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
            var group = row.ClassGroupId == 0 ? db.Add(new ClassGroup { EducationYearId = model.EducationYearId, ClassLevelId = model.ClassLevelId }).Entity : db.ClassGroups.Find(row.ClassGroupId);
            group.Name = row.ClassGroupName;
            if (row.IsDeleteRequsted && !db.Enrollments.Any(e => e.ClassGroupId == row.ClassGroupId))
            {
                db.Remove(group);
            }
        }
        db.SaveChanges();
        return model;
    }
}
