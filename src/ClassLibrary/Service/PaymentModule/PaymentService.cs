using System;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.PaymentModule.Models;
using ClassLibrary.Service.StudentModule;
using Microsoft.EntityFrameworkCore;

namespace ClassLibrary.Service.PaymentModule
{
    public class PaymentService
    {
        public StudentSearchFormVM SearchStudent(StudentSearchFormVM model)
        {
            model.Students = new StudentService().GetStudent(model).Students;
            return model;
        }

        public BillPaymentFormVM LoadBillFrom(BillPaymentFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                model.Student = db.Students.Find(model.StudentId);
            }
            model.BillDataVMs = BillPaymentFormVM.LoadBills(model.StudentId).Select(b => new BillDataVM { Bill = b }).ToList();
            return model;
        }

        public Payment SavePayment(BillPaymentFormVM model, int userId)
        {
            var details = model.BillDataVMs.Where(b => b.PaymentAmount > 0).Select(b => new PaymentDetail { EducationCostId = b.Bill.EducationCostId, Amount = b.PaymentAmount.Value });
            var payment = new Payment { StudentId = model.StudentId, UserId = userId, PaymentDate = DateTime.Now, PaymentDetails = details.ToList() };
            using (var db = new DatabaseContext())
            {
                db.Payments.Add(payment);
                db.SaveChanges();
            }
            return payment;
        }

        public Payment LoadDetailPayment(int id)
        {
            using (var db = new DatabaseContext())
            {
                return db.Payments.Include(p => p.Student).Include(p => p.User).Include(p => p.PaymentDetails).ThenInclude(d => d.EducationCost).First(p => p.PaymentId == id);
            }
        }

        /// <summary>By receipt number, NIS or name, newest first.</summary>
        public static IQueryable<Payment> Search(IQueryable<Payment> payments, string keyword)
        {
            keyword = (keyword ?? "").ToLower();
            return payments.Where(p => p.PaymentId.ToString() == keyword || p.Student.IdentificationNumber.ToLower().Contains(keyword) || p.Student.Name.ToLower().Contains(keyword)).OrderByDescending(p => p.PaymentId);
        }
    }
}
