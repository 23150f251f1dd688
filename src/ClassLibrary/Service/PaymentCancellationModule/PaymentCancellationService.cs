/*
 * Lists payments that can still be cancelled, and cancels one by flagging the payment and
 * recording who cancelled it, when and why.
 */
using System.Web;
using ClassLibrary.Service.PaymentCancellationModule.Models;
using ClassLibrary.Service.PaymentInformationModule;

namespace ClassLibrary.Service.PaymentCancellationModule;

public class PaymentCancellationService
{
    public PaymentSearchFormVM GetPayment(PaymentSearchFormVM model)
    {
        model.Payments = new PaymentInformationService().GetPayment(model).Payments.FindAll(p => !p.IsCancelled);
        return model;
    }

    public PaymentCancellation CancelPayment(PaymentCancellationCreateFormVM model)
    {
        using var db = new DatabaseContext();
        db.Payments.Find(model.PaymentId).IsCancelled = true;
        // The canceller is looked up by the signed-in user's email, and the flag and the record
        // are written in one SaveChanges call.
        var cancellation = db.Add(new PaymentCancellation { PaymentId = model.PaymentId, User = db.Users.First(u => u.Email == HttpContext.Current.User.Identity.Name), CancellationDate = DateTime.Now, Reason = model.Reason }).Entity;
        db.SaveChanges();
        return cancellation;
    }
}
