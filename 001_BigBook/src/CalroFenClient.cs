/*
 * Fetches students, books and the links between them from the book web service as UTF-8 text, and
 * turns each reply into objects with AsJson. Every request goes through GetText, which returns an
 * empty string on any failure. Each caller therefore treats empty text as nothing found and
 * returns null, an empty list or a sentinel rather than throwing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using BigBook.Models.Stat;
using PedDocumentLib;

namespace BigBook
{
    public class CalroFenClient
    {
        private static string GetText(string address)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding=Encoding.UTF8;
                    return client.DownloadString(address);
                }
            }
            catch(Exception ex)
            {
                
                return "";
            }

        }
        internal static string GetBookUrLById(int BookID)
        {
            // The reply's surrounding double quotes are trimmed, so a reply of "abc" gives abc; a
            // failed request gives an empty string.
            return GetText("http://bookservice.example/home/hash?val="+BookID.ToString()).Trim("\"".ToCharArray());
        }

        //get the student from webservice
        internal static Student GetStudent(int studentID)
        {
            var studentText = GetText(string.Format("http://bookservice.example/Home/GetStudent/{0}", studentID));

            if (!string.IsNullOrEmpty(studentText))

                return studentText.AsJson<Student>();

            else return null;

        }

        //get the book from the webservice
        internal static Book GetBook(int bookID)
        {
            var bookText = GetText(string.Format("http://bookservice.example/Home/GetBook/{0}", bookID));

            if (!string.IsNullOrEmpty(bookText))
                return bookText.AsJson<Book>();
            else return null;

        }

        //get the student Books from the webservice
        internal static IEnumerable<StudentBook> GetStudentBooks(int studentID)
        {
            var stdBooks = GetText(string.Format("http://bookservice.example/Home/GetStudentBooks?studentID={0}", studentID));
            if (!string.IsNullOrEmpty(stdBooks))
                return stdBooks.AsJson<IEnumerable<StudentBook>>();
            else return new List<StudentBook>();

        }

        //get the student id from the webservice
        internal static int GetStudentID(string userName, string password)
        {
            // Both values are URL-escaped and a null becomes an empty value, so names with & or
            // spaces leave the query intact.
            var studentNumber = GetText("http://bookservice.example/Home/GetStudentID?password=" + Uri.EscapeDataString(password ?? "") + "&userName=" + Uri.EscapeDataString(userName ?? ""));
            // An empty reply returns int.MinValue, which callers must check before they use the
            // result as a student ID.
            if (!string.IsNullOrEmpty(studentNumber))
                return studentNumber.AsJson<int>();

            else return int.MinValue;
        }
    }
}
