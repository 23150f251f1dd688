/*
 * Serves the student screens: keyword search, create and edit through one upsert, detail loading
 * with an in-use flag, delete that falls back to deactivation, and an Excel import. Each method
 * opens its own DatabaseContext. The import takes two calls on the same upload.
 * ImportStudentValidate checks the header row and that data rows exist. ImportStudentSave then
 * rewinds the stream, saves each valid row through CreateStudent and returns the workbook with a
 * result column D.
 */
using System.IO;
using ClassLibrary.Service.ExtClass;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.StudentModule.Models;
using OfficeOpenXml;

namespace ClassLibrary.Service.StudentModule;

public class StudentService
{
    /// <summary>
    /// Header text of the import template, also compared with cells A1:C1 joined by commas during
    /// validation, so changing it changes both.
    /// </summary>
    const string Columns = "NIS,Nama,Sekolah";

    public StudentDataVM GetStudent(StudentSearchFormVM model)
    {
        using var db = new DatabaseContext();
        // Matches the keyword anywhere in NIS plus space plus name, case-insensitively with
        // PostgreSQL ILIKE; a null keyword interpolates as empty, giving "%%", which matches every
        // row; at most 100 results, sorted by name.
        return new() { Keyword = model.Keyword, Students = db.Students.Include(s => s.School).Where(s => EF.Functions.ILike(s.IdentificationNumber + " " + s.Name, $"%{model.Keyword}%")).OrderBy(s => s.Name).Take(100).ToList() };
    }

    public int CreateStudent(StudentCreateFormVM model)
    {
        using var db = new DatabaseContext();
        // A StudentId that is not found (for example 0 from a new form) adds a new active student;
        // SetValues then copies the form's properties by matching name, so this one method serves
        // both create and edit.
        var student = db.Students.Find(model.StudentId) ?? db.Add(new Student { IsActive = true }).Entity;
        db.Entry(student).CurrentValues.SetValues(model);
        db.SaveChanges();
        return student.StudentId;
    }

    public int EditSave(StudentEditFormVM model) => CreateStudent(model);

    public StudentEditFormVM LoadEditForm(int id) => LoadDetailForm(id);

    public StudentDetailFormVM LoadDetailForm(int id)
    {
        using var db = new DatabaseContext();
        // InUse is true when any enrollment or payment points at the student; Single throws when
        // the id does not exist.
        return db.Students.Where(s => s.StudentId == id).Select(s => new StudentDetailFormVM { StudentId = id, SchoolId = s.SchoolId, IdentificationNumber = s.IdentificationNumber, Name = s.Name, SchoolName = s.School.Name, IsActive = s.IsActive, InUse = db.Enrollments.Any(e => e.StudentId == id) || db.Payments.Any(p => p.StudentId == id) }).Single();
    }

    public DeleteInfoVM Delete(StudentDetailFormVM model)
    {
        // The in-use check runs in its own context before this one loads the student; an in-use
        // student is only set inactive, otherwise removed, and the returned action sends the user
        // to details or to the index to match.
        bool inUse = LoadDetailForm(model.StudentId).InUse;
        using var db = new DatabaseContext();
        var student = db.Students.Find(model.StudentId);
        student.IsActive = false;
        if (!inUse) db.Remove(student);
        db.SaveChanges();
        return new() { Message = inUse ? "Siswa sudah dipakai, data dinonaktifkan." : "Data berhasil dihapus.", Action = inUse ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.RedirectIndex };
    }

    /// <summary>
    /// The template is a single row holding the three header names, in a sheet named "Siswa".
    /// </summary>
    public MemoryStream GetExcelImportStudentTemplate() => new[] { Columns.Split(',') }.ToWorkbook("Siswa");

    public List<string> ImportStudentValidate(StudentImportFormVM model)
    {
        try
        {
            using var package = new ExcelPackage(model.FileUpload.InputStream);
            var cells = package.Workbook.Worksheets.First().Cells;
            // Builds up to two messages and drops the nulls with OfType: a header mismatch, and a
            // sheet whose used range ends at row 1 or is empty (a null Dimension makes the
            // comparison false); an empty list means the file passed.
            return new[] { string.Join(",", cells["A1:C1"].Select(c => c.Text)) == Columns ? null : "baris 1 harus " + Columns, cells.Worksheet.Dimension?.End.Row > 1 ? null : "tidak ada baris data" }.OfType<string>().ToList();
        }
        catch
        {
            // Any failure to open the upload as a workbook, or a workbook with no sheet for First,
            // is reported as a wrong file type.
            return ["file harus .xlsx"];
        }
    }

    public MemoryStream ImportStudentSave(StudentImportFormVM model)
    {
        // Validation has already read the stream, so it is rewound before a second package is
        // opened on it.
        model.FileUpload.InputStream.Position = 0;
        using var package = new ExcelPackage(model.FileUpload.InputStream);
        using var db = new DatabaseContext();
        var cells = package.Workbook.Worksheets.First().Cells;
        cells["D1"].Value = "Hasil";
        for (int row = 2; row <= cells.Worksheet.Dimension.End.Row; row++)
        {
            // The school is matched by exact name from column C among active schools; no match
            // leaves SchoolId null.
            var school = db.Schools.FirstOrDefault(s => s.Name == cells[row, 3].Text && s.IsActive);
            var student = new StudentCreateFormVM { SchoolId = school?.SchoolId, IdentificationNumber = cells[row, 1].Text, Name = cells[row, 2].Text };
            List<ValidationResult> errors = [];
            // Rows that pass the data-annotation checks on all properties are saved one at a time
            // through CreateStudent, each with its own context and SaveChanges, so earlier rows
            // stay saved if a later row throws.
            if (Validator.TryValidateObject(student, new(student), errors, true)) CreateStudent(student);
            // Column D gets "Sekolah tidak ditemukan" when no school matched, otherwise the joined
            // validation messages, or "Tersimpan" when there were none; e.g. the row ",Eko,SMP"
            // gets the NIS-required message.
            cells[row, 4].Value = school == null ? "Sekolah tidak ditemukan" : string.Join(", ", errors.Select(e => e.ErrorMessage).DefaultIfEmpty("Tersimpan"));
        }
        return new MemoryStream(package.GetAsByteArray());
    }
}
