/*
 * Lists payment cancellations that match search filters bound from the query string, with the
 * lookup done by PaymentCancellationInformationService.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentCancellationInformationModule;
using ClassLibrary.Service.PaymentCancellationInformationModule.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.PaymentCancellationInformation)]
    public class PaymentCancellationInformationController : Controller
    {
        PaymentCancellationInformationService service = new PaymentCancellationInformationService();

        // GET: InformasiPembatalanPembayaran
        public ActionResult Index(PaymentCancellationInformationSearchFormVM model)
        {
            // The search model goes to the service without a ModelState check, so empty or unbound
            // filters are passed as they are.
            return View(service.GetPaymentCancellation(model));
        }
    }
}
