using ClassLibrary.Service.StudentModule.Models;

namespace ClassLibrary.Service.StudentInformationModule.Models;

public class StudentInformationSearchFormVM : StudentDataVM
{
    public int? EducationYearId { get; set; }
}

public class StudentInformationDataVM : StudentInformationSearchFormVM
{
    public List<EducationYear> EducationYears { get; set; }
    public List<Enrollment> Enrollments { get; set; }
}
