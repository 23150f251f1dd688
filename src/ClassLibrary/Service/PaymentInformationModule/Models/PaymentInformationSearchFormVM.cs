/*
 * Payment search filters: a keyword and an optional date range, with date-only inputs shown as
 * yyyy-MM-dd. Payments receives the results.
 */
namespace ClassLibrary.Service.PaymentInformationModule.Models;

public class PaymentInformationSearchFormVM
{
    [Display(Name = "Kata Kunci")]
    public string Keyword { get; set; }

    [Display(Name = "Dari"), DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
    public DateTime? StartDate { get; set; }

    [Display(Name = "Sampai"), DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:yyyy-MM-dd}", ApplyFormatInEditMode = true)]
    public DateTime? EndDate { get; set; }

    public List<Payment> Payments { get; set; }
}
