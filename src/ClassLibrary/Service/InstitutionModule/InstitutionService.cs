using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.InstitutionModule.Models;

public enum SubmitDetail
{
    [Display(Name = "Ubah")] Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] ForceDelete
}

public class InstitutionEditFormVM : BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }
    public InstitutionBranch[] InstitutionBranches;
}

public class InstitutionBranchCreateFormVM : BaseFormVM
{
    [ScaffoldColumn(false)] public int InstitutionBranchId { get; set; }
    [Display(Name = "Nama Cabang"), Required(ErrorMessage = "Nama cabang harus diisi")]
    public string InstitutionBranchName { get; set; }
    public bool IsUsed;
}

public class InstitutionBranchEditFormVM : InstitutionBranchCreateFormVM
{
}

public class InstitutionBranchDetailFormVM : InstitutionBranchEditFormVM
{
}

public class InstitutionService
{
    public InstitutionEditFormVM GetInstitution()
    {
        using var db = new DatabaseContext();
        return new() { Name = db.Institutions.First().Name, InstitutionBranches = db.InstitutionBranches.OrderBy(b => b.Name).ToArray() };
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

    public DeleteInfoVM InstitutionBranchDelete(InstitutionBranchDetailFormVM model)
    {
        bool used = LoadInstitutionBranchDetailForm(model.InstitutionBranchId).IsUsed;
        using var db = new DatabaseContext();
        var branch = db.InstitutionBranches.Find(model.InstitutionBranchId);
        branch.IsActive = false;
        if (!used) db.Remove(branch);
        db.SaveChanges();
        return new() { Action = used ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.DeleteInstitutionBranch, Message = "Cabang " + branch.Name + (used ? " dipakai sekolah, maka dinonaktifkan." : " berhasil dihapus.") };
    }
}
