/*
 * Serves the landing page, sending signed-in users straight to the menu, plus a contact page and a
 * menu search that requires sign-in.
 */
using ClassLibrary.Entities.DbManipulation;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.ActivationModule;
using ClassLibrary.Service.MenuModule;
using ClassLibrary.Service.MenuModule.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApplication.Web.UI.Extensions.Filters;

namespace WebApplication.Web.UI.Controllers
{
    public class HomeController : Controller
    {
        MenuService menuService = new MenuService();
        ActivationService activationService = new ActivationService();
        public ActionResult Index()
        {
            using var db = new ClassLibrary.Entities.DataAccessLayer.DatabaseContext();
            db.Users.ToList();
            // Anonymous visitors get the landing view; authenticated users are always redirected
            // instead.
            if (User.Identity.IsAuthenticated)
            {
                return RedirectToAction("Menu");
            }
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }

        /// <summary>
        /// Uses the standard Authorize attribute with no roles rather than AuthorizeModule, so any
        /// signed-in user passes.
        /// </summary>
        [System.Web.Mvc.Authorize]
        public ActionResult Menu(MenuSearchFormVM model)
        {
           return View(menuService.SearchMenu(model));
        }
    }
}
