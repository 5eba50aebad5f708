/*
 * Presents one page of a PEDDocument, chosen by PageNumber. The page holds no content of its own,
 * so its image, objects and text are recomputed from the document on every read.
 */
using System.Linq;
using System.Text;

namespace PedDocumentLib
{
    public class clsOnePage
    {
        private PEDDocument pMyDocument;

        public clsOnePage(PEDDocument InDocument)
        {
            pMyDocument = InDocument;
        }
        public int PageNumber { get; set; }

        public ContentPageImage PageImage
        {
            get { return pMyDocument.GetPageImage(PageNumber); }
        }

       
        public ContentObject[] MyObjects
        {
            get
            {
                // Scans every document object on each access and returns a new array each time.
                return pMyDocument.MyObjects.Where(x => x.PageNumber == PageNumber).ToArray();
            }
        }

        public string Text
        {
            get
            {
                StringBuilder Results = new StringBuilder();
                foreach (ContentObject o in MyObjects)
                {
                    // Concatenates the objects' text in document order, with no separator between
                    // objects.
                    Results.Append(o.TextContent);
                }
                return Results.ToString();
            }
        }
    }
}
