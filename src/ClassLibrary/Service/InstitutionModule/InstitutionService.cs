using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.InstitutionModule.Models;
using ClassLibrary.Service.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.InstitutionModule;

public class InstitutionService
{
    public InstitutionEditFormVM GetInstitution()
    {
        using var db = new DatabaseContext();
        return new InstitutionEditFormVM { Name = db.Institutions.First().Name, InstitutionBranches = db.InstitutionBranches.OrderBy(b => b.Name).ToList() };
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
        var branch = db.Add(new InstitutionBranch { InstitutionId = db.Institutions.First().InstitutionId, Name = model.InstitutionBranchName, IsActive = true }).Entity;
        db.SaveChanges();
        return branch.InstitutionBranchId;
    }

    public InstitutionBranchEditFormVM LoadInstitutionBranchEditForm(int id) => LoadInstitutionBranchDetailForm(id);

    public void InstitutionBranchEditSave(InstitutionBranchEditFormVM model)
    {
        using var db = new DatabaseContext();
        db.InstitutionBranches.Find(model.InstitutionBranchId).Name = model.InstitutionBranchName;
        db.SaveChanges();
    }

    public InstitutionBranchDetailFormVM LoadInstitutionBranchDetailForm(int id)
    {
        using var db = new DatabaseContext();
        return new InstitutionBranchDetailFormVM { InstitutionBranchId = id, InstitutionBranchName = db.InstitutionBranches.Find(id).Name, IsUsed = db.Schools.Any(s => s.InstitutionBranchId == id) };
    }

    public DeleteInfoVM InstitutionBranchDelete(InstitutionBranchDetailFormVM model)
    {
        bool used = LoadInstitutionBranchDetailForm(model.InstitutionBranchId).IsUsed;
        using var db = new DatabaseContext();
        var branch = db.InstitutionBranches.Find(model.InstitutionBranchId);
        branch.IsActive = false;
        db.Entry(branch).State = used ? EntityState.Modified : EntityState.Deleted;
        db.SaveChanges();
        return new DeleteInfoVM { Action = used ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.DeleteInstitutionBranch, Message = "Cabang " + branch.Name + (used ? " dipakai sekolah, maka dinonaktifkan." : " berhasil dihapus.") };
    }
}
