// Stand-in for Microsoft.Owin.Host.SystemWeb and Microsoft.Owin.Security, which are not served here:
// Request.GetOwinContext() and the sign-in, sign-out and current user that the services use, done with
// forms authentication.
using System.Security.Claims;
using System.Web;
using System.Web.Security;

namespace Microsoft.Owin
{
    public class OwinContext
    {
        public OwinContext(HttpContextBase context) { Authentication = new AuthenticationManager(context); }

        public AuthenticationManager Authentication { get; }
    }

    public class AuthenticationManager
    {
        private readonly HttpContextBase context;

        public AuthenticationManager(HttpContextBase context) { this.context = context; }

        public ClaimsPrincipal User => context.User as ClaimsPrincipal ?? new ClaimsPrincipal(context.User);

        public void SignIn(ClaimsIdentity identity) => FormsAuthentication.SetAuthCookie(identity.Name, false);

        public void SignOut() => FormsAuthentication.SignOut();
    }
}

namespace System.Web
{
    public static class OwinRequestExtensions
    {
        public static Microsoft.Owin.OwinContext GetOwinContext(this HttpRequestBase request) => new Microsoft.Owin.OwinContext(request.RequestContext.HttpContext);
    }
}
