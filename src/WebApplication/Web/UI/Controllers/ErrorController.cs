/*
 * Shows a not-found page with the absolute URL of the requested path, rebuilt from the current
 * request.
 */
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    public class ErrorController : Controller
    {
        // GET: Error
        public ActionResult NotFound(string aspxerrorpath)
        {
            if (Request.Url.Port == 80)
            {
                ViewBag.url = Request.Url.Scheme + "://" + Request.Url.DnsSafeHost + aspxerrorpath;
            }
            else
            {
                ViewBag.url = Request.Url.Scheme + "://" + Request.Url.DnsSafeHost + ":" + Request.Url.Port.ToString() + aspxerrorpath;
            }
            return View();
        }
    }
}
