using System;
using System.Linq;
using System.Web;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentCancellationModule.Models;
using ClassLibrary.Service.PaymentModule;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.PaymentCancellationModule
{
    public class PaymentCancellationService
    {
        public PaymentSearchFormVM GetPayment(PaymentSearchFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                model.Payments = PaymentService.Search(db.Payments.Include(p => p.Student).Where(p => !p.IsCancelled), model.Keyword).ToList();
            }
            return model;
        }

        public PaymentCancellation CancelPayment(PaymentCancellationCreateFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                db.Payments.Find(model.PaymentId).IsCancelled = true;
                var user = db.Users.First(u => u.Email == HttpContext.Current.User.Identity.Name);
                var cancellation = new PaymentCancellation { PaymentId = model.PaymentId, User = user, CancellationDate = DateTime.Now, Reason = model.Reason };
                db.PaymentCancellations.Add(cancellation);
                db.SaveChanges();
                return cancellation;
            }
        }
    }
}
