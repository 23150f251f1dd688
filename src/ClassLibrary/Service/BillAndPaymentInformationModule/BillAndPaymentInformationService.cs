/*
 * Builds a table for one student in one education year: a header row, one row per bill from
 * BillVM.Load, then one row per uncancelled payment that touches that year, in date order. The
 * download method runs the same search and turns the rows into a workbook stream.
 */
using System.IO;
using ClassLibrary.Service.BillAndPaymentInformationModule.Models;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.BillAndPaymentInformationModule;

public class BillAndPaymentInformationService
{
    public BillAndPaymentInformationSearchFormVM GetBillAndPayment(BillAndPaymentInformationSearchFormVM model, bool validate)
    {
        var s = model.FindStudent();
        // When no student is found, Rows is left unchanged.
        if (s != null)
        {
            using var db = new DatabaseContext();
            // A null EducationYearId matches no year in FindStudent, so .Value is reached only
            // with a year set. Header and bill rows have four cells (name, amount, paid,
            // remaining); payment rows have two (label with date, total). A payment total sums all
            // its details, including any for another year's costs. ToList runs the query before
            // formatting, so the date string is built in memory.
            model.Rows = BillVM.Load(db, s.StudentId, model.EducationYearId.Value).Select(b => new object[] { b.EducationCostName, b.Amount, b.Paid, b.Remaining })
                .Prepend(new object[] { s.IdentificationNumber + " " + s.Name, "Jumlah", "Dibayar", "Sisa" })
                .Concat(db.Payments.Include(p => p.PaymentDetails).Where(p => p.StudentId == s.StudentId && !p.IsCancelled && p.PaymentDetails.Any(d => d.EducationCost.EducationYearId == model.EducationYearId))
                    .OrderBy(p => p.PaymentDate).ToList().Select(p => new object[] { "Pembayaran " + p.PaymentDate.ToString("dd-MM-yyyy"), p.PaymentDetails.Sum(d => d.Amount) })).ToList();
        }
        return model;
    }

    /// <summary>
    /// Same table as the screen, written to a sheet named Tagihan.
    /// </summary>
    public MemoryStream DownlodBillAndPaymentInformation(int? educationYearId, string identificationNumber) =>
        GetBillAndPayment(new() { EducationYearId = educationYearId, IdentificationNumber = identificationNumber }, true).Rows.ToWorkbook("Tagihan");
}
