using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.PaymentReportModule.Models
{
    public class PaymentReportSearchFormVM : BaseFormVM
    {
        [Required(ErrorMessage = "Tanggal harus diisi")]
        public DateTime? PaymentDate { get; set; }

        public List<Payment> Payments { get; set; } = new List<Payment>();
        public decimal Total => Payments.SelectMany(p => p.PaymentDetails).Sum(d => d.Amount);
    }
}
