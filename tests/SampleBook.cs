/*
 * Builds one sample book in memory, checks that a loaded book matches it, and turns a book into
 * the CLFB bytes the download tests serve. Make fills the book through Set, which stamps ID, page
 * and text and returns the same object so each call can be added or nested directly. AssertSame
 * compares the flattened objects in order, then checks the table cells, the exercise split, the
 * page list and the chapter number on the loaded book. Clfb saves the book as .edu and drops its
 * leading title and DocumentID bytes.
 */
using System.IO;
using System.Linq;
using PedDocumentLib;
using Xunit;
using static PedDocumentLib.ContentObject;

namespace BigBook.Tests
{
    /// <summary>
    /// A small book with every kind of content that is not an image, as a downloaded book holds
    /// it: IDs in reading order and each object on its printed page.
    /// </summary>
    static class SampleBook
    {
        public static PEDDocument Make()
        {
            // DocumentID 42 is only the sample's own number; the download test replaces it with
            // the served book's ID before comparing.
            var doc = new PEDDocument { Title = "ספר הדוגמה", DocumentID = 42 };
            doc.MyObjects.Add(Marker(1, 1));
            doc.MyObjects.Add(Set(new ContentDocumentSeperation { ObjectType = ContentType.UnitBreak }, 2, 1, "יחידה ראשונה"));
            doc.MyObjects.Add(Set(new ContentDocumentSeperation { ObjectType = ContentType.ChapterBrake, SeperationIndex = 1 }, 3, 1, "פרק א"));
            doc.MyObjects.Add(Set(new ContentObject { HeadingLevel = 1 }, 4, 1, "כותרת"));
            doc.MyObjects.Add(Set(new ContentObject(), 5, 1, "שָׁלוֹם עוֹלָם"));
            // Table cells are not added to MyObjects; they are reached only through the table's
            // Rows, so the loop stamps each cell in place.
            var table = Set(new ContentTable(0, 1, 0, 6, 2, 2), 6, 1, "");
            int cellId = 7;
            foreach (var row in table.Rows)
                foreach (var cell in row)
                    Set(cell, cellId, 1, "תא " + cellId++);
            doc.MyObjects.Add(table);
            doc.MyObjects.Add(Marker(11, 2));
            var list = Set(new ContentList { ObjectType = ContentType.List }, 12, 2, "");
            // ContainerID 12 matches the list's own ID set just above, tying each item to its
            // list.
            list.Childrens.Add(Set(new ContentObject { ContainerID = 12 }, 13, 2, "פריט אחד"));
            list.Childrens.Add(Set(new ContentObject { ContainerID = 12 }, 14, 2, "פריט שני"));
            doc.MyObjects.Add(list);
            // AssertSame expects this text back split at each "--", with every "--" kept as a part
            // of its own.
            doc.MyObjects.Add(Set(new ContentExercise { Answer = "4" }, 15, 2, "2+2=-- וגם --"));
            doc.MyObjects.Add(Set(new ContentObject(), 16, 2, "Hello world"));
            return doc;
        }

        /// <summary>
        /// The loaded book holds what the expected one does: kinds, texts, IDs, pages, cells,
        /// exercise parts, the page list and the chapter number.
        /// </summary>
        public static void AssertSame(PEDDocument expected, PEDDocument actual)
        {
            Assert.Equal(expected.Title, actual.Title);
            Assert.Equal(expected.DocumentID, actual.DocumentID);
            // The tuples are compared in sequence, so the kinds, IDs, pages, containers and texts
            // must also come back in the same order.
            Assert.Equal(
                expected.AllMyObjects().Select(x => (x.GetType(), x.ObjectType, x.ID, x.PageNumber, x.ContainerID, x.TextContent)),
                actual.AllMyObjects().Select(x => (x.GetType(), x.ObjectType, x.ID, x.PageNumber, x.ContainerID, x.TextContent)));
            var table = actual.MyObjects.OfType<ContentTable>().Single();
            Assert.Equal(new[] { "תא 7", "תא 8" }, table.Rows[0].Select(x => x.TextContent));
            // The cells' ContainerID is checked against the loaded table's ID, not against values
            // set in Make.
            Assert.All(table.Rows.SelectMany(x => x), cell => Assert.Equal(table.ID, cell.ContainerID));
            var exercise = actual.MyObjects.OfType<ContentExercise>().Single();
            Assert.Equal(new[] { "2+2=", "--", " וגם ", "--" }, exercise.Parts);
            Assert.Equal("4", exercise.Answer);
            Assert.Equal(new[] { 1, 2 }, actual.Pages.PageNumbers);
            Assert.Equal(1, actual.AllMyObjects().OfType<ContentDocumentSeperation>().Single(x => x.ObjectType == ContentType.ChapterBrake).SeperationIndex);
        }

        static ContentDocumentSeperation Marker(int id, int page)
        {
            // SeperationIndex holds the page number itself, and the text is built from it, so
            // markers 1 and 2 mark printed pages 1 and 2.
            var marker = new ContentDocumentSeperation { ObjectType = ContentType.OriginalPageNumber, SeperationIndex = page };
            return Set(marker, id, page, "עמוד " + page);
        }

        /// <summary>
        /// Returns the same object typed as T, so a ContentTable or ContentList keeps its own
        /// members for the code that follows.
        /// </summary>
        static T Set<T>(T item, int id, int page, string text) where T : ContentObject
        {
            item.ID = id;
            item.PageNumber = page;
            item.TextContent = text;
            return item;
        }

        /// <summary>
        /// The CLFB form of a book: its .edu file without the title and DocumentID before the records.
        /// </summary>
        public static byte[] Clfb(PEDDocument doc, string folder)
        {
            string path = Path.Combine(folder, "book.edu");
            doc.SaveToFile(path, true, false);
            var header = new MemoryStream();
            // The header is written with BinaryWriter only to measure its byte length: a
            // length-prefixed UTF-8 string and a four-byte int. For the sample title, 19 UTF-8
            // bytes plus a one-byte prefix plus 4 gives 24 bytes.
            var writer = new BinaryWriter(header);
            writer.Write(doc.Title);
            writer.Write(doc.DocumentID);
            // Flush so that header.Length counts every byte written.
            writer.Flush();
            byte[] edu = File.ReadAllBytes(path);
            // Slicing works only if the .edu file begins with exactly these bytes in this
            // encoding.
            return edu[(int)header.Length..];
        }
    }
}
