/*
 * Form models for class group membership; ChangeClassFormVM queries its choices afresh each time
 * ClassGroups is read.
 */
namespace ClassLibrary.Service.ClassGroupStudentModule.Models;

public class ClassGroupStudentSearchFormVM
{
    public int? EducationYearId { get; set; }
    /// <summary>
    /// Each group of the year with its enrollment count.
    /// </summary>
    public Dictionary<ClassGroup, int> ClassGroups;
}

public class ClassGroupStudentManageStudentSearchFormVM
{
    public int ClassGroupId;
    public string Keyword { get; set; }
    public List<Student> Students, Candidates;
}

public class ChangeClassFormVM
{
    public int EnrollmentId { get; set; }
    [Required(ErrorMessage = "Rombongan belajar tujuan harus diisi")] public int? ClassGroupId { get; set; }

    public Dictionary<int, string> ClassGroups
    {
        get
        {
            using var db = new DatabaseContext();
            // Groups in the same year and class level as the enrollment's current group, excluding
            // that group; e.g. an enrollment in X-A lists X-B and X-C. Empty when EnrollmentId
            // matches nothing.
            return db.ClassGroups.Where(g => db.Enrollments.Any(e => e.EnrollmentId == EnrollmentId && e.ClassGroupId != g.ClassGroupId && e.ClassGroup.EducationYearId == g.EducationYearId && e.ClassGroup.ClassLevelId == g.ClassLevelId))
                .ToDictionary(g => g.ClassGroupId, g => g.Name);
        }
    }
}
