/*
 * Extends MVC's sign-in check with a per-module grant, looked up in the database on each request
 * to a marked action.
 */
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;

namespace WebApplication.Web.UI.Controllers
{
    /// <summary>Lets in an active user who holds Module (DEFAULT: any signed-in user), else Unauthorized.</summary>
    public class AuthorizeModuleAttribute : AuthorizeAttribute
    {
        public ModuleEnum Module { get; set; }

        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            base.OnAuthorization(filterContext);
            // A result already set by the base check (a user who is not signed in) or the DEFAULT
            // module skips the database lookup.
            if (filterContext.Result != null || Module == ModuleEnum.DEFAULT)
            {
                return;
            }
            string email = filterContext.HttpContext.User.Identity.Name;
            using var db = new DatabaseContext();
            if (!db.Users.Any(u => u.Email == email && u.IsActive && u.UserModules.Any(m => m.Module == Module)))
            {
                // The refused module is passed as a route value to the Unauthorized action.
                filterContext.Result = new RedirectToRouteResult(new RouteValueDictionary(new { controller = "ApplicationAccess", action = "Unauthorized", Module }));
            }
        }
    }
}
