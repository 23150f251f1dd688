using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Service.BillAndPaymentInformationModule.Models;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.BillAndPaymentInformationModule
{
    public class BillAndPaymentInformationService
    {
        // validate: the form has not passed ModelState (a download).
        public BillAndPaymentInformationSearchFormVM GetBillAndPayment(BillAndPaymentInformationSearchFormVM model, bool validate)
        {
            if (validate && !Validator.TryValidateObject(model, new ValidationContext(model), null))
            {
                return model;
            }
            using (var db = new DatabaseContext())
            {
                model.Student = model.FindStudent(db);
                model.Bills = BillVM.Load(db, model.Student.StudentId, model.EducationYearId.Value);
                model.Payments = db.Payments.Include(p => p.PaymentDetails).OrderBy(p => p.PaymentDate)
                    .Where(p => p.StudentId == model.Student.StudentId && !p.IsCancelled && p.PaymentDetails.Any(d => d.EducationCost.EducationYearId == model.EducationYearId)).ToList();
            }
            return model;
        }

        public MemoryStream DownlodBillAndPaymentInformation(int? educationYearId, string identificationNumber)
        {
            var model = GetBillAndPayment(new BillAndPaymentInformationSearchFormVM { EducationYearId = educationYearId, IdentificationNumber = identificationNumber }, true);
            var rows = new List<object[]> { new object[] { identificationNumber, model.Student?.Name } };
            rows.AddRange(model.Bills.Select(b => new object[] { b.EducationCostName, b.Amount, b.Paid, b.Remaining }));
            rows.AddRange(model.Payments.Select(p => new object[] { "Pembayaran " + p.PaymentDate.ToString("dd-MM-yyyy"), p.PaymentDetails.Sum(d => d.Amount) }));
            return rows.ToWorkbook("Tagihan");
        }
    }
}
