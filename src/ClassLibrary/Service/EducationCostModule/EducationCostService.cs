/*
 * Lists, creates, edits and retires the education costs of a year. Delete checks the database
 * again: a cost referenced by a payment detail or an optional registration is only deactivated,
 * any other is removed.
 */
using ClassLibrary.Service.EducationCostModule.Models;

namespace ClassLibrary.Service.EducationCostModule;

public class EducationCostService
{
    public EducationCostSearchFormVM GetEducationCost(EducationCostSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.EducationYears = EducationYearModule.Models.Choices.EducationYears(false);
        // With OptionalOnly true, only active optional costs show; otherwise every cost of the
        // year, inactive ones too, by due date.
        model.EducationCosts = db.EducationCosts.Include(c => c.ClassLevel).Where(c => c.EducationYearId == model.EducationYearId && (!model.OptionalOnly || c.IsOptional && c.IsActive))
            .OrderBy(c => c.DueDate).ToList();
        return model;
    }

    public EducationCost CreateEducationCost(EducationCostCreateFormVM model)
    {
        using var db = new DatabaseContext();
        // IsActive is set before copying because the form has no such property.
        var entry = db.Add(new EducationCost { IsActive = true });
        // SetValues copies form properties whose names match EducationCost properties, such as
        // Name, Amount, DueDate, IsOptional, EducationYearId and ClassLevelId.
        entry.CurrentValues.SetValues(model);
        db.SaveChanges();
        return entry.Entity;
    }

    public EducationCostEditFormVM LoadEditForm(int id)
    {
        using var db = new DatabaseContext();
        // IsUsed is true when any payment detail or registration refers to the cost; Single throws
        // for an unknown id.
        return db.EducationCosts.Where(c => c.EducationCostId == id).Select(c => new EducationCostEditFormVM { EducationCostId = id, Name = c.Name, Amount = c.Amount, DueDate = c.DueDate,
            IsOptional = c.IsOptional, IsUsed = db.PaymentDetails.Any(d => d.EducationCostId == id) || db.EducationCostOptionalRegistrations.Any(r => r.EducationCostId == id) }).Single();
    }

    public void EditSave(EducationCostEditFormVM model)
    {
        using var db = new DatabaseContext();
        // Copies the matching properties onto the tracked cost; IsUsed is a field, so SetValues
        // does not read it.
        db.Entry(db.EducationCosts.Find(model.EducationCostId)).CurrentValues.SetValues(model);
        db.SaveChanges();
    }

    public void DeleteEducationCost(EducationCostEditFormVM model)
    {
        // Recomputes IsUsed from the database instead of using the posted value.
        model.IsUsed = LoadEditForm(model.EducationCostId).IsUsed;
        using var db = new DatabaseContext();
        var cost = db.EducationCosts.Find(model.EducationCostId);
        cost.IsActive = false;
        // Deleted removes the row; Modified keeps it and saves IsActive false.
        db.Entry(cost).State = model.IsDeletable() ? EntityState.Deleted : EntityState.Modified;
        db.SaveChanges();
    }
}
