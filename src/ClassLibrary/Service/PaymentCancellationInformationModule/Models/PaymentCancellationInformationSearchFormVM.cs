using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentCancellationInformationModule.Models;

public class PaymentCancellationInformationSearchFormVM : BaseFormVM
{
    public List<PaymentCancellation> PaymentCancellations { get; set; }
}
