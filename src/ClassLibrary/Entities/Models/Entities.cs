/*
 * Persistent model: a school belongs to an institution branch and an educational level, each
 * school has education years, each year holds class groups at a class level, and enrollments place
 * students in groups. Education costs belong to a year and can be limited to one class level;
 * payments are split into detail lines, each tied to one cost. EF Core finds each key by the
 * TypeName plus Id convention and relates rows through the paired Id and navigation properties.
 */
namespace ClassLibrary.Entities.Models;

/// <summary>
/// Email is the login identity: sign-in stores it as the name claim, and GetUser and LoginFormVM
/// look users up by it.
/// </summary>
public class User
{
    public int UserId { get; set; }
    public string Email { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Holds the Crypto.HashPassword hash of the password.
    /// </summary>
    public string Password { get; set; }
    public bool IsActive { get; set; }
    /// <summary>
    /// Initialized so grants can be added to a new user before it is saved, as the initializer
    /// does.
    /// </summary>
    public List<UserModule> UserModules { get; set; } = new();
}

/// <summary>
/// One row per module a user may open; LoadUsers filters users by these rows.
/// </summary>
public class UserModule
{
    public int UserModuleId { get; set; }
    public int UserId { get; set; }
    public ModuleEnum Module { get; set; }
}

public class Institution
{
    public int InstitutionId { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Carries InstitutionId without a navigation, so queries must join on the id.
/// </summary>
public class InstitutionBranch
{
    public int InstitutionBranchId { get; set; }
    public int InstitutionId { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

public class School
{
    public int SchoolId { get; set; }
    public int InstitutionBranchId { get; set; }
    public InstitutionBranch InstitutionBranch { get; set; }
    /// <summary>
    /// The school's educational level decides which class levels its years and costs offer, through
    /// EducationalLevel.ClassLevels.
    /// </summary>
    public int EducationalLevelId { get; set; }
    public EducationalLevel EducationalLevel { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public bool IsActive { get; set; }
}

public class EducationalLevel
{
    public int EducationalLevelId { get; set; }
    public string Name { get; set; }
    public List<ClassLevel> ClassLevels { get; set; } = new();
}

public class ClassLevel
{
    public int ClassLevelId { get; set; }
    public int EducationalLevelId { get; set; }
    /// <summary>
    /// Sort key used wherever class levels are listed, lowest first.
    /// </summary>
    public int ClassLevelOrder { get; set; }
    public string Name { get; set; }
    public string Detail { get; set; }
}

public class EducationYear
{
    public int EducationYearId { get; set; }
    public int SchoolId { get; set; }
    public School School { get; set; }
    public string Name { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// A class within one education year at one class level; its year fixes which school it belongs to.
/// </summary>
public class ClassGroup
{
    public int ClassGroupId { get; set; }
    public int EducationYearId { get; set; }
    public EducationYear EducationYear { get; set; }
    public int ClassLevelId { get; set; }
    public ClassLevel ClassLevel { get; set; }
    public string Name { get; set; }
}

public class Student
{
    public int StudentId { get; set; }
    public string IdentificationNumber { get; set; }
    public string Name { get; set; }
    public int SchoolId { get; set; }
    public School School { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// Places a student in a class group; AddStudentToClassGroup refuses a second enrollment for the
/// same student in the same year.
/// </summary>
public class Enrollment
{
    public int EnrollmentId { get; set; }
    public int StudentId { get; set; }
    public Student Student { get; set; }
    public int ClassGroupId { get; set; }
    public ClassGroup ClassGroup { get; set; }
}

public class EducationCost
{
    public int EducationCostId { get; set; }
    public int EducationYearId { get; set; }
    public EducationYear EducationYear { get; set; }
    /// <summary>
    /// Null means the cost covers every class level of the year; otherwise only groups at that
    /// level, as the optional registration search tests.
    /// </summary>
    public int? ClassLevelId { get; set; }
    public ClassLevel ClassLevel { get; set; }
    public string Name { get; set; }
    public decimal Amount { get; set; }
    public DateTime DueDate { get; set; }
    /// <summary>
    /// Optional costs are the ones students are registered for one by one in
    /// EducationCostOptionalRegistration.
    /// </summary>
    public bool IsOptional { get; set; }
    /// <summary>
    /// Set to false instead of deleting once a payment detail or a registration references the
    /// cost.
    /// </summary>
    public bool IsActive { get; set; }
}

/// <summary>
/// One row per student opted into an optional cost; registration deletes any existing row before
/// adding, so at most one remains.
/// </summary>
public class EducationCostOptionalRegistration
{
    public int EducationCostOptionalRegistrationId { get; set; }
    public int EducationCostId { get; set; }
    public int StudentId { get; set; }
}

public class Payment
{
    public int PaymentId { get; set; }
    public int StudentId { get; set; }
    public Student Student { get; set; }
    public int UserId { get; set; }
    public User User { get; set; }
    public DateTime PaymentDate { get; set; }
    /// <summary>
    /// Cancelled payments are left out of the payment rows of the bill and payment table.
    /// </summary>
    public bool IsCancelled { get; set; }
    public List<PaymentDetail> PaymentDetails { get; set; } = new();
}

/// <summary>
/// The share of a payment assigned to one cost; the cost's year is how a payment is matched to an
/// education year.
/// </summary>
public class PaymentDetail
{
    public int PaymentDetailId { get; set; }
    public int PaymentId { get; set; }
    public Payment Payment { get; set; }
    public int EducationCostId { get; set; }
    public EducationCost EducationCost { get; set; }
    /// <summary>
    /// A payment's total in the bill table is the sum of these amounts.
    /// </summary>
    public decimal Amount { get; set; }
}

public class PaymentCancellation
{
    public int PaymentCancellationId { get; set; }
    public int PaymentId { get; set; }
    public Payment Payment { get; set; }
    public int UserId { get; set; }
    public User User { get; set; }
    public DateTime CancellationDate { get; set; }
    public string Reason { get; set; }
}

/// <summary>
/// Kept to one row: SaveActivation removes all rows before adding.
/// </summary>
public class Activation
{
    public int ActivationId { get; set; }
    public string SerialNumber { get; set; }
    public string DeviceId { get; set; }
    public string License { get; set; }
    /// <summary>
    /// Holds the LicenseLevelEnum name as text.
    /// </summary>
    public string LicenseLevel { get; set; }
}
