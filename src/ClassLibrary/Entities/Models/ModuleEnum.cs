/*
 * Lists the application modules a user can be granted; each value is stored on UserModule, and its
 * Display name is the label for it. The initializer grants every value to the first administrator,
 * and LoadUsers finds the active users holding a given one.
 */
namespace ClassLibrary.Entities.Models;

public enum ModuleEnum
{
    /// <summary>
    /// First value, so it is 0, the value of any ModuleEnum field left unset.
    /// </summary>
    [Display(Name = "Aktivasi")] DEFAULT,
    [Display(Name = "Kelola User")] KelolaUser,
    [Display(Name = "Yayasan / Lembaga")] Institution,
    [Display(Name = "Sekolah")] School,
    [Display(Name = "Jenjang Pendidikan")] EducationalLevel,
    [Display(Name = "Tahun Ajaran")] EducationYear,
    [Display(Name = "Siswa Rombongan Belajar")] ClassGroupStudent,
    [Display(Name = "Siswa")] Siswa,
    [Display(Name = "Import Siswa")] ImportSiswa,
    [Display(Name = "Data Siswa")] DataSiswa,
    [Display(Name = "Biaya Pendidikan")] EducationCost,
    [Display(Name = "Registrasi Biaya Pilihan")] EducationCostOptionalRegistration,
    [Display(Name = "Pembayaran")] Payment,
    [Display(Name = "Pembatalan Pembayaran")] PaymentCancellation,
    [Display(Name = "Informasi Pembayaran")] PaymentInformation,
    [Display(Name = "Informasi Pembatalan Pembayaran")] PaymentCancellationInformation,
    [Display(Name = "Informasi Tagihan dan Pembayaran")] BillAndPaymentInformation,
    [Display(Name = "Laporan Tunggakan")] OverdueBillReport,
    [Display(Name = "Laporan Pembayaran Harian")] PaymentReport
}
