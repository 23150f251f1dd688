/*
 * Finds students, prepares the bill form, saves payments and loads one payment for display.
 */
using ClassLibrary.Service.PaymentModule.Models;

namespace ClassLibrary.Service.PaymentModule;

public class PaymentService
{
    public StudentModule.Models.StudentDataVM SearchStudent(StudentSearchFormVM model) => new StudentModule.StudentService().GetStudent(model);

    public BillPaymentFormVM LoadBillFrom(BillPaymentFormVM model)
    {
        // Creates one row per current bill, with no amount entered.
        model.BillDataVMs = model.Bills().ConvertAll(b => new BillDataVM { Bill = b });
        return model;
    }

    public Payment SavePayment(BillPaymentFormVM model, int userId)
    {
        using var db = new DatabaseContext();
        var payment = db.Add(new Payment { StudentId = model.StudentId, UserId = userId, PaymentDate = DateTime.Now,
            PaymentDetails = model.BillDataVMs.Where(b => b.PaymentAmount > 0).Select(b => new PaymentDetail { EducationCostId = b.Bill.EducationCostId, Amount = b.PaymentAmount.Value }).ToList() }).Entity;
        db.SaveChanges();
        return payment;
    }

    public Payment LoadDetailPayment(int id)
    {
        using var db = new DatabaseContext();
        // First throws when no payment has the id.
        return db.Payments.Include(p => p.Student).Include(p => p.User).Include(p => p.PaymentDetails).ThenInclude(d => d.EducationCost).First(p => p.PaymentId == id);
    }
}
