/*
 * Manages school records through list, create, details, edit and delete pages backed by one
 * SchoolService. Saves follow post-redirect-get: after success the user is sent to the details
 * page with a message in the query string, which the receiving GET action puts into ViewBag. The
 * details page posts a button label that leads to edit or to delete, and the delete page posts
 * again to carry out the delete, whose result decides where the user lands.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.SchoolModule;
using ClassLibrary.Service.SchoolModule.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.School)]
    public class SchoolController : Controller
    {
        SchoolService schoolService = new SchoolService();

        // GET: Sekolah
        public ActionResult Index(SchoolSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(schoolService.GetSchool(model));
        }

        // GET: Sekolah/Create
        public ActionResult Create()
        {
            // The create form starts from an empty model.
            SchoolCreateFormVM model = new SchoolCreateFormVM();
            return View(model);
        }

        // POST: Sekolah/Create
        [HttpPost]
        public ActionResult Create(SchoolCreateFormVM model)
        {
            if (ModelState.IsValid)
            {
                // The service returns the new school's id, which the redirect uses to open its
                // details page.
                var SchoolId = schoolService.CreateSchool(model);
                return RedirectToAction("Details", new { id = SchoolId, messageInfo = "Data berhasil ditambahkan." });
            }

            return View(model);
        }

        // GET: Sekolah/Edit/5
        public ActionResult Edit(int id,string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(schoolService.LoadEditForm(id));
        }

        // POST: Sekolah/Edit/5
        [HttpPost]
        public ActionResult Edit(SchoolEditFormVM model)
        {
            if (ModelState.IsValid)
            {
                schoolService.EditSave(model);
                // The redirect uses SchoolId from the posted model, so the edit form must post it
                // back.
                return RedirectToAction("Details", new { id = model.SchoolId, messageInfo = "Data berhasil disimpan." });
            }
            return View(model);
        }

        // GET: Sekolah/Details/5
        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(schoolService.LoadDetailForm(id));
        }

        // POST: Sekolah/Details/5
        [HttpPost]
        public ActionResult Details(SchoolDetailFormVM model, string submit)
        {
            // Only the exact Edit label leads to the edit page. Any other value, including null,
            // leads to the delete confirmation.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Edit))
            {
                return RedirectToAction("Edit", new { id = model.SchoolId });
            }
            return RedirectToAction("Delete", new { id = model.SchoolId });

        }

        // GET: Sekolah/Delete/5
        public ActionResult Delete(int id)
        {
            // The delete confirmation reuses the details model, so its form posts back a
            // SchoolDetailFormVM.
            return View(schoolService.LoadDetailForm(id));
        }

        // POST: Sekolah/Delete/5
        [HttpPost]
        public ActionResult Delete(SchoolDetailFormVM model, string submit)
        {
            // Delete and ForceDelete both go to the same service call, which tells the two apart.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete)|| submit == model.GetEnumSubmitDisplayName(SubmitDetail.ForceDelete))
            {
                var deleteInfoVM= schoolService.DeleteSchool(model);
                // Only when the school was removed does the user go to the list. Otherwise the
                // record still exists and its details page shows the service's message.
                if (deleteInfoVM.Action== DeleteInfoAction.DeleteSchool)
                {
                    return RedirectToAction("Index", new { messageInfo = deleteInfoVM.Message });
                }
                return RedirectToAction("Details", new { id = model.SchoolId, messageInfo = deleteInfoVM.Message });
            }
            // Any other button value skips the delete and returns to the list.
            return RedirectToAction("Index");
        }
    }
}
