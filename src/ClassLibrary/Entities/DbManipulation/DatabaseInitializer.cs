/*
 * Brings a database to a usable first state: it creates the schema when there is none, then adds
 * an administrator holding every module if there are no users, and a default institution if there
 * are no institutions. Both additions are written by the one SaveChanges at the end.
 */
namespace ClassLibrary.Entities.DbManipulation;

/// <summary>Creates the schema on first use and seeds what a first start needs.</summary>
public static class DatabaseInitializer
{
    public const string AdminEmail = "admin@sekolah.local";
    public const string AdminPassword = "admin123";

    public static void Initialize(DatabaseContext db)
    {
        // Creates tables only when the schema is absent; it does not migrate an existing schema.
        db.Database.EnsureCreated();
        if (!db.Users.Any())
        {
            // Only the hash from Crypto.HashPassword is stored; LoginFormVM checks it with
            // VerifyHashedPassword.
            var admin = new User { Email = AdminEmail, Name = "Administrator", Password = System.Web.Helpers.Crypto.HashPassword(AdminPassword), IsActive = true };
            // One UserModule per ModuleEnum value, so this first account can open every module.
            foreach (ModuleEnum module in Enum.GetValues(typeof(ModuleEnum)))
            {
                admin.UserModules.Add(new UserModule { Module = module });
            }
            db.Users.Add(admin);
        }
        if (!db.Institutions.Any())
        {
            db.Institutions.Add(new Institution { Name = "Yayasan Pendidikan" });
        }
        db.SaveChanges();
    }
}
