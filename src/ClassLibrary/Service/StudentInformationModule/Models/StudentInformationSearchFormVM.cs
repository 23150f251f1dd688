/*
 * Extends the student search data with an education year filter, the years to choose from, and the
 * enrollments of the chosen year.
 */
using ClassLibrary.Service.StudentModule.Models;

namespace ClassLibrary.Service.StudentInformationModule.Models;

public class StudentInformationDataVM : StudentDataVM
{
    public int? EducationYearId { get; set; }
    public EducationYear[] EducationYears;
    public Enrollment[] Enrollments;
}

public class StudentInformationSearchFormVM : StudentInformationDataVM;
