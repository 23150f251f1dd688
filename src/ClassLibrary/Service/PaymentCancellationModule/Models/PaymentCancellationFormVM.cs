using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentCancellationModule.Models
{
    public class PaymentSearchFormVM : BaseFormVM
    {
        public string Keyword { get; set; }
        public List<Payment> Payments { get; set; }
    }

    public class PaymentCancellationCreateFormVM : BaseFormVM
    {
        public int PaymentId { get; set; }

        [Required(ErrorMessage = "Alasan harus diisi")]
        public string Reason { get; set; }
    }
}
