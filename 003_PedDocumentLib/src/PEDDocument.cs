using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

namespace PedDocumentLib
{
    /// <summary>
    /// A whole book: its title, its ID and its content objects in reading order.
    /// The reader's own .edu file holds the title, the DocumentID and then the records of the top
    /// level objects, each as ContentObject.GetBytes writes it. A CLFB stream, the book server's raw
    /// format, holds the records alone.
    /// </summary>
    public class PEDDocument
    {
        /// <summary>
        /// The tab order of the HTML export; every GetHtml takes the next value.
        /// </summary>
        public static int TabIndex = 0;

        private List<ContentObject> pMyObjects = new List<ContentObject>();
        private clsPages pPages;

        public PEDDocument()
        {
            pPages = new clsPages(this);
        }

        /// <summary>
        /// the title of the book
        /// </summary>
        public string Title { get; set; } = "";

        /// <summary>
        /// the ID of the book, kept with bookmarks and usage logs
        /// </summary>
        public int DocumentID { get; set; }

        /// <summary>
        /// the top level content objects of the book, in reading order
        /// </summary>
        public List<ContentObject> MyObjects
        {
            get { return pMyObjects; }
        }

        /// <summary>
        /// the printed pages of the book, built anew after each load
        /// </summary>
        public clsPages Pages
        {
            get { return pPages; }
        }

        /// <summary>
        /// Every object in reading order: table cells follow their table row by row, and list
        /// children follow their list.
        /// </summary>
        public IEnumerable<ContentObject> AllMyObjects()
        {
            return pMyObjects.SelectMany(WithInnerObjects);
        }

        private static IEnumerable<ContentObject> WithInnerObjects(ContentObject Item)
        {
            IEnumerable<ContentObject> Inner = Enumerable.Empty<ContentObject>();
            if (Item is ContentTable)
            {
                Inner = (Item as ContentTable).Rows.SelectMany(x => x).SelectMany(WithInnerObjects);
            }
            else if (Item is ContentList)
            {
                Inner = (Item as ContentList).Childrens.SelectMany(WithInnerObjects);
            }
            return new[] { Item }.Concat(Inner);
        }

        /// <summary>
        /// The blocks that show the book, in reading order, each tagged with the object it shows;
        /// so are the blocks of table cells and list items.
        /// </summary>
        public List<System.Windows.Documents.Block> GetBlocks()
        {
            return pMyObjects.Select(x => TagBlock(x.GetBlock(), x)).ToList();
        }

        private static System.Windows.Documents.Block TagBlock(System.Windows.Documents.Block MyBlock, ContentObject Item)
        {
            MyBlock.Tag = Item;
            if (Item is ContentTable)
            {
                var Cells = ((System.Windows.Documents.Table)MyBlock).RowGroups.SelectMany(x => x.Rows).SelectMany(x => x.Cells).ToList();
                var CellObjects = (Item as ContentTable).Rows.SelectMany(x => x).ToList();
                for (int i = 0; i < Cells.Count; i++)
                {
                    TagBlock(Cells[i].Blocks.FirstBlock, CellObjects[i]);
                }
            }
            else if (Item is ContentList)
            {
                var ListItems = ((System.Windows.Documents.List)MyBlock).ListItems.ToList();
                for (int i = 0; i < ListItems.Count; i++)
                {
                    TagBlock(ListItems[i].Blocks.FirstBlock, (Item as ContentList).Childrens[i]);
                }
            }
            return MyBlock;
        }

        public ContentPageImage GetPageImage(int PageNumber)
        {
            return AllMyObjects().OfType<ContentPageImage>().FirstOrDefault(x => x.PageNumber == PageNumber);
        }

        /// <summary>
        /// The language most of the objects are in: "he", "en" or "ar". An empty book is "he".
        /// </summary>
        public string GuessedLanguage()
        {
            var MostUsed = pMyObjects.GroupBy(x => x.Language).OrderByDescending(x => x.Count()).FirstOrDefault();
            return MostUsed == null ? "he" : MostUsed.Key;
        }

        /// <summary>
        /// Compresses the text (UTF-8, gzip) into a printable Base64 string; empty for empty input.
        /// </summary>
        public static string ZipString(string Text)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }
            byte[] TextBytes = Encoding.UTF8.GetBytes(Text);
            MemoryStream Zipped = new MemoryStream();
            using (GZipStream Zipper = new GZipStream(Zipped, CompressionMode.Compress))
            {
                Zipper.Write(TextBytes, 0, TextBytes.Length);
            }
            return Convert.ToBase64String(Zipped.ToArray());
        }

        /// <summary>
        /// The whole book as HTML, in reading order; the tab order starts again at 0.
        /// </summary>
        public string GetHtml(string ImagePath = "")
        {
            TabIndex = 0;
            StringBuilder Html = new StringBuilder();
            foreach (ContentObject o in pMyObjects)
            {
                Html.Append(o.GetHtml(ImagePath));
            }
            return Html.ToString();
        }

        /// <summary>
        /// Reads a CLFB stream: records one after another until the stream ends. Image and page
        /// image records are passed over when SkipImages is set. False when a record cannot be read.
        /// </summary>
        public bool LoadFromCLFB(Stream InStream, bool SkipImages, bool CloseStream)
        {
            try
            {
                return LoadRecords(InStream, SkipImages);
            }
            finally
            {
                if (CloseStream)
                {
                    InStream.Close();
                }
            }
        }

        /// <summary>
        /// Opens an .edu file that SaveToFile wrote. False when it cannot be read.
        /// </summary>
        public bool LoadFromFile(string FileName)
        {
            try
            {
                using (FileStream InStream = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    BinaryReader rdr = new BinaryReader(InStream);
                    Title = rdr.ReadString();
                    DocumentID = rdr.ReadInt32();
                    return LoadRecords(InStream, false);
                }
            }
            catch
            {
                return false;
            }
        }

        private bool LoadRecords(Stream InStream, bool SkipImages)
        {
            pMyObjects = new List<ContentObject>();
            bool Loaded = true;
            try
            {
                BinaryReader rdr = new BinaryReader(InStream);
                while (InStream.Position < InStream.Length)
                {
                    long RecordStart = InStream.Position;
                    string Tag = rdr.ReadString();
                    InStream.Seek(RecordStart, SeekOrigin.Begin);
                    bool Skip = SkipImages && (Tag == "Im" || Tag == "Pi");
                    ContentObject Item = ContentObject.CreateFromStream(InStream, Skip);
                    if (Skip)
                    {
                        continue;
                    }
                    if (Item == null)
                    {
                        Loaded = false;
                        break;
                    }
                    pMyObjects.Add(Item);
                }
            }
            catch
            {
                Loaded = false;
            }
            pPages = new clsPages(this);
            return Loaded;
        }

        /// <summary>
        /// Writes the book as an .edu file. An existing file is replaced only when Overwrite is
        /// set; image and page image records are left out when SkipImages is set.
        /// </summary>
        public bool SaveToFile(string FileName, bool Overwrite, bool SkipImages)
        {
            try
            {
                if (File.Exists(FileName) && !Overwrite)
                {
                    return false;
                }
                using (FileStream OutStream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
                {
                    BinaryWriter wr = new BinaryWriter(OutStream);
                    wr.Write(Title ?? "");
                    wr.Write(DocumentID);
                    foreach (ContentObject o in pMyObjects)
                    {
                        if (SkipImages && o is ContentImage)
                        {
                            continue;
                        }
                        wr.Write(o.GetBytes());
                    }
                    wr.Flush();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts the book service's zip, a Word document package, into an .edu file. Each body
        /// element becomes content objects, which are then given their IDs, pages, chapters and
        /// containers. False for anything that is not a Word package.
        /// </summary>
        public bool ConvertZipToEDU(string zipFile, string eduFile, string title, bool SkipImages)
        {
            try
            {
                List<ContentObject> Converted = new List<ContentObject>();
                using (WordprocessingDocument Word = WordprocessingDocument.Open(zipFile, false))
                {
                    MainDocumentPart MyMainPart = Word.MainDocumentPart;
                    foreach (OpenXmlCompositeElement MyChunk in MyMainPart.Document.Body.Elements<OpenXmlCompositeElement>())
                    {
                        // Top level objects have no container, so images are given 0.
                        List<ContentObject> Items = ContentObject.FromOpenXmlCompositeElement(MyChunk, MyMainPart, 0);
                        if (Items != null)
                        {
                            Converted.AddRange(Items);
                        }
                    }
                }
                // Word's own page breaks (SeperationIndex -1 and -2) are not pages of the printed
                // book; only its *N* markers are.
                pMyObjects = Converted.Where(x => !(x.ObjectType == ContentObject.ContentType.OriginalPageNumber && (x as ContentDocumentSeperation).SeperationIndex < 1)).ToList();
                SetOrder();
                pPages = new clsPages(this);
                Title = title;
                return SaveToFile(eduFile, true, SkipImages);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IDs 1, 2, 3... in reading order, the printed page of each object (a marker *N* starts
        /// page N), chapters numbered 1, 2, 3... and table cells contained in their table.
        /// </summary>
        private void SetOrder()
        {
            int NextID = 0;
            int Page = 0;
            int Chapter = 0;
            foreach (ContentObject o in pMyObjects)
            {
                ContentDocumentSeperation Seperation = o as ContentDocumentSeperation;
                if (Seperation != null && o.ObjectType == ContentObject.ContentType.OriginalPageNumber)
                {
                    Page = Seperation.SeperationIndex;
                }
                else if (Seperation != null && o.ObjectType == ContentObject.ContentType.ChapterBrake)
                {
                    Seperation.SeperationIndex = ++Chapter;
                }
                o.ID = ++NextID;
                o.PageNumber = Page;
                if (o is ContentTable)
                {
                    foreach (ContentObject Cell in (o as ContentTable).Rows.SelectMany(x => x))
                    {
                        Cell.ID = ++NextID;
                        Cell.PageNumber = Page;
                        Cell.ContainerID = o.ID;
                    }
                }
            }
        }
    }
}
