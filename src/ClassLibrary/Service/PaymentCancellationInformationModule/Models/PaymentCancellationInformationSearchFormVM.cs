using System.Collections.Generic;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentCancellationInformationModule.Models;

public class PaymentCancellationInformationSearchFormVM : BaseFormVM
{
    public List<PaymentCancellation> PaymentCancellations { get; set; }
}
