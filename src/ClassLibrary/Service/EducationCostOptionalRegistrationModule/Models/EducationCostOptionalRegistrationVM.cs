/*
 * Models for optional cost registration: the status enum picks register or unregister, the search
 * subclass limits the cost list to active optional costs, the student search form holds the cost,
 * the matching students and the registered ids, and the register form ties one student and action
 * to a cost.
 */
using ClassLibrary.Service.EducationCostModule.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationCostOptionalRegistrationModule.Models;

public enum EducationCostOptionalStatusEnum { [Display(Name = "Registrasikan")] Register, [Display(Name = "Batalkan Registrasi")] UnRegister }

public class EducationCostOptionalRegistrationSearchFormVM : EducationCostSearchFormVM
{
    public override bool OptionalOnly => true;
}

public class EducationCostOptionalSearchStudentFormVM : BaseFormVM
{
    public int EducationCostId { get; set; }
    public string Keyword { get; set; }
    public EducationCost EducationCost;
    public List<Student> Students;
    /// <summary>
    /// Ids of students already registered for EducationCostId.
    /// </summary>
    public List<int> RegisteredIds;
}

public class EducationCostOptionalRegisterUnRegisterFormVM
{
    public int EducationCostId { get; set; }
    public EducationCostOptionalStatusEnum EducationCostOptionalStatus { get; set; }
    public Student Student { get; set; }
    public EducationCostOptionalSearchStudentFormVM SearchStudentFormVM { get; set; }
}
