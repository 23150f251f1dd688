using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.EducationalLevelModule.Models;

public enum Submit
{
    [Display(Name = "Masukkan Gambar")] MasukkanGambar
}

public enum SubmitEdit
{
    [Display(Name = "Tambah Tingkat")] TambahTingkat,
    [Display(Name = "Kurangi Tingkat")] KurangiTingkat,
    Batal
}

public enum SubmitDetail
{
    Ubah,
    [Display(Name = "Hapus Jenjang Pendidikan")] HapusJenjangPendidikan,
    [Display(Name = "Konfirmasi Hapus")] KonfirmasiHapus
}

public class EducationalLevelSearchFormVM : BaseFormVM
{
    public List<EducationalLevel> EducationalLevels { get; set; }
}

public class EducationalLevelCreateFormVM : BaseFormVM
{
    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    [Display(Name = "Jumlah Tahun"), Required(ErrorMessage = "Jumlah tahun harus diisi"), Range(1, 20, ErrorMessage = "Jumlah tahun 1 sampai 20")]
    public int NumberOfSchoolYears { get; set; }

    public List<EducationalLevelCreateFormDetailClassLevelVM> EducationalLevelCreateFormDetailClassLevelVMs { get; set; } = new();
}

public class EducationalLevelCreateFormDetailClassLevelVM
{
    public int ClassLevelOrder { get; set; }

    [Required(ErrorMessage = "Nama kelas harus diisi")]
    public string Name { get; set; }

    public string Detail { get; set; }
}

public class EducationalLevelEditFormVM : BaseFormVM
{
    [ScaffoldColumn(false)] public int EducationalLevelId { get; set; }

    [Display(Name = "Nama"), Required(ErrorMessage = "Nama harus diisi")]
    public string Name { get; set; }

    [ScaffoldColumn(false)] public int NumberOfSchoolYears { get; set; }

    public List<EducationalLevelEditFormDetailClassLevelVM> EducationalLevelEditFormDetailClassLevelVMs { get; set; } = new();
}

public class EducationalLevelEditFormDetailClassLevelVM : EducationalLevelCreateFormDetailClassLevelVM
{
    public int ClassLevelId { get; set; }
}

public class EducationalLevelDetailFormVM : EducationalLevelEditFormVM
{
}
