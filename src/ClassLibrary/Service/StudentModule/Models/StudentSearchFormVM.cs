using System.Collections.Generic;
using ClassLibrary.Entities.Models;
using ClassLibrary.Service.Models;

namespace ClassLibrary.Service.StudentModule.Models
{
    public class StudentSearchFormVM : BaseFormVM
    {
        /// <summary>Part of the NIS or the name.</summary>
        public string Keyword { get; set; }
    }

    public class StudentDataVM : StudentSearchFormVM
    {
        /// <summary>The students found, with their school.</summary>
        public List<Student> Students { get; set; } = new List<Student>();
    }
}
