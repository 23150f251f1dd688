/*
 * Connection form models: the verification form accepts only the password of the connection now
 * configured, while the full form instead tests the entered settings by opening a real connection.
 */
using Npgsql;

namespace ClassLibrary.Service.DatabaseConnectionModule.Models;

public class VerificationFormVM : IValidatableObject
{
    public string Password { get; set; }

    public virtual IEnumerable<ValidationResult> Validate(ValidationContext c)
    {
        // Compares with the password parsed from the current connection string by LoadForm.
        if (Password != new DatabaseConnectionService().LoadForm().Password)
        {
            yield return new ValidationResult("Password database salah");
        }
    }
}

public class DatabaseConnectionFormVM : VerificationFormVM
{
    public string Server { get; set; }
    public int Port { get; set; }
    public string Database { get; set; }
    public string UserName { get; set; }

    public string ConnectionString() => new NpgsqlConnectionStringBuilder { Host = Server, Port = Port, Database = Database, Username = UserName, Password = Password }.ConnectionString;

    /// <summary>
    /// Replaces the base check: the password is not compared with the stored one, only used to
    /// connect.
    /// </summary>
    public override IEnumerable<ValidationResult> Validate(ValidationContext c)
    {
        try
        {
            // Opening the connection tests host, port, database and credentials together; any
            // exception becomes one error carrying its message.
            using var connection = new NpgsqlConnection(ConnectionString());
            connection.Open();
            // Returns arrays instead of yield because C# forbids yield inside a try block that has
            // a catch.
            return new ValidationResult[0];
        }
        catch (Exception e)
        {
            return new[] { new ValidationResult("Koneksi database gagal: " + e.Message) };
        }
    }
}
