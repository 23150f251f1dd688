/*
 * Reads and rewrites the DatabaseContext connection string: LoadForm splits it into fields with
 * Npgsql's builder, and SaveConnection writes a rebuilt string into the configuration at the
 * application root and then signs the user out.
 */
using System.Configuration;
using System.Web.Configuration;
using ClassLibrary.Service.DatabaseConnectionModule.Models;
using Microsoft.Owin;
using Npgsql;

namespace ClassLibrary.Service.DatabaseConnectionModule;

public class DatabaseConnectionService
{
    public DatabaseConnectionFormVM LoadForm()
    {
        var c = new NpgsqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DatabaseContext"].ConnectionString);
        return new() { Server = c.Host, Port = c.Port, Database = c.Database, UserName = c.Username, Password = c.Password };
    }

    public void SaveConnection(DatabaseConnectionFormVM model, OwinContext owinContext)
    {
        var config = WebConfigurationManager.OpenWebConfiguration("~");
        // Throws when the configuration has no DatabaseContext entry.
        config.ConnectionStrings.ConnectionStrings["DatabaseContext"].ConnectionString = model.ConnectionString();
        // Mono's default save (Modified) drops the appSettings.
        config.Save(ConfigurationSaveMode.Full);
        owinContext.Authentication.SignOut();
    }
}
