using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.SchoolModule.Models;

public enum SubmitDetail
{
    [Display(Name = "Ubah")] Edit,
    [Display(Name = "Hapus")] Delete,
    [Display(Name = "Nonaktifkan")] ForceDelete
}

public enum DeleteInfoAction
{
    Deactivate,
    DeleteSchool
}

public class SchoolSearchFormVM : BaseFormVM
{
    public string Keyword { get; set; }
    public School[] Schools;
}

public class SchoolCreateFormVM : BaseFormVM
{
    [ScaffoldColumn(false)] public int SchoolId { get; set; }
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }
    [Display(Name = "Alamat"), Required(ErrorMessage = "Alamat harus diisi")]
    public string Address { get; set; }
    [ScaffoldColumn(false), Required(ErrorMessage = "Cabang harus diisi")]
    public int? InstitutionBranchId { get; set; }
    [ScaffoldColumn(false), Required(ErrorMessage = "Jenjang pendidikan harus diisi")]
    public int? EducationalLevelId { get; set; }
    public InstitutionBranch[] InstitutionBranches;
    public EducationalLevel[] EducationalLevels;

    public SchoolCreateFormVM()
    {
        using var db = new DatabaseContext();
        InstitutionBranches = db.InstitutionBranches.Where(b => b.IsActive).ToArray();
        EducationalLevels = db.EducationalLevels.ToArray();
    }
}

public class SchoolEditFormVM : SchoolCreateFormVM
{
}

public class SchoolDetailFormVM : SchoolEditFormVM
{
    public School School;
    public bool IsUsed;
}

public class SchoolService
{
    public SchoolSearchFormVM GetSchool(SchoolSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.Schools = db.Schools.Where(s => s.Name.ToLower().Contains((model.Keyword ?? "").ToLower())).OrderBy(s => s.Name).ToArray();
        return model;
    }

    public int CreateSchool(SchoolCreateFormVM model)
    {
        using var db = new DatabaseContext();
        var school = db.Schools.Find(model.SchoolId) ?? db.Add(new School { IsActive = true }).Entity;
        db.Entry(school).CurrentValues.SetValues(model);
        db.SaveChanges();
        return school.SchoolId;
    }

    public SchoolEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public void EditSave(SchoolEditFormVM model) => CreateSchool(model);

    public SchoolDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        var s = db.Schools.Include(x => x.InstitutionBranch).Include(x => x.EducationalLevel).Single(x => x.SchoolId == id);
        return new() { SchoolId = id, Name = s.Name, Address = s.Address, InstitutionBranchId = s.InstitutionBranchId, EducationalLevelId = s.EducationalLevelId, School = s, IsUsed = db.EducationYears.Any(y => y.SchoolId == id) || db.Students.Any(t => t.SchoolId == id) };
    }

    public DeleteInfoVM<DeleteInfoAction> DeleteSchool(SchoolDetailFormVM model)
    {
        bool used = LoadDetailForm(model.SchoolId).IsUsed;
        using var db = new DatabaseContext();
        var school = db.Schools.Find(model.SchoolId);
        school.IsActive = false;
        if (!used) db.Remove(school);
        db.SaveChanges();
        return new() { Action = used ? DeleteInfoAction.Deactivate : DeleteInfoAction.DeleteSchool, Message = "Sekolah " + school.Name + (used ? " dipakai, maka dinonaktifkan." : " berhasil dihapus.") };
    }
}
