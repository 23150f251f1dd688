/*
 * Form models for educational levels. The create form holds a name, a year count from 1 to 20, and
 * one row per class level. Edit adds the level id and its own row list, and detail is the edit
 * form unchanged.
 */
namespace ClassLibrary.Service.EducationalLevelModule.Models;

public enum Submit { [Display(Name = "Masukkan Gambar")] MasukkanGambar }

public enum SubmitEdit { [Display(Name = "Tambah Tingkat")] TambahTingkat, [Display(Name = "Kurangi Tingkat")] KurangiTingkat, Batal }

public enum SubmitDetail { Ubah, [Display(Name = "Hapus Jenjang Pendidikan")] HapusJenjangPendidikan, [Display(Name = "Konfirmasi Hapus")] KonfirmasiHapus }

public class EducationalLevelSearchFormVM
{
    public EducationalLevel[] EducationalLevels;
}

public class EducationalLevelCreateFormVM : Service.Models.BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")] public string Name { get; set; }
    [Display(Name = "Jumlah Tahun"), Required(ErrorMessage = "Jumlah tahun harus diisi"), Range(1, 20, ErrorMessage = "Jumlah tahun 1 sampai 20")] public int NumberOfSchoolYears { get; set; }
    public List<EducationalLevelCreateFormDetailClassLevelVM> EducationalLevelCreateFormDetailClassLevelVMs { get; set; } = new();
}

public class EducationalLevelCreateFormDetailClassLevelVM : ClassLevel
{
    /// <summary>
    /// Hides ClassLevel.Name with new so the required check applies. Save reads row.Name through
    /// this type, so it gets this property.
    /// </summary>
    [Required(ErrorMessage = "Nama kelas harus diisi")] public new string Name { get; set; }
}

public class EducationalLevelEditFormDetailClassLevelVM : EducationalLevelCreateFormDetailClassLevelVM
{
}

public class EducationalLevelEditFormVM : EducationalLevelCreateFormVM
{
    public int EducationalLevelId { get; set; }
    public List<EducationalLevelEditFormDetailClassLevelVM> EducationalLevelEditFormDetailClassLevelVMs { get; set; } = new();
}

public class EducationalLevelDetailFormVM : EducationalLevelEditFormVM
{
}
