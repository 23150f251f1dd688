/*
 * Controller, limited to the EducationYear module, that creates, edits, shows and deletes
 * education years and manages the class groups of each class level. Creation is a multi-step form
 * that picks its view from whether class-level counts are present and which button was pressed.
 * Save, edit and delete results redirect to Details or Index with a messageInfo. Submit values are
 * compared with what GetEnumSubmitDisplayName returns for an enum member, so a view's button value
 * must produce that same string.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service;
using ClassLibrary.Service.EducationYearModule;
using ClassLibrary.Service.EducationYearModule.Models;
using ClassLibrary.Service.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebApplication.Web.UI.Extensions.Filters;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.EducationYear)]
    public class EducationYearController : Controller
    {
        EducationYearService educationYearService = new EducationYearService();
        // GET: EducationYear
        public ActionResult Index(EducationYearSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationYearService.GetEducationYear(model));
        }

        public ActionResult Create()
        {
            var model = new EducationYearCreateFromVM();
            return View(model);
        }

        [HttpPost]
        public ActionResult Create(EducationYearCreateFromVM model, string submit)
        {
            // On the valid path, a form with no class-level counts yet goes to the count step;
            // once counts exist, Simpan saves and any other button moves to the detail step. For
            // example, a first valid submit with an empty list shows CreateFromClassLevelCount,
            // the next submit from there shows CreateFromClassLevelDetail, and Simpan from that
            // page saves.
            if (ModelState.IsValid)
            {                
                if (model.EducationYearCreateFromClassLevelCountVMs.Count() <= 0)
                {                    
                    return View("CreateFromClassLevelCount", educationYearService.LoadCreateForm(model));
                }

                if(submit == model.GetEnumSubmitDisplayName(SubmitCreate.Simpan))
                {
                    var educationYearId = educationYearService.CreateEducationYear(model);

                    return RedirectToAction("Details", new { id = educationYearId });
                }

                return View("CreateFromClassLevelDetail", educationYearService.LoadCreateForm(model));
            }

            // When validation fails nothing is saved. With no counts the first Create view
            // returns, Simpan stays on the detail step so its errors show, and any other button
            // returns to the count step.
            if (model.EducationYearCreateFromClassLevelCountVMs.Count() <= 0)
            { 
                return View(model);
            }

            if (submit == model.GetEnumSubmitDisplayName(SubmitCreate.Simpan))
            {
                return View("CreateFromClassLevelDetail", educationYearService.LoadCreateForm(model));                
            }

            return View("CreateFromClassLevelCount", educationYearService.LoadCreateForm(model));
        }

        public ActionResult Edit(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationYearService.LoadEditForm(id));
        }

        [HttpPost]
        public ActionResult Edit(EducationYearEditFromVM model)
        {
            if (ModelState.IsValid)
            {
                // EditSave returns the id used for the redirect.
                var educationYearId = educationYearService.EditSave(model);

                return RedirectToAction("Details", new { id = educationYearId, messageInfo = "Data berhasil disimpan" });
                
            }
            else
            {
                return View(model);
            }
            

        }

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            return View(educationYearService.LoadDetailForm(id));
        }

        [HttpPost]
        public ActionResult Details(EducationYearDetailFromVM model, string submit)
        {
            // Only the Delete button leads to the Delete page; any other submit, including one
            // with no value, opens Edit.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete))
            {
                return RedirectToAction("Delete", new { id = model.EducationYearId });
            }
            else
            {
                return RedirectToAction("Edit", new { id = model.EducationYearId });
            }
        }

        public ActionResult Delete(int id)
        {
            return View(educationYearService.LoadDetailForm(id));
        }

        [HttpPost]
        public ActionResult Delete(EducationYearDetailFromVM model, string submit)
        {
            // Both delete buttons run the same service call, and DeleteInfoVM.Action decides the
            // outcome. Delete returns to Index, while anything else returns to this year's
            // Details, both with the service's message. Any other submit goes back to Index
            // without calling the service.
            if(submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete) || submit == model.GetEnumSubmitDisplayName(SubmitDetail.NonActiveDelete))
            {
                var deleteInfoVM = educationYearService.Delete(model);

                if(deleteInfoVM.Action == DeleteInfoAction.Delete)
                {
                    return RedirectToAction("Index", new { messageInfo = deleteInfoVM.Message });
                }
                else
                {
                    return RedirectToAction("Details", new { id = model.EducationYearId, messageInfo = deleteInfoVM.Message });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }

        public ActionResult ManageClassGroup(int EducationYearId, int ClassLevelId, string ActionFrom)
        {
            return View(educationYearService.LoadManageClassgroupForm(EducationYearId, ClassLevelId));
        }

        [HttpPost]
        public ActionResult ManageClassGroup(EducationYearManageClassGroupFromVM model, string submit, string ActionFrom)
        {
            if (ModelState.IsValid)
            {
                if(model.GetEnumSubmitDisplayName(SubmitManageClassGroup.AddClassGroup) == submit)
                {
                    // Clearing ModelState makes the view render the updated list and the emptied
                    // ClassGroupName instead of the posted values. It also drops earlier errors
                    // before the name check.
                    ModelState.Clear();
                    if (string.IsNullOrEmpty(model.ClassGroupName))
                    {
                        ModelState.AddModelError("ClassGroupName", "Harus diisi");
                    }
                    else
                    {
                        // The added row starts with ClassGroupId 0 and an empty ClassGroupNameOld,
                        // and it lives only in the posted model until Simpan is pressed.
                        model.EducationYearManageClassGroupFromDetailClassGroupVMs.Add(new EducationYearManageClassGroupFromDetailClassGroupVM
                        {
                            ClassGroupId = 0,
                            ClassGroupName = model.ClassGroupName,
                            ClassGroupNameOld = "",
                            IsDeleteRequsted = false
                        });

                        model.ClassGroupName = "";
                    }
                }

                if (model.GetEnumSubmitDisplayName(SubmitManageClassGroup.Simpan) == submit)
                {
                    model = educationYearService.LoadManageClassgroupSave(model);

                    // ActionFrom comes from the request, so the caller chooses which action of
                    // this controller receives the redirect.
                    return RedirectToAction(ActionFrom, new { id = model.EducationYearId, messageInfo = "Data berhasil disimpan"});
                }
                
            }

            return View(model);
        }
    }
}
