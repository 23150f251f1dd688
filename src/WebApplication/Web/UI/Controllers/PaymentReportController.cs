/*
 * Shows a payment report for search criteria given in the GET query string, built by
 * PaymentReportService.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentReportModule;
using ClassLibrary.Service.PaymentReportModule.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.PaymentReport)]
    public class PaymentReportController : Controller
    {
        PaymentReportService service = new PaymentReportService();
        // GET: LaporanPembayaranHarian
        [HttpGet]
        public ActionResult Index(PaymentReportSearchFormVM model)
        {

            // If the bound criteria fail validation, the search model is shown again and the
            // report is not built.
            if (ModelState.IsValid)
            {
                return View(service.GetPaymentDetail(model));
            }
            return View(model);
        }
    }
}
