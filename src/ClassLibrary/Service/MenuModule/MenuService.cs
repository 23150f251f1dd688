/*
 * Builds the signed-in user's menu from the modules granted to that user's email in UserModules.
 * Each module's Display name is its label and it gets one link.
 */
using System.Web;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.MenuModule.Models;

namespace ClassLibrary.Service.MenuModule;

public class MenuService
{
    /// <summary>The page each module opens; a module not named here opens the controller of its own name.</summary>
    private static readonly (ModuleEnum Module, string Url)[] Links =
    {
        (ModuleEnum.DEFAULT, "~/Activation/Details"),
        (ModuleEnum.KelolaUser, "~/UserAccess"),
        (ModuleEnum.Siswa, "~/Student"),
        (ModuleEnum.ImportSiswa, "~/Student/Import"),
        (ModuleEnum.DataSiswa, "~/StudentInformation"),
    };

    public MenuSearchFormVM SearchMenu(MenuSearchFormVM model)
    {
        string email = HttpContext.Current.User.Identity.Name;
        using var db = new DatabaseContext();
        // Modules are made distinct and materialized, then sorted in memory by enum value. A
        // module missing from Links links to ~/ plus its member name. A null Keyword becomes empty
        // and matches every label, and matching ignores case.
        model.Menus = db.UserModules.Where(m => db.Users.Any(u => u.UserId == m.UserId && u.Email == email)).Select(m => m.Module).Distinct().ToList().OrderBy(m => m)
            .Select(m => new MenuVM { Label = m.GetDisplayName(), Url = Links.Where(l => l.Module == m).Select(l => l.Url).FirstOrDefault() ?? "~/" + m })
            .Where(m => m.Label.ToLower().Contains((model.Keyword ?? "").ToLower()))
            .ToList();
        return model;
    }
}
