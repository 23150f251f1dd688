/*
 * Represents a student's bill for one education cost. The paid amount is summed from non-cancelled
 * payments, and the remaining and overdue values are derived from it.
 */
namespace ClassLibrary.Service.Models;

public class BillVM
{
    public int EducationCostId { get; set; }
    public string EducationCostName { get; set; }
    public decimal Amount { get; set; }
    public decimal Paid { get; set; }
    /// <summary>
    /// Example: Amount 500000 and Paid 200000 give Remaining 300000.
    /// </summary>
    public decimal Remaining => Amount - Paid;
    public DateTime DueDate { get; set; }
    /// <summary>
    /// A bill due today is not yet overdue, and a fully paid bill never is.
    /// </summary>
    public bool IsOverdue => Remaining > 0 && DueDate < DateTime.Today;

    /// <summary>Active costs of the year for all or the student's class level, optional ones if registered.</summary>
    public static List<BillVM> Load(DatabaseContext db, int studentId, int educationYearId)
    {
        // Collects the class levels of the student's enrollments in this year's class groups.
        // Costs tied to any other class level are excluded.
        var classLevelIds = db.Enrollments.Where(e => e.StudentId == studentId && e.ClassGroup.EducationYearId == educationYearId).Select(e => e.ClassGroup.ClassLevelId).ToList();
        var registeredIds = db.EducationCostOptionalRegistrations.Where(r => r.StudentId == studentId).Select(r => r.EducationCostId).ToList();
        return db.EducationCosts
            .Where(c => c.EducationYearId == educationYearId && c.IsActive
                && (c.ClassLevelId == null || classLevelIds.Contains(c.ClassLevelId.Value))
                && (!c.IsOptional || registeredIds.Contains(c.EducationCostId)))
            .OrderBy(c => c.DueDate).ThenBy(c => c.EducationCostId)
            .Select(c => new BillVM
            {
                EducationCostId = c.EducationCostId,
                EducationCostName = c.Name,
                Amount = c.Amount,
                DueDate = c.DueDate,
                Paid = db.PaymentDetails.Where(d => d.EducationCostId == c.EducationCostId && d.Payment.StudentId == studentId && !d.Payment.IsCancelled).Sum(d => (decimal?)d.Amount) ?? 0
            })
            .ToList();
    }
}
