/*
 * Manages user accounts for holders of the KelolaUser permission, with all reads and writes done
 * through one UserAccessService. Create, Edit and Delete POSTs redirect after they succeed,
 * putting a messageInfo value in the query string that Index, Edit and Details copy into ViewBag
 * for display. Details and Delete POSTs compare the clicked button's text with
 * GetEnumSubmitDisplayName to choose where to go next.
 */
using System.Web.Mvc;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.UserAccessModule.Models;
using ClassLibrary.Service.UserAccessModule;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ClassLibrary.Entities.Models.ModuleEnum.KelolaUser)]
    public class UserAccessController : Controller
    {
        UserAccessService userAccessService = new UserAccessService();

        [HttpGet]
        public ActionResult Index(UserAccessSearchFormVM model, string messageInfo)
        {
            // The value comes from the query string of an earlier redirect and is null when the
            // page is opened directly.
            ViewBag.messageInfo = messageInfo;

            UserAccessDataVM dt = userAccessService.GetUserAccess(model);

            return View(dt);
        }

        public ActionResult Create()
        {
            UserAccessCreateVM model = new UserAccessCreateVM();

            return View(model);
        }

        [HttpPost]
        public ActionResult Create(UserAccessCreateVM model)
        {
            if (ModelState.IsValid)
            {
                int userId = userAccessService.CreateNewUserAccess(model);
                // The success message includes the new account's email address, and Details opens
                // the id the service returned.
                return RedirectToAction("Details", new { id = userId, messageInfo = "Data user " + model.Email + " berhasil ditambahkan." });
            }
            else
            {
                return View(model);
            }
        }

        public ActionResult Edit(int id, string messageInfo)
        {
            UserAccessEditVM model = userAccessService.LoadEditForm(id);

            ViewBag.messageInfo = messageInfo;

            return View(model);
        }

        [HttpPost]
        public ActionResult Edit(UserAccessEditVM model)
        {
            if (ModelState.IsValid)
            {
                // The redirect uses the UserId posted with the form, not anything returned by the
                // service.
                userAccessService.EditUserAccess(model);
                return RedirectToAction("Details", new { id = model.UserId, messageInfo = "Perubahan berhasil disimpan." });
            }
            else
            {
                return View(model);
            }
        }

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;

            UserAccessDetailVM model = userAccessService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Details(UserAccessDetailVM model, string submit)
        {
            // Only the Delete button's text leads to the confirmation page, and any other value,
            // including none, opens Edit.
            if (submit == model.GetEnumSubmitDisplayName(Submit.Delete))
            {
                return RedirectToAction("Delete", new { id = model.UserId });
            }
            else
            {
                return RedirectToAction("Edit", new { id = model.UserId });
            }
        }

        public ActionResult Delete(int id)
        {
            UserAccessDetailVM model = userAccessService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost()]
        public ActionResult Delete(UserAccessDetailVM model, string submit)
        {
            // The delete runs before the button is checked, so every POST reaches
            // DeleteUserAccess. The submit value only chooses the redirect: the Delete button goes
            // to Index, and any other value returns to Details with the deactivated message.
            userAccessService.DeleteUserAccess(model);
            if (submit == model.GetEnumSubmitDisplayName(Submit.Delete))
            {
                return RedirectToAction("Index", new { messageInfo = "Data berhasil dihapus" });
            }
            else
            {
                return RedirectToAction("Details", new { id = model.UserId, messageInfo = "Data berhasil dinonaktifkan" });
            }
        }
    }
}
