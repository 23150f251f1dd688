/*
 * Runs a two-step form for changing the database connection. A valid verification POST loads the
 * connection form from the service. The save POST stores the connection and tells the user to
 * restart the application. The controller carries no authorization attribute.
 */
using ClassLibrary.Service.DatabaseConnectionModule;
using ClassLibrary.Service.DatabaseConnectionModule.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace WebApplication.Web.UI.Controllers
{
    public class DatabaseConnectionController : Controller
    {
        private DatabaseConnectionService service = new DatabaseConnectionService();
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult ChangeDbConnection(VerificationFormVM model)
        {
            if (ModelState.IsValid)
            {
                return View(service.LoadForm());
            }
            else
            {
                // An invalid verification re-renders the Index view with the values entered.
                return View("Index", model);
            }
        }

        [HttpPost]
        public ActionResult ChangeDbConnectionSave(DatabaseConnectionFormVM model)
        {
            if (ModelState.IsValid)
            {
                service.SaveConnection(model, Request.GetOwinContext());
                ViewBag.messageInfo = "Koneksi database berhasil disimpan, silahkan tutup dan buka kembali aplikasinya.";
            }
            // Both outcomes render the ChangeDbConnection view with the posted model; the message
            // is set only after a valid save.
            return View("ChangeDbConnection", model);
        }
    }
}
