/*
 * Shows a searchable student list to users who hold the DataSiswa module permission. The search
 * form is bound from the request, passed to StudentInformationService, and the resulting view
 * model goes straight to the Index view.
 */
using System.Web.Mvc;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.UserAccessModule.Models;
using ClassLibrary.Service.UserAccessModule;
using ClassLibrary.Service.StudentInformationModule;
using ClassLibrary.Service.StudentInformationModule.Models;
using ClassLibrary.Service.StudentModule;
using ClassLibrary.Service.StudentModule.Models;
using ClassLibrary.Entities.Models;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.DataSiswa)]
    public class StudentInformationController : Controller
    {
        StudentInformationService service = new StudentInformationService();

        public ActionResult Index(StudentInformationSearchFormVM model)
        {
            StudentInformationDataVM data = service.GetStudent(model);
            return View(data);
        }
    }
}
