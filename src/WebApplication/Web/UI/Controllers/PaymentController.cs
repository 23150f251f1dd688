/*
 * Takes payments against a student's bills in two posts. The first post of the bill form shows a
 * confirmation view, and that view posts back with ActionSubmitOption set to "Save" to store the
 * payment. PaymentService searches students, loads bills, saves payments and loads payment
 * details. ApplicationAccessService finds the signed-in user from the OWIN context so each payment
 * is saved under that user's id.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.ApplicationAccessModule;
using ClassLibrary.Service.PaymentModule;
using ClassLibrary.Service.PaymentModule.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.Payment)]
    public class PaymentController : Controller
    {
        PaymentService paymentService = new PaymentService();
        ApplicationAccessService accessService = new ApplicationAccessService();

        // GET: Pembayaran
        public ActionResult Index(StudentSearchFormVM model)
        {
            return View(paymentService.SearchStudent(model));
        }

        // GET: Pembayaran/BillingDetail/5
        public ActionResult BillingDetail(int id)
        {
            var model = new BillPaymentFormVM();
            // Only the student id is set here, and LoadBillFrom fills in the bills for that
            // student.
            model.StudentId = id;
            return View(paymentService.LoadBillFrom(model));
        }

        // POST: Pembayaran/BillingDetail/5
        [HttpPost]
        public ActionResult BillingDetail(int id, BillPaymentFormVM model)
        {
            if (ModelState.IsValid)
            {
                // Only the confirmation post carries "Save". Any other value is treated as the
                // first post and writes nothing.
                if (model.ActionSubmitOption == "Save")
                {
                    var user = accessService.GetUser(Request.GetOwinContext());
                    var payment = paymentService.SavePayment(model, user.UserId);
                    return RedirectToAction("Details", new { id = payment.PaymentId, messageInfo = "Pembayaran Berhasil Disimpan." });
                }

                // Bills with no positive amount are dropped, so the confirmation lists only bills
                // being paid. For example, amounts 0, 50000 and 0 leave one row.
                model.BillDataVMs = model.BillDataVMs.Where(bd => bd.PaymentAmount > 0).ToList();
                model.ActionSubmitOption = "Save";
                // Clearing ModelState makes the view render the filtered list and the new "Save"
                // value instead of the posted values kept in ModelState.
                ModelState.Clear();
                return View("BillingDetailConfirm",model);
            }
            return View(model);
        }

        // GET: Pembayaran/Details/5
        public ActionResult Details(int id,string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(paymentService.LoadDetailPayment(id));
        }

        // GET: Pembayaran/Print/5
        public ActionResult Print(int id)
        {
            // Print loads the same payment details as Details and renders them through a different
            // view.
            return View(paymentService.LoadDetailPayment(id));
        }
    }
}
