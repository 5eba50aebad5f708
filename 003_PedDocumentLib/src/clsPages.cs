/*
 * Lists a document's pages and keeps a cursor over them. Page numbers come from objects typed
 * OriginalPageNumber that are ContentDocumentSeperation instances, kept in document order with any
 * duplicates. MoveNext, MovePrev, Reset and GetPage move the cursor, and Current builds a fresh
 * clsOnePage for the cursor's page. Unlike a standard enumerator, the cursor starts on the first
 * page rather than before it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PedDocumentLib
{
    public class clsPages : IEnumerator<clsOnePage>, IEnumerable<clsOnePage>
    {
        private PEDDocument pMyDocument;

        /// <summary>
        /// Setting this directly does not move CurrentPageIndex, so the next MoveNext or MovePrev
        /// steps from the index.
        /// </summary>
        public int CurrentPageNumber;
        private int CurrentPageIndex;


        public clsOnePage Current
        {
            get
            {

                try
                {
                    return new clsOnePage(pMyDocument) { PageNumber = CurrentPageNumber };

                }
                catch
                {
                    return null;
                }
            }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public List<int> PageNumbers = new List<int>();

        public clsPages(PEDDocument InDocument)
        {
            pMyDocument = InDocument;
            foreach (ContentObject o in pMyDocument.MyObjects.Where(x => x.ObjectType == ContentObject.ContentType.OriginalPageNumber))
            {
                if (o is ContentDocumentSeperation)
                {
                    PageNumbers.Add(o.PageNumber);
                }

            }

            if (PageNumbers.Count > 0)
            {
                CurrentPageNumber = PageNumbers[0];
            }
        }
        
        public void Dispose()
        {

        }
       


        public bool MovePrev()
        {
            if (CurrentPageIndex == 0)
            {
                return false;
            }
            
            CurrentPageIndex--;
            CurrentPageNumber = PageNumbers[CurrentPageIndex];
            return true;
        }

        public bool MoveNext()
        {
            // With three pages, index 2 returns false; with no pages, Count - 1 is -1, so it also
            // returns false.
            if (CurrentPageIndex >= PageNumbers.Count - 1)
            {
                return false;
            }
            CurrentPageIndex++;
            CurrentPageNumber = PageNumbers[CurrentPageIndex];
            return true;
        }

        /// <summary>
        /// Needs at least one page, since it reads PageNumbers[0].
        /// </summary>
        public void Reset()
        {
            CurrentPageIndex = 0;
            CurrentPageNumber = PageNumbers[0];
        }

        /// <summary>
        /// Moves the cursor to the first index holding the page number; for a number not in the
        /// list it returns null and leaves the cursor unchanged.
        /// </summary>
        public clsOnePage GetPage(int InPageNumber)
        {
            int Location = -1;
            for (int i = 0; i < PageNumbers.Count(); i++)
            {
                if (PageNumbers[i] == InPageNumber)
                {
                    Location = i;
                    break;
                }
            }

            if (Location == -1)
            {
                return null;
            }

            CurrentPageIndex = Location;
            CurrentPageNumber = InPageNumber;

            return Current;

        }

        public IEnumerator<clsOnePage> GetEnumerator()
        {
            // Each enumeration is a new one over every page, from the first; the reader's place
            // (CurrentPageNumber, MoveNext, MovePrev) stays where it is.
            return PageNumbers.Select(x => new clsOnePage(pMyDocument) { PageNumber = x }).GetEnumerator();

        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
