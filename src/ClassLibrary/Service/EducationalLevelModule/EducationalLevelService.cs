using System.Collections.Generic;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationalLevelModule.Models;
using ClassLibrary.Service.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.EducationalLevelModule;

public class EducationalLevelService
{
    public EducationalLevelSearchFormVM GetEducationalLevel(EducationalLevelSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.EducationalLevels = db.EducationalLevels.Include(l => l.ClassLevels).OrderBy(l => l.Name).ToList();
        return model;
    }

    public int CreateEducationalLevel(EducationalLevelCreateFormVM model) => Save(0, model.Name, model.EducationalLevelCreateFormDetailClassLevelVMs);

    public EducationalLevelEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public void EditSave(EducationalLevelEditFormVM model) => Save(model.EducationalLevelId, model.Name, model.EducationalLevelEditFormDetailClassLevelVMs);

    public EducationalLevelDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var rows = db.ClassLevels.Where(c => c.EducationalLevelId == id).OrderBy(c => c.ClassLevelOrder)
            .Select(c => new EducationalLevelEditFormDetailClassLevelVM { ClassLevelId = c.ClassLevelId, Name = c.Name, Detail = c.Detail }).ToList();
        return new EducationalLevelDetailFormVM { EducationalLevelId = id, Name = db.EducationalLevels.Find(id).Name, NumberOfSchoolYears = rows.Count, EducationalLevelEditFormDetailClassLevelVMs = rows };
    }

    public DeleteInfoVM DeleteEducationalLevel(EducationalLevelDetailFormVM model)
    {
        using var db = new DatabaseContext();
        var level = db.EducationalLevels.Find(model.EducationalLevelId);
        bool used = db.Schools.Any(s => s.EducationalLevelId == level.EducationalLevelId);
        if (!used)
        {
            db.Remove(level);
            db.SaveChanges();
        }
        return new DeleteInfoVM { Action = used ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.RedirectToIndex, Message = "Jenjang pendidikan " + level.Name + (used ? " dipakai sekolah, maka tidak dapat dihapus." : " berhasil dihapus.") };
    }

    /// <summary>Gives the level the rows as class levels in order; a class level left over stays only while class groups or costs use it.</summary>
    private int Save(int id, string name, IEnumerable<EducationalLevelCreateFormDetailClassLevelVM> rows)
    {
        using var db = new DatabaseContext();
        var level = db.EducationalLevels.Include(l => l.ClassLevels).SingleOrDefault(l => l.EducationalLevelId == id) ?? db.Add(new EducationalLevel()).Entity;
        var classLevels = level.ClassLevels.OrderBy(c => c.ClassLevelOrder).ToList();
        level.Name = name;
        level.ClassLevels = classLevels.Skip(rows.Count()).Where(c => db.ClassGroups.Any(g => g.ClassLevelId == c.ClassLevelId) || db.EducationCosts.Any(e => e.ClassLevelId == c.ClassLevelId)).ToList();
        int order = 0;
        foreach (var row in rows)
        {
            var classLevel = classLevels.ElementAtOrDefault(order) ?? new ClassLevel();
            classLevel.ClassLevelOrder = ++order;
            classLevel.Name = row.Name;
            classLevel.Detail = row.Detail;
            level.ClassLevels.Add(classLevel);
        }
        db.SaveChanges();
        return level.EducationalLevelId;
    }
}
