/*
 * View models for the user-access screens: a search input and its results, a detail form with
 * email, name, optional password, active flag and granted modules, and a create form that adds
 * checks needing the database. Submit holds the button captions used on these forms.
 */
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.UserAccessModule.Models;

public enum Submit { [Display(Name = "Ubah")] Edit, [Display(Name = "Hapus")] Delete, [Display(Name = "Nonaktifkan")] Deactivate }

public class UserAccessSearchFormVM
{
    public string Keyword { get; set; }
}

public class UserAccessDataVM : UserAccessSearchFormVM
{
    public List<User> Users;
}

public class UserAccessDetailVM : BaseFormVM
{
    public int UserId { get; set; }
    [Required(ErrorMessage = "Email harus diisi")]
    public string Email { get; set; }
    [Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }
    public string Password { get; set; }
    public bool IsActive { get; set; } = true;
    public List<ModuleEnum> Modules { get; set; } = new();
    public bool HasPayments;
}

public class UserAccessEditVM : UserAccessDetailVM
{
}

public class UserAccessCreateVM : UserAccessEditVM, IValidatableObject
{
    /// <summary>
    /// On create, requires a password and rejects an email already held by any user, active or not;
    /// it opens its own DatabaseContext for the lookup.
    /// </summary>
    public IEnumerable<ValidationResult> Validate(ValidationContext c)
    {
        using var db = new DatabaseContext();
        if (Password == null)
        {
            yield return new ValidationResult("Password harus diisi");
        }
        if (db.Users.Any(u => u.Email == Email))
        {
            yield return new ValidationResult("Email sudah dipakai");
        }
    }
}
