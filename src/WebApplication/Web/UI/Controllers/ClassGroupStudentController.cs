/*
 * Manages which students belong to a class group and moves a student to another class.
 * ManageStudent acts as a command endpoint when a StudentId is supplied: it adds or removes that
 * student, then redirects back to itself with only the service's message. The change-class path
 * runs in order: search students, list one student's enrollments, load the form for one
 * enrollment, then post the change and return to the enrollment list.
 */
using ClassLibrary.Service.ClassGroupStudentModule;
using ClassLibrary.Service.ClassGroupStudentModule.Models;
using ClassLibrary.Service.StudentModule;
using ClassLibrary.Service.StudentModule.Models;
using System;
using System.Web;
using System.Web.Mvc;
using ClassLibrary.Entities.Models;
using ClassLibrary.Entities;
using ClassLibrary.Service.ClassGroupModule;
using ClassLibrary.Service.ClassGroupModule.Models;

namespace WebApplication.Web.UI.Controllers
{
    [AuthorizeModule(Module = ModuleEnum.ClassGroupStudent)]
    public class ClassGroupStudentController : Controller
    {
        /// <summary>
        /// One service handles class-group membership and enrollments; the other is used only for
        /// the student search.
        /// </summary>
        private ClassGroupStudentService classGroupStudentService = new ClassGroupStudentService();
        private StudentService studentService = new StudentService();
        public ActionResult Index(ClassGroupStudentSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            model = classGroupStudentService.GetClassGroupStudent(model);
            return View(model);
        }

        public ActionResult ManageStudent(int id, ClassGroupStudentManageStudentSearchFormVM model, string messageInfo, int StudentId = 0, string ActionManage = "")
        {
            // StudentId defaults to 0 when absent, so 0 means show the page with no change.
            if (StudentId != 0)
            {
                // Example: StudentId=5 with ActionManage="Add" calls AddStudentToClassGroup(id, 5)
                // and uses its return as the message. Any other ActionManage value changes nothing
                // but still redirects with the incoming message.
                if (ActionManage == "Add")
                {
                    messageInfo = classGroupStudentService.AddStudentToClassGroup(id, StudentId);
                }
                if (ActionManage == "Remove")
                {
                    messageInfo = classGroupStudentService.RemoveStudentFromClassGroup(id, StudentId);
                }
                // The redirect drops StudentId and ActionManage, so reloading the resulting page
                // does not repeat the add or remove.
                return RedirectToAction("ManageStudent", new { id = id, messageInfo = messageInfo });
            }
            ViewBag.messageInfo = messageInfo;
            // The group id from the route is copied into the search model before the service runs
            // the search.
            model.ClassGroupId = id;
            model = classGroupStudentService.GetManageStudentSearchStudent(model);
            return View(model);
        }

        public ActionResult ChangeClassSearchStudent(StudentSearchFormVM model, string messageInfo)
        {
            ViewBag.messageInfo = messageInfo;
            model = studentService.GetStudent(model);
            return View(model);
        }

        public ActionResult ChangeClass(int StudentId, int EducationYearId = 0, string messageInfo = "")
        {
            ViewBag.messageInfo = messageInfo;
            // EducationYearId is 0 when not supplied and is passed to the service unchanged.
            var model = classGroupStudentService.GetEnrollments(StudentId, EducationYearId);
            return View(model);
        }

        public ActionResult ChangeClassForm(int StudentId, int EnrollmentId)
        {
            var model = classGroupStudentService.LoadChangeClassForm(StudentId, EnrollmentId);
            return View(model);
        }

        [HttpPost]
        public ActionResult ChangeClassForm(int StudentId, int EnrollmentId, ChangeClassFormVM model)
        {
            if (ModelState.IsValid)
            {
                string messageInfo = classGroupStudentService.ChangeClass(model);
                // The redirect keeps StudentId but not EducationYearId, so the enrollment list
                // reopens with its default of 0.
                return RedirectToAction("ChangeClass", new { StudentId = StudentId, messageInfo = messageInfo });
            }
            else
            {
                return View(model);
            }
        }
    }
}
