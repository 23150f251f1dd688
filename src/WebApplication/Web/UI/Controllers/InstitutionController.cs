/*
 * Manages the single institution record and its branches. Every action hands loading or saving to
 * one InstitutionService and then either renders a view or redirects with a message in the query
 * string. Branches go through create, details, edit and delete pages. The details page posts back
 * a button label that sends the user to edit or to delete, and the delete page posts again to
 * carry out the delete. Messages set by a redirect are copied into ViewBag by the GET action that
 * receives them.
 */
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.InstitutionModule;
using ClassLibrary.Service.InstitutionModule.Models;
using ClassLibrary.Service.Models;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.Institution)]
    public class InstitutionController : Controller
    {
        /// <summary>
        /// The service is created along with the controller, and MVC makes a new controller for
        /// each request, so requests share nothing through this field.
        /// </summary>
        InstitutionService institutionService=new InstitutionService();
        // GET: Yayasan/Lembaga
        public ActionResult Index(string messageInfo, string messageInfoBranch)
        {
            var modelDetail=institutionService.GetInstitution();
            // Institution and branch feedback use separate slots so each can be shown on its own.
            // Both come from redirect query strings and are null on a plain visit.
            ViewBag.messageInfo=messageInfo;
            ViewBag.messageInfoBranch = messageInfoBranch;
            return View(modelDetail);
        }
        // GET: Yayasan/Lembaga/Edit
        public ActionResult EditInstitution()
        {
            return View(institutionService.LoadEditInstitutionForm());
        }
        // POST: Yayasan/Lembaga/Edit
        [HttpPost]
        public ActionResult EditInstitution(InstitutionEditFormVM model)
        {
            if(ModelState.IsValid)
            {
                institutionService.EditInstitutionSave(model);
                // Redirecting after a successful save means refreshing the page does not post the
                // form again. Invalid input falls through and shows the posted model with its
                // errors.
                return RedirectToAction("Index", new { messageInfo= "Data yayasan / lebaga berhasil disimpan." });
            }
            return View(model);
        }

        // GET: CabangYayasan/Lembaga/Create
        public ActionResult CreateInstitutionBranch()
        {
            return View();
        }

        // POST: CabangYayasan/Lembaga/Create
        [HttpPost]
        public ActionResult CreateInstitutionBranch(InstitutionBranchCreateFormVM model)
        {
            if (ModelState.IsValid)
            {
                // The service returns the new branch's id, which the redirect uses to open that
                // branch's details page.
                var InstitutionBranchId = institutionService.CreateInstitutionBranch(model);
                return RedirectToAction("DetailsInstitutionBranch", new { id = InstitutionBranchId, messageInfoBranch = "Data cabang yayasan / lebaga " + model.InstitutionBranchName + " berhasil ditambahkan." });
            }
            return View();
        }

        // GET: CabangYayasan/Lembaga/EditInstitutionBranch/5
        public ActionResult EditInstitutionBranch(int id, string messageInfoBranch)
        {
            ViewBag.messageInfoBranch=messageInfoBranch;
            return View(institutionService.LoadInstitutionBranchEditForm(id));
        }

        // POST: CabangYayasan/Lembaga/EditInstitutionBranch/5
        [HttpPost]
        public ActionResult EditInstitutionBranch(InstitutionBranchEditFormVM model)
        {
            if (ModelState.IsValid)
            {
                institutionService.InstitutionBranchEditSave(model);
                // The id for the redirect is read from the posted model, so the edit form must
                // post InstitutionBranchId back.
                return RedirectToAction("DetailsInstitutionBranch", new { id = model.InstitutionBranchId, messageInfoBranch = "Data cabang yayasan / lebaga " + model.InstitutionBranchName + " berhasil disimpan." });
            }
            return View(model);
        }

        // GET: CabangYayasan/Lembaga/DetailsInstitutionBranch/5
        public ActionResult DetailsInstitutionBranch(int id, string messageInfoBranch)
        {
            ViewBag.messageInfoBranch = messageInfoBranch;
            return View(institutionService.LoadInstitutionBranchDetailForm(id));
        }

        // POST: CabangYayasan/Lembaga/DetailsInstitutionBranch/5
        [HttpPost]
        public ActionResult DetailsInstitutionBranch(InstitutionBranchDetailFormVM model, string submit)
        {
            // The posted button text is compared with the display name of SubmitDetail.Delete. Any
            // other value, including null, leads to the edit page.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete))
            {
                return RedirectToAction("DeleteInstitutionBranch", new { id = model.InstitutionBranchId});
            }
            return RedirectToAction("EditInstitutionBranch", new { id = model.InstitutionBranchId });
        }

        // GET: CabangYayasan/Lembaga/DeleteInstitutionBranch/5
        public ActionResult DeleteInstitutionBranch(int id)
        {
            return View(institutionService.LoadInstitutionBranchDetailForm(id));
        }

        // POST: CabangYayasan/Lembaga/DeleteInstitutionBranch/5
        [HttpPost]
        public ActionResult DeleteInstitutionBranch(InstitutionBranchDetailFormVM model,string submit)
        {
            // Delete and ForceDelete both go to the same service call, and the returned
            // DeleteInfoVM.Action reports whether the branch was actually removed.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete)|| submit == model.GetEnumSubmitDisplayName(SubmitDetail.ForceDelete))
            {
                DeleteInfoVM deleteInfoVM = institutionService.InstitutionBranchDelete(model);
                if(deleteInfoVM.Action == DeleteInfoAction.DeleteInstitutionBranch)
                {
                    // A removed branch has no details page left to show, so the user goes to
                    // Index. Otherwise the user returns to the branch details with the service's
                    // message.
                    return RedirectToAction("Index", new { messageInfoBranch = deleteInfoVM.Message  });
                }
                return RedirectToAction("DetailsInstitutionBranch", new { id = model.InstitutionBranchId, messageInfoBranch = deleteInfoVM.Message });
                
            }
            // Any other button value skips the delete and goes back to Index without a message.
            return RedirectToAction("Index");
        }
    }
}
