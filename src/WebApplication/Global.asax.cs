/*
 * On start, registers the filter that turns database connection failures into a redirect, and maps
 * controller/action/id with Home/Index as defaults.
 */
using System.Web.Mvc;
using System.Web.Routing;
using WebApplication.Web.UI.Extensions.Filters;

namespace WebApplication
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalFilters.Filters.Add(new DatabaseNotSupportedFilter());
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
