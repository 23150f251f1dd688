using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.PaymentReportModule.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.PaymentReportModule
{
    public class PaymentReportService
    {
        public PaymentReportSearchFormVM GetPaymentDetail(PaymentReportSearchFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                model.Payments = db.Payments.Include(p => p.Student).Include(p => p.PaymentDetails).ThenInclude(d => d.EducationCost)
                    .Where(p => !p.IsCancelled && p.PaymentDate.Date == model.PaymentDate).OrderBy(p => p.PaymentDate).ToList();
            }
            return model;
        }
    }
}
