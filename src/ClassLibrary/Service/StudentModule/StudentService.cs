using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using ClassLibrary.Entities.DataAccessLayer;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;
using ClassLibrary.Service.StudentModule.Models;
using Microsoft.EntityFrameworkCore;
using OfficeOpenXml;

namespace ClassLibrary.Service.StudentModule
{
    public class StudentService
    {
        const string ImportColumns = "NIS,Nama,Sekolah";

        /// <summary>Students whose NIS or name holds the keyword.</summary>
        public StudentDataVM GetStudent(StudentSearchFormVM model)
        {
            string keyword = (model.Keyword ?? "").ToLower();
            using (var db = new DatabaseContext())
            {
                return new StudentDataVM
                {
                    Keyword = model.Keyword,
                    Students = db.Students.Include(s => s.School)
                        .Where(s => s.IdentificationNumber.ToLower().Contains(keyword) || s.Name.ToLower().Contains(keyword))
                        .OrderBy(s => s.Name).Take(100).ToList()
                };
            }
        }

        public int CreateStudent(StudentCreateFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                var student = new Student { IsActive = true };
                db.Students.Add(student).CurrentValues.SetValues(model);
                db.SaveChanges();
                return student.StudentId;
            }
        }

        public StudentEditFormVM LoadEditForm(int id)
        {
            using (var db = new DatabaseContext())
            {
                var s = db.Students.Find(id);
                return new StudentEditFormVM { StudentId = id, SchoolId = s.SchoolId, IdentificationNumber = s.IdentificationNumber, Name = s.Name };
            }
        }

        public int EditSave(StudentEditFormVM model)
        {
            using (var db = new DatabaseContext())
            {
                db.Entry(db.Students.Find(model.StudentId)).CurrentValues.SetValues(model);
                db.SaveChanges();
                return model.StudentId;
            }
        }

        public StudentDetailFormVM LoadDetailForm(int id)
        {
            using (var db = new DatabaseContext())
            {
                return db.Students.Where(s => s.StudentId == id).Select(s => new StudentDetailFormVM
                {
                    StudentId = id,
                    IdentificationNumber = s.IdentificationNumber,
                    Name = s.Name,
                    SchoolName = s.School.Name,
                    IsActive = s.IsActive,
                    InUse = db.Enrollments.Any(e => e.StudentId == id) || db.Payments.Any(p => p.StudentId == id)
                }).Single();
            }
        }

        public DeleteInfoVM Delete(StudentDetailFormVM model)
        {
            bool inUse = LoadDetailForm(model.StudentId).InUse;
            using (var db = new DatabaseContext())
            {
                var student = db.Students.Find(model.StudentId);
                student.IsActive = false;
                if (!inUse)
                {
                    db.Students.Remove(student);
                }
                db.SaveChanges();
            }
            return new DeleteInfoVM { Message = inUse ? "Siswa sudah dipakai, data dinonaktifkan." : "Data berhasil dihapus.", Action = inUse ? DeleteInfoAction.RedirectToDetails : DeleteInfoAction.RedirectIndex };
        }

        public MemoryStream GetExcelImportStudentTemplate()
        {
            using (var package = new ExcelPackage())
            {
                package.Workbook.Worksheets.Add("Siswa").Cells["A1"].LoadFromText(ImportColumns);
                return new MemoryStream(package.GetAsByteArray());
            }
        }

        public List<string> ImportStudentValidate(StudentImportFormVM model)
        {
            var messages = new List<string>();
            try
            {
                using (var package = Open(model))
                {
                    var cells = package.Workbook.Worksheets.FirstOrDefault()?.Cells;
                    if (cells == null || string.Join(",", cells["A1:C1"].Select(c => c.Text)) != ImportColumns)
                    {
                        messages.Add("baris 1 harus " + ImportColumns);
                    }
                    if (!(cells?.Worksheet.Dimension?.End.Row > 1))
                    {
                        messages.Add("tidak ada baris data");
                    }
                }
            }
            catch (System.Exception)
            {
                messages.Add("file harus .xlsx");
            }
            return messages;
        }

        public MemoryStream ImportStudentSave(StudentImportFormVM model)
        {
            using (var package = Open(model))
            using (var db = new DatabaseContext())
            {
                var cells = package.Workbook.Worksheets.First().Cells;
                cells[1, 4].Value = "Hasil";
                for (int row = 2; row <= cells.Worksheet.Dimension.End.Row; row++)
                {
                    var school = db.Schools.FirstOrDefault(s => s.Name == cells[row, 3].Text.Trim() && s.IsActive);
                    var student = new StudentCreateFormVM { SchoolId = school?.SchoolId, IdentificationNumber = cells[row, 1].Text.Trim(), Name = cells[row, 2].Text.Trim() };
                    var errors = new List<ValidationResult>();
                    if (school == null)
                    {
                        errors.Add(new ValidationResult("Sekolah tidak ditemukan"));
                    }
                    else if (Validator.TryValidateObject(student, new ValidationContext(student), errors, true))
                    {
                        CreateStudent(student);
                    }
                    cells[row, 4].Value = errors.Any() ? string.Join(", ", errors.Select(e => e.ErrorMessage)) : "Tersimpan";
                }
                return new MemoryStream(package.GetAsByteArray());
            }
        }

        ExcelPackage Open(StudentImportFormVM model)
        {
            model.FileUpload.InputStream.Position = 0;
            return new ExcelPackage(model.FileUpload.InputStream);
        }
    }
}
