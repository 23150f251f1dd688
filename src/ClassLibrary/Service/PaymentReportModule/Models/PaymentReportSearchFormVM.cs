/*
 * Report filter for one required date. Rows holds the header, detail rows and a total.
 */
namespace ClassLibrary.Service.PaymentReportModule.Models;

public class PaymentReportSearchFormVM
{
    [Required(ErrorMessage = "Tanggal harus diisi")]
    public DateTime? PaymentDate { get; set; }

    public List<object[]> Rows { get; set; } = new();
}
