/*
 * Lists payments and cancels a chosen one. PaymentCancellationService handles the search and the
 * cancellation, while PaymentService loads the payment shown on the cancel page. A successful
 * cancel redirects to the list with a message. If validation fails, the payment details are
 * reloaded from the id in the posted form.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentCancellationModule;
using ClassLibrary.Service.PaymentCancellationModule.Models;
using ClassLibrary.Service.PaymentModule;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.PaymentCancellation)]
    public class PaymentCancellationController : Controller
    {
        PaymentCancellationService service = new PaymentCancellationService();
        PaymentService paymentService = new PaymentService();

        // GET: PembatalanPembayaran
        public ActionResult Index(PaymentSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(service.GetPayment(model));
        }

        // GET: PembatalanPembayaran/
        public ActionResult Cancel(int PaymentId)
        {
            // The cancel page shows the payment's details, and its form posts back a
            // PaymentCancellationCreateFormVM.
            return View(paymentService.LoadDetailPayment(PaymentId));
        }

        // POST: PembatalanPembayaran/
        [HttpPost]
        public ActionResult Cancel(PaymentCancellationCreateFormVM modelPaymentCancellation, string submit)
        {
            if (ModelState.IsValid)
            {
                var paymentCancellation = service.CancelPayment(modelPaymentCancellation);
                // The success message uses the PaymentId of the cancellation returned by the
                // service as the receipt number.
                return RedirectToAction("Index", new { messageInfo = "Pembayaran dengan nomor kwitansi "+paymentCancellation.PaymentId + " berhasil dibatalkan." });
            }
            // This view's model is payment detail data, not the posted form, so it is loaded again
            // from the posted PaymentId.
            return View(paymentService.LoadDetailPayment(modelPaymentCancellation.PaymentId));
        }
    }
}
