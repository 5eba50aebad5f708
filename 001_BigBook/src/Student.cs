/*
 * Holds one student record as GetStudent reads it from the book service.
 */
using Newtonsoft.Json;

namespace BigBook
{
    public class Student
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FullName { get; set; }
    }
}
