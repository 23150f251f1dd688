/*
 * Shows bill and payment information behind a module-level authorization check and exports it as
 * an Excel workbook. Index lets the service fill the bound search model when it validates. The
 * download action passes the filter values to the service and streams the result back.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.BillAndPaymentInformationModule;
using ClassLibrary.Service.BillAndPaymentInformationModule.Models;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.BillAndPaymentInformation)]
    public class BillAndPaymentInformationController : Controller
    {
        private BillAndPaymentInformationService service = new BillAndPaymentInformationService();
        public ActionResult Index(BillAndPaymentInformationSearchFormVM model)
        {
            if (ModelState.IsValid)
            {
                model = service.GetBillAndPayment(model, false);
                return View(model);
            }
            else
            {
                return View(model);
            }
        }

        /// <summary>
        /// Both filters are bound by name from the request; EducationYearId is null when not
        /// supplied.
        /// </summary>
        public FileResult DownloadBillAndPaymentInformation(int? EducationYearId, string IdentificationNumber)
        {
            MemoryStream stream = service.DownlodBillAndPaymentInformation(EducationYearId, IdentificationNumber);
            // FileStreamResult disposes the stream after writing it; the content type is the
            // OpenXML spreadsheet type matching the .xlsx name.
            return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Tagihan-dan-Pembayaran.xlsx");
        }
    }
}
