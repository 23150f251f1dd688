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
        return new DatabaseConnectionFormVM { Server = c.Host, Port = c.Port, Database = c.Database, UserName = c.Username, Password = c.Password };
    }

    public void SaveConnection(DatabaseConnectionFormVM model, OwinContext owinContext)
    {
        var config = WebConfigurationManager.OpenWebConfiguration("~");
        config.ConnectionStrings.ConnectionStrings["DatabaseContext"].ConnectionString = model.ConnectionString();
        // Under Mono the default (Modified) save drops the unmodified appSettings from Web.config.
        config.Save(ConfigurationSaveMode.Full);
        owinContext.Authentication.SignOut();
    }
}
