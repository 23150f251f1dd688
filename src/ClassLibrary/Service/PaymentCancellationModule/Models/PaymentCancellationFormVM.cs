/*
 * Reuses the payment search form and adds the cancellation form: the payment id and a required
 * reason.
 */
namespace ClassLibrary.Service.PaymentCancellationModule.Models;

public class PaymentSearchFormVM : PaymentInformationModule.Models.PaymentInformationSearchFormVM;

public class PaymentCancellationCreateFormVM
{
    public int PaymentId { get; set; }

    [Required(ErrorMessage = "Alasan harus diisi")]
    public string Reason { get; set; }
}
