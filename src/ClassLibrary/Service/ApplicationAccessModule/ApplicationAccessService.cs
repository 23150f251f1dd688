/*
 * Sign-in helpers over OWIN: login issues an identity whose name claim is the email, logout clears
 * it, and GetUser maps the current identity back to a User row by that email. LoadUsers lists the
 * active users who hold a given module.
 */
using System.Security.Claims;
using ClassLibrary.Service.ApplicationAccessModule.Models;
using Microsoft.Owin;

namespace ClassLibrary.Service.ApplicationAccessModule;

public class ApplicationAccessService
{
    public void Login(LoginFormVM model, OwinContext owinContext)
    {
        // Checks no password; LoginFormVM.Validate does, so call this only after validation
        // passes.
        owinContext.Authentication.SignIn(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, model.Email) }, "Forms"));
    }

    public void Logout(OwinContext owinContext)
    {
        owinContext.Authentication.SignOut();
    }

    public User GetUser(OwinContext owinContext)
    {
        using var db = new DatabaseContext();
        // Returns null when nobody is signed in or no user has that email any more.
        return db.Users.FirstOrDefault(u => u.Email == owinContext.Authentication.User.Identity.Name);
    }

    public UnauthorizedFormVM LoadUsers(UnauthorizedFormVM model)
    {
        using var db = new DatabaseContext();
        // Active users holding model.Module, sorted by name, written back into the same model.
        model.Users = db.Users.Where(u => u.IsActive && u.UserModules.Any(m => m.Module == model.Module)).OrderBy(u => u.Name).ToList();
        return model;
    }
}
