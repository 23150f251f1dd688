/*
 * Handles sign-in, sign-out and a set of plain status pages for the web UI, passing the request's
 * OWIN context to the access service for the sign-in and sign-out work. The Login GET puts the
 * return URL into the form model so the POST can read it back. The POST signs in only when the
 * model validates, then redirects to that URL or to the home page. Logout accepts only an
 * anti-forgery-checked POST.
 */
using ClassLibrary.Service.ApplicationAccessModule;
using ClassLibrary.Service.ApplicationAccessModule.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    public class ApplicationAccessController : Controller
    {
        /// <summary>
        /// The default MVC controller factory builds a new controller for each request, so each
        /// request gets its own service instance.
        /// </summary>
        private ApplicationAccessService service = new ApplicationAccessService();

        #region Login
        [AllowAnonymous]
        public ActionResult Login(string returnUrl)
        {
            LoginFormVM model = new LoginFormVM();
            // Storing the return URL on the model lets the POST action read it back from the bound
            // form model.
            model.ReturnUrl = returnUrl;
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Login(LoginFormVM model)
        {
            if (ModelState.IsValid)
            {
                // Nothing returned here is inspected; control goes straight on to choosing the
                // redirect.
                service.Login(model, Request.GetOwinContext());
                // IsLocalUrl accepts only paths on this site, so an absolute URL to another host
                // falls through to the home page instead.
                if (!string.IsNullOrEmpty(model.ReturnUrl) && Url.IsLocalUrl(model.ReturnUrl))
                {
                    return Redirect(model.ReturnUrl);
                }
                else
                {
                    return RedirectToAction("Index", "Home");
                }
            }
            else
            {
                // Redisplays the form with the user's entries and validation errors.
                return View(model);
            }
        }
        #endregion

        #region Logout
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Logout()
        {
            service.Logout(Request.GetOwinContext());
            return RedirectToAction("Index", "Home");
        }
        #endregion

        #region Unauthorized
        [Authorize]
        public ActionResult Unauthorized(UnauthorizedFormVM model)
        {
            // The service's return value replaces the bound model and is what the view renders.
            model = service.LoadUsers(model);
            return View(model);
        }
        #endregion

        /// <summary>
        /// This and the following status actions render their views with no model and carry no
        /// authorization attribute.
        /// </summary>
        public ActionResult DatabaseNotSupported()
        {
            return View();
        }

        public ActionResult RemoteAccessDisallowed()
        {
            return View();
        }

        public ActionResult LicenseInvalid()
        {
            return View();
        }

        public ActionResult FeatureNotSupported()
        {
            return View();
        }
    }
}
