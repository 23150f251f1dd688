/*
 * Edits the institution's name and manages its branches. Reads and edits act on the first
 * Institutions row, and new branches are attached to that institution. Creating and editing a
 * branch share one method that adds a new active branch when the id matches none. A branch is
 * removed only when no school uses it; otherwise it is just deactivated.
 */
using ClassLibrary.Service.InstitutionModule.Models;

namespace ClassLibrary.Service.InstitutionModule;

public class InstitutionService
{
    public InstitutionEditFormVM GetInstitution()
    {
        using var db = new DatabaseContext();
        return new() { Name = db.Institutions.First().Name, InstitutionBranches = db.InstitutionBranches.ToArray() };
    }

    public InstitutionEditFormVM LoadEditInstitutionForm() => GetInstitution();

    public void EditInstitutionSave(InstitutionEditFormVM model)
    {
        using var db = new DatabaseContext();
        db.Institutions.First().Name = model.Name;
        db.SaveChanges();
    }

    public int CreateInstitutionBranch(InstitutionBranchCreateFormVM model)
    {
        using var db = new DatabaseContext();
        // Find yields null for an unknown id, including 0 from the create form, so a new active
        // branch is added.
        var branch = db.InstitutionBranches.Find(model.InstitutionBranchId) ?? db.Add(new InstitutionBranch { InstitutionId = db.Institutions.First().InstitutionId, IsActive = true }).Entity;
        branch.Name = model.InstitutionBranchName;
        db.SaveChanges();
        return branch.InstitutionBranchId;
    }

    public InstitutionBranchEditFormVM LoadInstitutionBranchEditForm(int id) => LoadInstitutionBranchDetailForm(id);

    public void InstitutionBranchEditSave(InstitutionBranchEditFormVM model) => CreateInstitutionBranch(model);

    public InstitutionBranchDetailFormVM LoadInstitutionBranchDetailForm(int id)
    {
        using var db = new DatabaseContext();
        return new() { InstitutionBranchId = id, InstitutionBranchName = db.InstitutionBranches.Find(id).Name, IsUsed = db.Schools.Any(s => s.InstitutionBranchId == id) };
    }

    public Service.Models.DeleteInfoVM InstitutionBranchDelete(InstitutionBranchDetailFormVM model)
    {
        // Usage is read through the detail loader, in that loader's own context, before this
        // context opens.
        bool used = LoadInstitutionBranchDetailForm(model.InstitutionBranchId).IsUsed;
        using var db = new DatabaseContext();
        var branch = db.InstitutionBranches.Find(model.InstitutionBranchId);
        // Clearing the flag before the check means a used branch still ends up deactivated.
        branch.IsActive = false;
        if (!used) db.Remove(branch);
        db.SaveChanges();
        // When the branch is used, Action is default, which is RedirectToDetails.
        return new() { Action = used ? default : Service.Models.DeleteInfoAction.DeleteInstitutionBranch, Message = "Cabang " + branch.Name + (used ? " dipakai sekolah, maka dinonaktifkan." : " berhasil dihapus.") };
    }
}
