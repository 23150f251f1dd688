using Npgsql;

namespace ClassLibrary.Service.DatabaseConnectionModule.Models;

public class VerificationFormVM : IValidatableObject
{
    [DataType(DataType.Password)]
    public string Password { get; set; }

    public IEnumerable<ValidationResult> Validate(ValidationContext context)
    {
        if (Password != new DatabaseConnectionService().LoadForm().Password)
        {
            yield return new ValidationResult("Password database salah");
        }
    }
}

public class DatabaseConnectionFormVM : IValidatableObject
{
    public string Server { get; set; }
    public int Port { get; set; }
    public string Database { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }

    public string ConnectionString() => new NpgsqlConnectionStringBuilder { Host = Server, Port = Port, Database = Database, Username = UserName, Password = Password }.ConnectionString;

    public IEnumerable<ValidationResult> Validate(ValidationContext context)
    {
        try
        {
            using var connection = new NpgsqlConnection(ConnectionString());
            connection.Open();
            return new ValidationResult[0];
        }
        catch (Exception e)
        {
            return new[] { new ValidationResult("Koneksi database gagal: " + e.Message) };
        }
    }
}
