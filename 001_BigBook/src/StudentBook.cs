/*
 * Holds one student–book link with its download count, as GetStudentBooks returns them.
 */
using Newtonsoft.Json;

namespace BigBook
{
    public class StudentBook
    {
        public int ID { get; set; }
        public int StudentID { get; set; }
        public int BookID { get; set; }
        public int Downloads { get; set; }
    }
}
