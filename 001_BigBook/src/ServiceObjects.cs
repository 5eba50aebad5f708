/*
 * Plain data: an exercise's answers for one element, and a highlight running from an index in a
 * start element to an index in an end element, with a color and a removal flag.
 */
using System.Collections.Generic;

namespace BigBook
{
    public class Exercise
    {
        public IEnumerable<string> Answers { get; set; }
        public int ElementID { get; set; }
    }

    public class Highlight
    {
        public int StartID { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int EndID { get; set; }
        public bool ToRemove { get; set; }
        public string Color { get; set; }
    }
}
