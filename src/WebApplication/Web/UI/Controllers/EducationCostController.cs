/*
 * Controller for education cost records, reachable only through the AuthorizeModule filter set to
 * the EducationCost module. Index lists records from a search form. Create and Edit post to
 * EducationCostService, then redirect to Details. Details sends its buttons to Edit or Delete by
 * the submitted button value. Every redirect carries an optional messageInfo that the target
 * action puts in ViewBag.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.EducationCostModule;
using ClassLibrary.Service.EducationCostModule.Models;
using System;
using System.Web;
using System.Web.Mvc;
using WebApplication.Web.UI.Extensions.Filters;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.EducationCost)]
    public class EducationCostController : Controller
    {
        /// <summary>
        /// A new service comes with each controller, and the default MVC controller factory builds
        /// one controller per request, so requests do not share this service.
        /// </summary>
        EducationCostService educationCostService = new EducationCostService();

        // GET: EducationCost
        public ActionResult Index(EducationCostSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationCostService.GetEducationCost(model));
        }

        public ActionResult Create()
        {
            EducationCostCreateFormVM model = new EducationCostCreateFormVM();

            return View(model);
        }

        [HttpPost]
        public ActionResult Create(EducationCostCreateFormVM model, string submit)
        {
            if (ModelState.IsValid)
            {
                // Only the button whose value is exactly "Simpan" saves; any other submit
                // re-renders the form with the posted values.
                if (submit == "Simpan")
                {
                    var result = educationCostService.CreateEducationCost(model);

                    return RedirectToAction("Details", new { id = result.EducationCostId, messageInfo = "Data berhasil disimpan" });
                }

                return View(model);
            }

            return View(model);
        }

        public ActionResult Edit(int id)
        {    
            // Edit, Details and Delete all load the same EducationCostEditFormVM through
            // LoadEditForm.
            return View (educationCostService.LoadEditForm(id));

        }

        [HttpPost]
        public ActionResult Edit(EducationCostEditFormVM model)
        {
            if (ModelState.IsValid)
            {
                educationCostService.EditSave(model);
                return RedirectToAction("Details", new { id = model.EducationCostId, messageInfo = "Data berhasil disimpan" });
            }  
            return View(model);
        }

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationCostService.LoadEditForm(id));
        }

        [HttpPost]
        public ActionResult Details(EducationCostEditFormVM model, string submit)
        {
            // Buttons are told apart by their submit value; an unrecognised value re-renders
            // Details from the posted model.
            if(submit == "Edit")
            {
                return RedirectToAction("Edit", new { id = model.EducationCostId });
            }

            if(submit == "Hapus")
            {
                return RedirectToAction("Delete", new { id = model.EducationCostId});
            }

            return View(model);
        }

        public ActionResult Delete(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationCostService.LoadEditForm(id));         
        }

        [HttpPost]
        public ActionResult Delete(EducationCostEditFormVM model, string submit)
        {
            educationCostService.DeleteEducationCost(model);

            // The service call runs first and IsDeletable is read afterwards. True sends the user
            // to Index and false keeps them on this record's Details page, each with its own
            // message.
            if (model.IsDeletable())
            {
                return RedirectToAction("Index", new { id = model.EducationCostId, messageInfo = "Data berhasil dihapus" });
            }
            else
            {
                return RedirectToAction("Details", new { id = model.EducationCostId, messageInfo = "Data berhasil dinonaktifkan" });
            }
        }
    }
}
