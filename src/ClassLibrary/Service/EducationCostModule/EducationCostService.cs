using System.Collections.Generic;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationCostModule.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.EducationCostModule;

public class EducationCostService
{
    public static Dictionary<int, string> EducationYears(bool activeOnly)
    {
        using var db = new DatabaseContext();
        return db.EducationYears.Where(y => y.IsActive || !activeOnly).Select(y => new { y.EducationYearId, Name = y.School.Name + " " + y.Name })
            .OrderBy(y => y.Name).ToDictionary(y => y.EducationYearId, y => y.Name);
    }

    public static Dictionary<int, string> ClassLevels(int? educationYearId)
    {
        using var db = new DatabaseContext();
        return db.ClassLevels.Where(l => db.EducationYears.Any(y => y.EducationYearId == educationYearId && y.School.EducationalLevelId == l.EducationalLevelId))
            .OrderBy(l => l.ClassLevelOrder).ToDictionary(l => l.ClassLevelId, l => l.Name);
    }

    public EducationCostSearchFormVM GetEducationCost(EducationCostSearchFormVM model)
    {
        model.EducationYears = EducationYears(false);
        using var db = new DatabaseContext();
        model.EducationCosts = db.EducationCosts.Include(c => c.ClassLevel).Where(c => c.EducationYearId == model.EducationYearId).OrderBy(c => c.DueDate).ToList();
        return model;
    }

    public EducationCost CreateEducationCost(EducationCostCreateFormVM model)
    {
        using var db = new DatabaseContext();
        var entry = db.Add(new EducationCost { IsActive = true });
        entry.CurrentValues.SetValues(model);
        db.SaveChanges();
        return entry.Entity;
    }

    public EducationCostEditFormVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        var cost = db.EducationCosts.Find(id);
        return new EducationCostEditFormVM { EducationCostId = id, Name = cost.Name, Amount = cost.Amount, DueDate = cost.DueDate, IsOptional = cost.IsOptional, IsUsed = IsUsed(db, id) };
    }

    public void EditSave(EducationCostEditFormVM model)
    {
        using var db = new DatabaseContext();
        db.Entry(db.EducationCosts.Find(model.EducationCostId)).CurrentValues.SetValues(model);
        db.SaveChanges();
    }

    public void DeleteEducationCost(EducationCostEditFormVM model)
    {
        using var db = new DatabaseContext();
        var cost = db.EducationCosts.Find(model.EducationCostId);
        model.IsUsed = IsUsed(db, cost.EducationCostId);
        if (model.IsDeletable())
        {
            db.Remove(cost);
        }
        else
        {
            cost.IsActive = false;
        }
        db.SaveChanges();
    }

    private static bool IsUsed(DatabaseContext db, int id) =>
        db.PaymentDetails.Any(d => d.EducationCostId == id) || db.EducationCostOptionalRegistrations.Any(r => r.EducationCostId == id);
}
