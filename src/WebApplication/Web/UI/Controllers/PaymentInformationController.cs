/*
 * Searches payments using filters bound from the query string and renders the matches returned by
 * PaymentInformationService.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentInformationModule;
using ClassLibrary.Service.PaymentInformationModule.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.PaymentInformation)]
    public class PaymentInformationController : Controller
    {
        PaymentInformationService service = new PaymentInformationService();

        // GET: InformasiPembayaran
        public ActionResult Index(PaymentInformationSearchFormVM model)
        {
            return View(service.GetPayment(model));
        }
    }
}
