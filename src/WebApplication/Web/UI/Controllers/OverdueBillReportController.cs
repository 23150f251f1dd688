/*
 * Shows the overdue bill report on screen and exports it as an Excel workbook, both built by
 * OverdueBillReportService.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.OverdueBillReportModule;
using ClassLibrary.Service.OverdueBillReportModule.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.OverdueBillReport)]
    public class OverdueBillReportController : Controller
    {
        OverdueBillReportService service = new OverdueBillReportService();

        // GET: Tunggakan
        public ActionResult Index(OverdueBillReportSearchFromVM model)
        {
            // The search fields are bound from the query string. If they fail validation, the
            // search model is shown again without running the report.
            if(ModelState.IsValid)
            {
                return View(service.LoadReport(model, false));
            }
            return View(model);
        }

        public FileResult DownloadReport(int? EducationYearId)
        {
            // EducationYearId may be null and is passed on unchanged. The returned stream becomes
            // the download body, with the xlsx MIME type and a fixed file name.
            var stream = service.DownlodReport(EducationYearId);

            return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Tunggakan.xlsx");

        }
    }
}
