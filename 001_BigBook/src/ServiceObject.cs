/*
 * Holds highlights, exercises, bookmarks and a caret position; the constructor starts each list
 * empty, so callers can add items without null checks.
 */
using System.Collections.Generic;

namespace BigBook
{
    public class ServiceObject
    {
        public ServiceObject()
        {
            Highlights = new List<Highlight>();
            Exercises = new List<Exercise>();
            Bookmarks = new List<BookmarkObject>(); 
        }
        public List<Highlight> Highlights { get; set; }
        public List<Exercise> Exercises { get; set; }
        public List<BookmarkObject> Bookmarks { get; set; }
        public int CarectPosition { get; set; }
    }
}
