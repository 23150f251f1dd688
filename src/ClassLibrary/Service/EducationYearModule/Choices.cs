using System.Collections.Generic;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;

namespace ClassLibrary.Service.EducationYearModule;

/// <summary>Id and label of the records the drop-downs choose from.</summary>
public static class Choices
{
    public static Dictionary<int, string> Schools()
    {
        using var db = new DatabaseContext();
        return db.Schools.Where(s => s.IsActive).ToDictionary(s => s.SchoolId, s => s.Name);
    }

    public static Dictionary<int, string> EducationYears()
    {
        using var db = new DatabaseContext();
        return db.EducationYears.Where(y => y.IsActive).Select(y => new { y.EducationYearId, Name = y.School.Name + " " + y.Name }).ToDictionary(y => y.EducationYearId, y => y.Name);
    }

    public static Dictionary<int, string> ClassLevels()
    {
        using var db = new DatabaseContext();
        return db.EducationalLevels.SelectMany(l => l.ClassLevels.Select(c => new { c.ClassLevelId, Name = l.Name + " " + c.Name })).ToDictionary(c => c.ClassLevelId, c => c.Name);
    }
}
