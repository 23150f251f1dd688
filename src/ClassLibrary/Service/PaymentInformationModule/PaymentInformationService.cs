using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.PaymentInformationModule.Models;
using ClassLibrary.Service.PaymentModule;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.PaymentInformationModule
{
    public class PaymentInformationService
    {
        public PaymentInformationSearchFormVM GetPayment(PaymentInformationSearchFormVM model)
        {
            var end = model.EndDate?.AddDays(1);
            using (var db = new DatabaseContext())
            {
                var payments = db.Payments.Include(p => p.Student).Include(p => p.PaymentDetails).Where(p => (model.StartDate == null || p.PaymentDate >= model.StartDate) && (end == null || p.PaymentDate < end));
                model.Payments = PaymentService.Search(payments, model.Keyword).ToList();
            }
            return model;
        }
    }
}
