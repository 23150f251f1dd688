/*
 * Searches payments by keyword and date range.
 */
using ClassLibrary.Service.PaymentInformationModule.Models;

namespace ClassLibrary.Service.PaymentInformationModule;

public class PaymentInformationService
{
    public PaymentInformationSearchFormVM GetPayment(PaymentInformationSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // The keyword matches, ignoring case, anywhere in "id NIS name", so 12 finds payment 12 or
        // any NIS containing 12. A null keyword gives %% and matches all. The end date is compared
        // with the payment's date part, so the whole end day counts.
        model.Payments = db.Payments.Include(p => p.Student).Include(p => p.PaymentDetails)
            .Where(p => EF.Functions.ILike(p.PaymentId.ToString() + " " + p.Student.IdentificationNumber + " " + p.Student.Name, $"%{model.Keyword}%")
                && (model.StartDate == null || p.PaymentDate >= model.StartDate) && (model.EndDate == null || p.PaymentDate.Date <= model.EndDate))
            .OrderByDescending(p => p.PaymentId).ToList();
        return model;
    }
}
