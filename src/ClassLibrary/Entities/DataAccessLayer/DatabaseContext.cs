/*
 * Entity Framework Core context over a PostgreSQL database whose connection string is read from
 * the configuration entry named DatabaseContext. The first instance built in the process runs
 * DatabaseInitializer once, guarded by a static flag and a lock, and later instances skip that
 * step. The DbSet properties expose every table the services query.
 */
using System.Configuration;
using ClassLibrary.Entities.DbManipulation;

namespace ClassLibrary.Entities.DataAccessLayer;

public class DatabaseContext : DbContext
{
    /// <summary>
    /// Process-wide flag, set only after Initialize returns; if Initialize throws it stays false,
    /// so the next construction tries again.
    /// </summary>
    private static bool initialized;

    public DatabaseContext()
    {
        // The outer check avoids the lock once startup is done; the inner check stops a thread
        // that waited on the lock from initializing a second time.
        if (!initialized)
        {
            lock (typeof(DatabaseContext))
            {
                if (!initialized)
                {
                    // Passes the instance under construction, which can already reach the database
                    // because EF Core builds its options on first use.
                    DatabaseInitializer.Initialize(this);
                    initialized = true;
                }
            }
        }
    }

    public DbSet<User> Users { get; set; }
    public DbSet<UserModule> UserModules { get; set; }
    public DbSet<Institution> Institutions { get; set; }
    public DbSet<InstitutionBranch> InstitutionBranches { get; set; }
    public DbSet<School> Schools { get; set; }
    public DbSet<EducationalLevel> EducationalLevels { get; set; }
    public DbSet<ClassLevel> ClassLevels { get; set; }
    public DbSet<EducationYear> EducationYears { get; set; }
    public DbSet<ClassGroup> ClassGroups { get; set; }
    public DbSet<Student> Students { get; set; }
    public DbSet<Enrollment> Enrollments { get; set; }
    public DbSet<EducationCost> EducationCosts { get; set; }
    public DbSet<EducationCostOptionalRegistration> EducationCostOptionalRegistrations { get; set; }
    public DbSet<Payment> Payments { get; set; }
    public DbSet<PaymentDetail> PaymentDetails { get; set; }
    public DbSet<PaymentCancellation> PaymentCancellations { get; set; }
    public DbSet<Activation> Activations { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // ConnectionStrings returns null for a missing entry, so a configuration without
        // DatabaseContext fails here with a NullReferenceException.
        optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["DatabaseContext"].ConnectionString);
    }
}
