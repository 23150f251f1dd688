/*
 * Loads every payment cancellation, newest id first, with the payment's student and the cancelling
 * user included for display.
 */
using ClassLibrary.Service.PaymentCancellationInformationModule.Models;

namespace ClassLibrary.Service.PaymentCancellationInformationModule;

public class PaymentCancellationInformationService
{
    public PaymentCancellationInformationSearchFormVM GetPaymentCancellation(PaymentCancellationInformationSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.PaymentCancellations = db.PaymentCancellations.Include(c => c.Payment.Student).Include(c => c.User).OrderByDescending(c => c.PaymentCancellationId).ToList();
        return model;
    }
}
