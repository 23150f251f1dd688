/*
 * Manages which students sit in which class group. Listing counts enrollments per group of a year;
 * the manage screen shows a group's students plus up to 100 active candidates from the same school
 * with no enrollment in that year. Adding refuses a second enrollment in the same year, removing
 * deletes the enrollment, and changing class moves it to another group.
 */
using ClassLibrary.Service.ClassGroupStudentModule.Models;

namespace ClassLibrary.Service.ClassGroupStudentModule;

public class ClassGroupStudentService
{
    public ClassGroupStudentSearchFormVM GetClassGroupStudent(ClassGroupStudentSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // The count is a subquery per group, so empty groups appear with 0.
        model.ClassGroups = db.ClassGroups.Where(g => g.EducationYearId == model.EducationYearId).OrderBy(g => g.Name)
            .Select(g => new { g, Count = db.Enrollments.Count(e => e.ClassGroupId == g.ClassGroupId) }).ToDictionary(x => x.g, x => x.Count);
        return model;
    }

    public ClassGroupStudentManageStudentSearchFormVM GetManageStudentSearchStudent(ClassGroupStudentManageStudentSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // First throws when the group id is unknown.
        var group = db.ClassGroups.Include(g => g.EducationYear).First(g => g.ClassGroupId == model.ClassGroupId);
        // Lists every enrolled student, inactive ones too.
        model.Students = db.Enrollments.Where(e => e.ClassGroupId == group.ClassGroupId).Select(e => e.Student).ToList();
        // Candidates: same school as the group's year, active, matching the keyword, and not
        // enrolled in any group of this year; at most 100 rows, in no set order.
        model.Candidates = db.Students.Where(s => s.SchoolId == group.EducationYear.SchoolId && s.IsActive && EF.Functions.ILike(s.IdentificationNumber + " " + s.Name, $"%{model.Keyword}%")
            && !db.Enrollments.Any(e => e.StudentId == s.StudentId && e.ClassGroup.EducationYearId == group.EducationYearId)).Take(100).ToList();
        return model;
    }

    public string AddStudentToClassGroup(int classGroupId, int studentId)
    {
        using var db = new DatabaseContext();
        var yearId = db.ClassGroups.Find(classGroupId).EducationYearId;
        // Checks the whole year, not only this group, so this method keeps a student in one group
        // per year; Find throws for an unknown group id.
        if (db.Enrollments.Any(e => e.StudentId == studentId && e.ClassGroup.EducationYearId == yearId))
        {
            return "Siswa sudah ada di rombongan belajar pada tahun ajaran ini";
        }
        db.Add(new Enrollment { ClassGroupId = classGroupId, StudentId = studentId });
        db.SaveChanges();
        return "Siswa berhasil ditambahkan";
    }

    public string RemoveStudentFromClassGroup(int classGroupId, int studentId)
    {
        using var db = new DatabaseContext();
        // Matches nothing when the student is not in the group, and still reports success.
        db.RemoveRange(db.Enrollments.Where(e => e.ClassGroupId == classGroupId && e.StudentId == studentId));
        db.SaveChanges();
        return "Siswa berhasil dikeluarkan";
    }

    public List<Enrollment> GetEnrollments(int studentId, int educationYearId)
    {
        using var db = new DatabaseContext();
        // educationYearId 0 means every year.
        return db.Enrollments.Include(e => e.Student).Include(e => e.ClassGroup.EducationYear)
            .Where(e => e.StudentId == studentId && (educationYearId == 0 || e.ClassGroup.EducationYearId == educationYearId)).ToList();
    }

    public ChangeClassFormVM LoadChangeClassForm(int studentId, int enrollmentId) => new() { EnrollmentId = enrollmentId };

    public string ChangeClass(ChangeClassFormVM model)
    {
        using var db = new DatabaseContext();
        // The target is not checked here; ChangeClassFormVM.ClassGroups offers only groups of the
        // same year and level.
        db.Enrollments.Find(model.EnrollmentId).ClassGroupId = model.ClassGroupId.Value;
        db.SaveChanges();
        return "Rombongan belajar berhasil dipindah";
    }
}
