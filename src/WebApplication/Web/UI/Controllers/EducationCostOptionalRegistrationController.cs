/*
 * Controller, limited to the EducationCostOptionalRegistration module, for registering students to
 * one education cost, or cancelling their registration; the cost is identified by the route id.
 * The GET action loads a student search form for that cost. The POST action applies the change
 * through the service, builds a message naming the student and re-renders the same search.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationCostOptionalRegistrationModule;
using ClassLibrary.Service.EducationCostOptionalRegistrationModule.Models;
using System;
using System.Web;
using System.Web.Mvc;
using WebApplication.Web.UI.Extensions.Filters;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.EducationCostOptionalRegistration)]
    public class EducationCostOptionalRegistrationController : Controller
    {
        EducationCostOptionalRegistrationService service = new EducationCostOptionalRegistrationService();

        // GET: EducationCostOptionalRegistration
        public ActionResult Index(EducationCostOptionalRegistrationSearchFormVM model)
        {
            return View(service.GetEducationCost(model));
        }

        [HttpGet]
        public ActionResult ManageStudent(int id, EducationCostOptionalSearchStudentFormVM model, string messageInfo)
        {
            model.EducationCostId = id;
            ViewBag.messageInfo = messageInfo;
            return View(service.LoadSearchStudentForm(model));
        }

        [HttpPost]
        public ActionResult ManageStudent(int id, EducationCostOptionalRegisterUnRegisterFormVM modelRegistrationForm, string messageInfo)
        {
            // The route id overrides any EducationCostId posted in the form.
            modelRegistrationForm.EducationCostId = id;
            if (ModelState.IsValid)
            {
                service.registration(modelRegistrationForm);

                if(modelRegistrationForm.EducationCostOptionalStatus == EducationCostOptionalStatusEnum.Register)
                {
                    messageInfo = "Siswa " + modelRegistrationForm.Student.Name + " (" + modelRegistrationForm.Student.IdentificationNumber + ") berhasil di-registrasikan ke biaya pilihan ini";
                }
                else
                {
                    messageInfo = "Siswa " + modelRegistrationForm.Student.Name + " (" + modelRegistrationForm.Student.IdentificationNumber + ") dibatalkan registrasi dari biaya pilihan ini";
                }

                // Clearing ModelState makes the HTML helpers render the reloaded model instead of
                // the posted values.
                ModelState.Clear();
            }

            ViewBag.messageInfo = messageInfo;
            // The search criteria posted with the form are reused, so the list shows the same
            // search after the change. When validation fails, the incoming messageInfo is shown
            // unchanged.
            return View(service.LoadSearchStudentForm(modelRegistrationForm.SearchStudentFormVM));
        }
    }
}
