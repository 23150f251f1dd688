/*
 * Serves the student pages: list, create, edit, details, delete and a spreadsheet import, with all
 * data work done by one StudentService held by the controller. GET actions build or load a view
 * model and render it. POST actions check ModelState, call the service and then redirect, passing
 * a messageInfo query value that Details puts in ViewBag. Details and Delete POSTs pick their
 * branch by comparing the clicked button's text with GetEnumSubmitDisplayName. Import writes a
 * result workbook into App_Data under a timestamped name, and Result later reads it back by that
 * name, so Result only works after a successful import.
 */
using System.Web.Mvc;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.StudentModule;
using ClassLibrary.Service.StudentModule.Models;
using ClassLibrary.Entities.Models;
using System.Collections.Generic;
using System;
using System.IO;
using System.Web;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Net.Mime;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Service.ExtClass;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.Siswa)]
    public class StudentController : Controller
    {
        StudentService studentService = new StudentService();

        /// <summary>
        /// The search form is bound from the query string, so an empty request still gets a model
        /// and the service decides what an unfiltered search returns.
        /// </summary>
        public ActionResult Index(StudentSearchFormVM model)
        {
            StudentDataVM data = studentService.GetStudent(model);
            return View(data);
        }

        public ActionResult Create()
        {
            StudentCreateFormVM model = new StudentCreateFormVM();
            return View(model);
        }

        [HttpPost]
        public ActionResult Create(StudentCreateFormVM model)
        {
            if (ModelState.IsValid)
            {
                int StudentId = studentService.CreateStudent(model);
                // Redirecting after the save means a browser refresh reloads Details instead of
                // posting the form again, and the message travels in the query string.
                return RedirectToAction("Details", new { id = StudentId, messageInfo = "Data berhasil ditambahkan." });
            }
            // Invalid input redisplays the same form, and its validation errors are shown next to
            // the fields.
            return View(model);
        }

        public ActionResult Edit(int id)
        {
            StudentEditFormVM model = studentService.LoadEditForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Edit(StudentEditFormVM model)
        {
            if (ModelState.IsValid)
            {
                int StudentId = studentService.EditSave(model);
                return RedirectToAction("Details", new { id = StudentId, messageInfo = "Data berhasil ditambahkan." });
            }
            return View(model);
        }

        public ActionResult Details(int id, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;

            StudentDetailFormVM model = studentService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost]
        public ActionResult Details(StudentDetailFormVM model, string submit)
        {
            // Only the Edit button's display text leads to Edit, and any other value, including a
            // missing one, redirects to the Delete confirmation page.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Edit))
            {
                return RedirectToAction("Edit", new { id = model.StudentId });
            }
            else
            {
                return RedirectToAction("Delete", new { id = model.StudentId });
            }
        }

        public ActionResult Delete(int id)
        {
            StudentDetailFormVM model = studentService.LoadDetailForm(id);
            return View(model);
        }

        [HttpPost()]
        public ActionResult Delete(StudentDetailFormVM model, string submit)
        {           
            // Both the hard-delete and soft-delete buttons reach the service, which returns the
            // message and whether the record page still exists to go back to.
            if (submit == model.GetEnumSubmitDisplayName(SubmitDetail.Delete) || submit == model.GetEnumSubmitDisplayName(SubmitDetail.SoftDelete))
            {
                DeleteInfoVM info = studentService.Delete(model);
                if (info.Action == DeleteInfoAction.RedirectIndex)
                {
                    return RedirectToAction("Index", new { messageInfo = info.Message });
                }
                else
                {
                    return RedirectToAction("Details", new { id = model.StudentId, messageInfo = info.Message });
                }
            }
            else
            {
                // Any other button leaves the record untouched and returns to the list.
                return RedirectToAction("Index");
            }
        }

        /// <summary>
        /// The import needs the ImportSiswa module permission as well as the controller-wide Siswa
        /// check.
        /// </summary>
        [AuthorizeModule(Module = ModuleEnum.ImportSiswa)]
        public ActionResult Import()
        {
            StudentImportFormVM model = new StudentImportFormVM();
            return View(model);
        }

        [AuthorizeModule(Module = ModuleEnum.ImportSiswa)]
        [HttpPost]
        public ActionResult Import(StudentImportFormVM model)
        {
            if (ModelState.IsValid)
            {
                List<string> messages = studentService.ImportStudentValidate(model);
                if (messages.Count() > 0)
                {
                    // Clearing ModelState drops earlier binding errors, so the page lists only the
                    // template problems, each under the FileUpload key so it shows beside the
                    // upload field.
                    ModelState.Clear();
                    foreach (string message in messages)
                    {
                        ModelState.AddModelError("FileUpload", "Excel yang diupload tidak sesuai template, "+message);
                    }
                }
                else
                {
                    using MemoryStream stream = studentService.ImportStudentSave(model);

                    using OfficeOpenXml.ExcelPackage pck = new OfficeOpenXml.ExcelPackage(stream);
                    // The name is precise only to the second, so two imports saved in the same
                    // second get the same name and the second SaveAs replaces the first file.
                    string fileName = "Result_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx";
                    var path = Server.MapPath("~/App_Data/" + fileName);
                    pck.SaveAs(new FileInfo(path));

                    // Only the file name is passed on, and the workbook stays on disk for Result
                    // to read.
                    return RedirectToAction("Result", new { fileName = fileName });
                }
            }
            return View(model);
        }

        public FileResult Result(string fileName)
        {
            // GetFileName keeps only the last path segment, so a value such as "..\\x.xlsx"
            // becomes "x.xlsx" and the read stays inside App_Data.
            fileName = Path.GetFileName(fileName);
            var path = Server.MapPath("~/App_Data/" + fileName);
            // File.ReadAllBytes throws FileNotFoundException when no import has written this name.
            byte[] FileBytes = System.IO.File.ReadAllBytes(path);
            return File(FileBytes, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
        }

        public FileResult ResultFile(string strStream)
        {
            // ISO-8859-1 turns each character from 0 to 255 into the one byte of the same value,
            // so a string whose characters stand for raw bytes becomes those bytes again.
            byte[] Buffer = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(strStream);
            MemoryStream stream = new MemoryStream(Buffer);
            return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Result.xlsx");
        }

        public FileResult DownloadImportTemplate()
        {
            // The service builds the empty import template, which is sent back under the fixed
            // name Siswa.xlsx.
            var stream = studentService.GetExcelImportStudentTemplate();
            return File(stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Siswa.xlsx");
        }
    }
}
