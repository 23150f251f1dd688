namespace ClassLibrary.Service.PaymentInformationModule.Models;

public class PaymentInformationSearchFormVM
{
    [Display(Name = "Kata Kunci")]
    public string Keyword { get; set; }

    [Display(Name = "Dari"), DataType(DataType.Date)]
    public DateTime? StartDate { get; set; }

    [Display(Name = "Sampai"), DataType(DataType.Date)]
    public DateTime? EndDate { get; set; }

    public List<Payment> Payments { get; set; }
}
