/*
 * Maintains educational levels and their ordered class levels. Create uses two stages: first the
 * level and its number of school years, then a generated list of class levels. The record is
 * created only when that list's length matches the year count. The Create, Edit, Details and
 * Delete POSTs branch on the submit button's text, compared against display names from
 * GetEnumSubmitDisplayName. Every finished operation redirects with messageInfo in the query
 * string.
 */
using ClassLibrary.Service.EducationalLevelModule;
using ClassLibrary.Service.EducationalLevelModule.Models;
using ClassLibrary.Service.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ClassLibrary.Entities.Models.ModuleEnum.EducationalLevel)]
    public class EducationalLevelController : Controller
    {
        private EducationalLevelService EducationalLevelService = new EducationalLevelService();

        [HttpGet]
        public ActionResult Index(EducationalLevelSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            model = EducationalLevelService.GetEducationalLevel(model);
            return View(model);
        }

        #region Create

        public ActionResult Create()
        {
            EducationalLevelCreateFormVM model = new EducationalLevelCreateFormVM();
            return View(model);
        }

        [HttpPost]
        public ActionResult Create(EducationalLevelCreateFormVM model, string submit)
        {
            // The MasukkanGambar button skips validation: it clears the class-level list and
            // redisplays the first-stage form.
            if (submit == model.GetEnumSubmitDisplayName(Submit.MasukkanGambar))
            {
                model.EducationalLevelCreateFormDetailClassLevelVMs = new List<EducationalLevelCreateFormDetailClassLevelVM>();
                return View(model);
            }
            else if (ModelState.IsValid)
            {
                // A count that differs from NumberOfSchoolYears means the second stage has not
                // been filled for the current count, so the list is rebuilt. Example:
                // NumberOfSchoolYears 3 with an empty list yields three entries ordered 1, 2, 3.
                // Their names are "Kelas " plus Helper.Roman's numeral for 1, 2 and 3.
                if (model.EducationalLevelCreateFormDetailClassLevelVMs.Count != model.NumberOfSchoolYears)
                {
                    model.EducationalLevelCreateFormDetailClassLevelVMs = new List<EducationalLevelCreateFormDetailClassLevelVM>();
                    for (int i = 0; i < model.NumberOfSchoolYears; i++)
                    {
                        model.EducationalLevelCreateFormDetailClassLevelVMs.Add(new EducationalLevelCreateFormDetailClassLevelVM()
                        {
                            ClassLevelOrder = i + 1,
                            Name = "Kelas " + Helper.Roman.ToRomanNumeral(i + 1),
                            Detail = "Kelas " + Helper.Roman.ToRomanNumeral(i + 1),
                        });
                    }
                    // The second stage uses another view name but still posts back to this Create
                    // action.
                    return View("CreateDetailClassLevel", model);
                }
                else
                {
                    // With the list matching the year count, the level is created and its returned
                    // id drives the redirect to Details.
                    int id = EducationalLevelService.CreateEducationalLevel(model);
                    return RedirectToAction("Details", new
                    {
                        id = id,
                        messageInfo = "Data jenjang pendidikan " + model.Name + " berhasil ditambahkan."
                    });
                }
            }
            else
            {
                // A non-empty list matching the count means the user was on the second stage, so
                // that view is shown again with its errors. Example: 0 years and an empty list
                // fall back to the first-stage form.
                if (model.EducationalLevelCreateFormDetailClassLevelVMs.Count == model.NumberOfSchoolYears && model.EducationalLevelCreateFormDetailClassLevelVMs.Count != 0)
                {
                    return View("CreateDetailClassLevel", model);
                }
                else
                {
                    return View(model);
                }
            }
        }
        #endregion

        #region Edit

        public ActionResult Edit(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            EducationalLevelEditFormVM model = EducationalLevelService.LoadEditForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Edit(EducationalLevelEditFormVM model, string submit)
        {
            // TambahTingkat adds one class level and saves at once rather than re-rendering the
            // form.
            if (submit == model.GetEnumSubmitDisplayName(SubmitEdit.TambahTingkat) && ModelState.IsValid)
            {
                ModelState.Clear();
                // Example: 4 years becomes 5, and the new entry gets order 5, a matching name and
                // ClassLevelId 0 instead of an existing id.
                model.NumberOfSchoolYears = model.NumberOfSchoolYears + 1;
                model.EducationalLevelEditFormDetailClassLevelVMs.Add(new EducationalLevelEditFormDetailClassLevelVM()
                {
                    ClassLevelOrder = model.NumberOfSchoolYears,
                    Name = "Kelas " + Helper.Roman.ToRomanNumeral(model.NumberOfSchoolYears),
                    Detail = "Kelas " + Helper.Roman.ToRomanNumeral(model.NumberOfSchoolYears),
                    ClassLevelId = 0
                });
                EducationalLevelService.EditSave(model);
                return RedirectToAction("Details", new
                {
                    id = model.EducationalLevelId,
                    messageInfo = "Data jenjang pendidikan " + model.Name + " berhasil disimpan."
                });
            }
            else if (submit == model.GetEnumSubmitDisplayName(SubmitEdit.KurangiTingkat) && ModelState.IsValid)
            {
                ModelState.Clear();
                // Decrementing first makes the new count the index of the last entry. For example,
                // 5 becomes 4 and RemoveAt(4) drops the fifth entry, provided the list length
                // equals the count.
                model.NumberOfSchoolYears = model.NumberOfSchoolYears - 1;
                model.EducationalLevelEditFormDetailClassLevelVMs.RemoveAt(model.NumberOfSchoolYears);
                EducationalLevelService.EditSave(model);
                return RedirectToAction("Details", new
                {
                    id = model.EducationalLevelId,
                    messageInfo = "Data jenjang pendidikan " + model.Name + " berhasil disimpan."
                });
            }
            else if (submit == model.GetEnumSubmitDisplayName(SubmitEdit.Batal))
            {
                // Batal skips validation and discards the posted changes by reloading Edit from
                // stored data.
                return RedirectToAction("Edit", new { id = model.EducationalLevelId });
            }
            else if (ModelState.IsValid)
            {
                // A plain save with a valid model stores the posted class levels as they are.
                EducationalLevelService.EditSave(model);
                return RedirectToAction("Details", new
                {
                    id = model.EducationalLevelId,
                    messageInfo = "Data jenjang pendidikan " + model.Name + " berhasil disimpan."
                });
            }
            else
            {
                // Invalid input, including an invalid TambahTingkat or KurangiTingkat post,
                // redisplays the form with its errors.
                return View(model);
            }

        }
        #endregion

        #region Details

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            EducationalLevelDetailFormVM model = EducationalLevelService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Details(EducationalLevelDetailFormVM model, string submit)
        {
            // This POST only routes: HapusJenjangPendidikan opens the Delete confirmation page,
            // and any other button opens Edit.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.HapusJenjangPendidikan))
            {
                return RedirectToAction("Delete", new { id = model.EducationalLevelId });
            }
            else
            {
                return RedirectToAction("Edit", new { id = model.EducationalLevelId });
            }
        }

        #endregion

        #region Delete

        public ActionResult Delete(int id)
        {
            EducationalLevelDetailFormVM model = EducationalLevelService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Delete(EducationalLevelDetailFormVM model, string submit)
        {
            // Deletion runs for either delete button; any other submit returns to Index and
            // deletes nothing.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.HapusJenjangPendidikan) || submit == model.GetEnumSubmitDisplayName(SubmitDetail.KonfirmasiHapus))
            {
                DeleteInfoVM result = EducationalLevelService.DeleteEducationalLevel(model);

                // The service's result decides the target: RedirectToIndex goes to the list, and
                // any other action returns to Details with the service's message.
                if (result.Action == DeleteInfoAction.RedirectToIndex)
                {
                    return RedirectToAction("Index", new { messageInfo = result.Message });
                }
                else
                {
                    return RedirectToAction("Details", new
                    {
                        id = model.EducationalLevelId,
                        messageInfo = result.Message
                    });
                }
            }
            else
            {
                return RedirectToAction("Index");
            }
        }
        #endregion

    }
}
