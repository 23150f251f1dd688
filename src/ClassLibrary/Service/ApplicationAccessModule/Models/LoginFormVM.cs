/*
 * Login form whose validation checks the credentials in the database: the email must belong to an
 * active user and the password must match the stored hash, otherwise one error is put on the
 * Password field.
 */
namespace ClassLibrary.Service.ApplicationAccessModule.Models;

public class LoginFormVM : IValidatableObject
{
    [Required(ErrorMessage = "Email harus diisi")]
    public string Email { get; set; }

    [Required(ErrorMessage = "Password harus diisi")]
    public string Password { get; set; }

    public string ReturnUrl { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
    {
        using var db = new DatabaseContext();
        // An inactive user is treated like an unknown email, so both get the same message.
        var user = db.Users.FirstOrDefault(u => u.Email == Email && u.IsActive);
        if (user == null || !System.Web.Helpers.Crypto.VerifyHashedPassword(user.Password, Password))
        {
            yield return new ValidationResult("Email atau password salah.", new[] { "Password" });
        }
    }
}
