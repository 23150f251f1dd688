/*
 * Lists the details of non-cancelled payments made on the chosen day.
 */
using ClassLibrary.Service.PaymentReportModule.Models;

namespace ClassLibrary.Service.PaymentReportModule;

public class PaymentReportService
{
    public PaymentReportSearchFormVM GetPaymentDetail(PaymentReportSearchFormVM model)
    {
        using var db = new DatabaseContext();
        model.Rows = db.PaymentDetails.Where(d => !d.Payment.IsCancelled && d.Payment.PaymentDate.Date == model.PaymentDate)
            .Select(d => new object[] { d.PaymentId, d.Payment.Student.Name, d.EducationCost.Name, d.Amount }).ToList();
        // The total is summed before the header is inserted, because casting the header text
        // Jumlah to decimal would throw. With no rows, the total is 0.
        model.Rows.Add(new object[] { "Total", "", "", model.Rows.Sum(r => (decimal)r[3]) });
        model.Rows.Insert(0, new object[] { "No.", "Siswa", "Biaya", "Jumlah" });
        return model;
    }
}
