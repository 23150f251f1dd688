using ClassLibrary.Service.PaymentInformationModule.Models;

namespace ClassLibrary.Service.PaymentInformationModule;

public class PaymentInformationService
{
    public PaymentInformationSearchFormVM GetPayment(PaymentInformationSearchFormVM model)
    {
        var end = model.EndDate?.AddDays(1);
        using var db = new DatabaseContext();
        model.Payments = db.Payments.Include(p => p.Student).Include(p => p.PaymentDetails)
            .Where(p => (p.PaymentId.ToString() + " " + p.Student.IdentificationNumber + " " + p.Student.Name).ToLower().Contains((model.Keyword ?? "").ToLower())
                && (model.StartDate == null || p.PaymentDate >= model.StartDate) && (end == null || p.PaymentDate < end))
            .OrderByDescending(p => p.PaymentId).ToList();
        return model;
    }
}
