/*
 * Global MVC exception filter that walks the exception and its inner exceptions and, on a
 * connection-level database failure, redirects to the DatabaseNotSupported page instead of showing
 * the error.
 */
using System;
using System.Net.Sockets;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Extensions.Filters
{
    public class DatabaseNotSupportedFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext filterContext)
        {
            for (Exception e = filterContext.Exception; e != null; e = e.InnerException)
            {
                // refused or timed-out connections, failed sign-in to the server (28xxx), unknown database (3D000)
                if (e is SocketException || e is TimeoutException || e is Npgsql.PostgresException p && (p.SqlState.StartsWith("28") || p.SqlState == "3D000"))
                {
                    filterContext.Result = new RedirectResult("~/ApplicationAccess/DatabaseNotSupported");
                    // Marking the exception handled stops the default error handling; any other
                    // exception passes through untouched.
                    filterContext.ExceptionHandled = true;
                    return;
                }
            }
        }
    }
}
