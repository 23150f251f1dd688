/*
 * Holds the recorded payment cancellations shown on the page.
 */
namespace ClassLibrary.Service.PaymentCancellationInformationModule.Models;

public class PaymentCancellationInformationSearchFormVM
{
    public List<PaymentCancellation> PaymentCancellations { get; set; }
}
