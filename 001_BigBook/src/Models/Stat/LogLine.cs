/*
 * Holds one usage event: its ID, student id, local creation time, event kind and book number.
 * These are plain get/set properties that Json.NET writes and reads when LogBuffer saves and loads
 * its buffer.
 */
namespace BigBook.Models.Stat
{
    using System;

    public class LogLine
    {
        private int id;
        private string studentId;
        private DateTime date;
        private LogEvents eventId;
        private int bookId;

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string StudentId
        {
            get { return this.studentId; }
            set { this.studentId = value; }
        }

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public LogEvents EventId
        {
            get { return this.eventId; }
            set { this.eventId = value; }
        }

        public int BookId
        {
            get { return this.bookId; }
            set { this.bookId = value; }
        }

        /// <summary>
        /// Members take the values 0 to 5 in order. Uploads send both the number and the name, and
        /// saved JSON holds the number, so reordering or renaming members changes what the server
        /// receives and how saved lines load.
        /// </summary>
        public enum LogEvents
        {
            Application_Open,
            Book_Open,
            Book_Download,
            Bookmark_Created,
            String_Search,
            Speech_By_Touch
        }
    }
}
