/*
 * View models and dropdown sources for the education-year screens. Submit enums supply button
 * captions through their Display names. The form models cover creating a year with class groups
 * per class level, showing a year, and managing its class groups. Each Choices method opens and
 * disposes its own DatabaseContext, so every call runs a fresh query.
 */
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationYearModule.Models;

public enum SubmitCreate { Lanjut, Simpan }

public enum SubmitDetail { [Display(Name = "Ubah")] Edit, [Display(Name = "Hapus")] Delete, [Display(Name = "Nonaktifkan")] NonActiveDelete }

/// <summary>
/// Members without a Display attribute, such as Simpan, show their own member name as the caption.
/// </summary>
public enum SubmitManageClassGroup { [Display(Name = "Tambah")] AddClassGroup, Simpan }

public static class Choices
{
    /// <summary>
    /// Lists only active schools, keyed by SchoolId and labelled with the school name.
    /// </summary>
    public static Dictionary<int, string> Schools()
    {
        using var db = new DatabaseContext();
        return db.Schools.Where(s => s.IsActive).ToDictionary(s => s.SchoolId, s => s.Name);
    }

    /// <summary>
    /// Each label is the school name, a space, then the year name. With activeOnly false, inactive
    /// years are listed too, as the overdue report does.
    /// </summary>
    public static Dictionary<int, string> EducationYears(bool activeOnly = true)
    {
        using var db = new DatabaseContext();
        return db.EducationYears.Include(y => y.School).Where(y => y.IsActive || !activeOnly).ToDictionary(y => y.EducationYearId, y => y.School.Name + " " + y.Name);
    }

    /// <summary>
    /// Returns one entry per class level across all educational levels, labelled with the level
    /// name followed by the class name.
    /// </summary>
    public static Dictionary<int, string> ClassLevels()
    {
        using var db = new DatabaseContext();
        return db.EducationalLevels.SelectMany(l => l.ClassLevels.Select(c => new { c.ClassLevelId, Name = l.Name + " " + c.Name })).ToDictionary(c => c.ClassLevelId, c => c.Name);
    }
}

public class NameFormVM : BaseFormVM
{
    [ScaffoldColumn(false)] public int Id { get; set; }
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }
}

public class EducationYearEditFromVM : NameFormVM;

public class EducationYearSearchFormVM
{
    public List<EducationYear> EducationYears;
}

public class EducationYearCreateFromVM : NameFormVM, IValidatableObject
{
    [Required(ErrorMessage = "Sekolah harus diisi")] public int? SchoolId { get; set; }
    public List<ClassLevelCountVM> EducationYearCreateFromClassLevelCountVMs { get; set; } = new();

    /// <summary>
    /// Adds one form-wide error when any class level row holds a blank or whitespace-only group
    /// name. The required and range checks come from the attributes.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext c) =>
        EducationYearCreateFromClassLevelCountVMs.Any(r => r.ClassGroupNames.Any(string.IsNullOrWhiteSpace)) ? [new("Nama rombongan belajar harus diisi")] : [];
}

public class ClassLevelCountVM
{
    public int ClassLevelId { get; set; }
    public string ClassLevelName { get; set; }
    [Range(0, 26, ErrorMessage = "Jumlah rombongan belajar 0 sampai 26")] public int ClassGroupCount { get; set; }
    /// <summary>
    /// These group names are checked by EducationYearCreateFromVM.Validate. The count range allows
    /// 0, meaning no groups for that level.
    /// </summary>
    public List<string> ClassGroupNames { get; set; } = new();
}

public class EducationYearDetailFromVM : BaseFormVM
{
    public int EducationYearId { get; set; }
    public EducationYear EducationYear;
    public bool IsInUse;
    public List<ClassGroup> ClassGroups;
}

public class EducationYearManageClassGroupFromVM : BaseFormVM
{
    public int EducationYearId { get; set; }
    public int ClassLevelId { get; set; }
    public string ClassGroupName { get; set; }
    public List<EducationYearManageClassGroupFromDetailClassGroupVM> EducationYearManageClassGroupFromDetailClassGroupVMs { get; set; } = new();
}

public class EducationYearManageClassGroupFromDetailClassGroupVM
{
    public int ClassGroupId { get; set; }
    [Required(ErrorMessage = "Nama rombongan belajar harus diisi")] public string ClassGroupName { get; set; }
    public string ClassGroupNameOld;
    public bool IsDeleteRequsted { get; set; }
}
