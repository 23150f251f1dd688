/*
 * Lists, creates and edits class groups for any authenticated user. The create and edit POSTs save
 * through the service and then redirect to Details with the record id and a message in the query
 * string. A browser refresh therefore reloads Details instead of resubmitting the form. Index and
 * Details copy that message into ViewBag for the view.
 */
using ClassLibrary.Service.ClassGroupModule;
using ClassLibrary.Service.ClassGroupModule.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [Authorize]
    public class ClassGroupController : Controller
    {
        private ClassGroupService classGroupService = new ClassGroupService();
        /// <summary>
        /// messageInfo arrives from a redirect's query string and is null when the page is opened
        /// directly.
        /// </summary>
        public ActionResult Index(ClassGroupSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            model = classGroupService.GetClassGroup(model);
            return View(model);
        }

        public ActionResult Create()
        {
            ClassGroupCreateFormVM model = new ClassGroupCreateFormVM();
            return View(model);
        }

        [HttpPost]
        public ActionResult Create(ClassGroupCreateFormVM model)
        {
            if (ModelState.IsValid)
            {
                // The service returns the new record's id, which becomes the Details route value.
                int id = classGroupService.CreateClassGroup(model);
                return RedirectToAction("Details", new { id = id, messageInfo = "Data berhasil disimpan" });
            }
            else
            {
                return View(model);
            }
        }

        public ActionResult Edit(int id)
        {
            ClassGroupEditFormVM model = classGroupService.LoadEditForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Edit(ClassGroupEditFormVM model)
        {
            if (ModelState.IsValid)
            {
                // EditSave returns the id used for the redirect to Details.
                int id = classGroupService.EditSave(model);
                return RedirectToAction("Details", new { id = id, messageInfo = "Data berhasil disimpan" });
            }
            else
            {
                return View(model);
            }
        }

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            // Only the message is passed; this action gives the view no model.
            return View();
        }
    }
}
