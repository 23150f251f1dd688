using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.PaymentCancellationInformationModule.Models;
using ClassLibrary.Service.PaymentModule;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.PaymentCancellationInformationModule
{
    public class PaymentCancellationInformationService
    {
        public PaymentCancellationInformationSearchFormVM GetPaymentCancellation(PaymentCancellationInformationSearchFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                var paymentIds = PaymentService.Search(db.Payments, model.Keyword).Select(p => p.PaymentId);
                model.PaymentCancellations = db.PaymentCancellations.Include(c => c.Payment.Student).Include(c => c.User).Where(c => paymentIds.Contains(c.PaymentId)).ToList();
            }
            return model;
        }
    }
}
