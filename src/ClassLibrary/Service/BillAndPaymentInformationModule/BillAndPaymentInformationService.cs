using System.IO;
using ClassLibrary.Service.BillAndPaymentInformationModule.Models;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.BillAndPaymentInformationModule;

public class BillAndPaymentInformationService
{
    public BillAndPaymentInformationSearchFormVM GetBillAndPayment(BillAndPaymentInformationSearchFormVM model, bool validate)
    {
        var student = model.Student = model.FindStudent();
        if (student != null)
        {
            using var db = new DatabaseContext();
            model.Bills = BillVM.Load(db, student.StudentId, model.EducationYearId.Value);
            model.Payments = db.Payments.Include(p => p.PaymentDetails).Where(p => p.StudentId == student.StudentId && !p.IsCancelled
                && p.PaymentDetails.Any(d => d.EducationCost.EducationYearId == model.EducationYearId)).OrderBy(p => p.PaymentDate).ToList();
        }
        return model;
    }

    public MemoryStream DownlodBillAndPaymentInformation(int? educationYearId, string identificationNumber) =>
        GetBillAndPayment(new() { EducationYearId = educationYearId, IdentificationNumber = identificationNumber }, true).Rows.ToWorkbook("Tagihan");
}
