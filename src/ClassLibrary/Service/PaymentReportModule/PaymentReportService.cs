using ClassLibrary.Service.PaymentReportModule.Models;

namespace ClassLibrary.Service.PaymentReportModule;

public class PaymentReportService
{
    public PaymentReportSearchFormVM GetPaymentDetail(PaymentReportSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.PaymentDetails = db.PaymentDetails.Include(d => d.Payment.Student).Include(d => d.EducationCost)
            .Where(d => !d.Payment.IsCancelled && d.Payment.PaymentDate.Date == model.PaymentDate).ToList();
        return model;
    }
}
