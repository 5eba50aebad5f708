/*
 * Runs PEDDocument through its file and stream paths with SampleBook's book: save and reload as
 * .edu, read a CLFB stream and resave it, and get false for broken streams, missing files and zips
 * that are not Word packages. It also steps through the printed pages and checks the HTML export,
 * ZipString and GuessedLanguage.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using PedDocumentLib;
using Xunit;
using static PedDocumentLib.ContentObject;

namespace BigBook.Tests
{
    public class PEDDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test writes into its own temporary
        /// folder, which Dispose deletes with everything in it.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory("bigbook").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void BookSurvivesSaveAndLoad()
        {
            var book = SampleBook.Make();
            string path = Path.Combine(folder, "book.edu");

            Assert.True(book.SaveToFile(path, true, false));
            var loaded = new PEDDocument();
            Assert.True(loaded.LoadFromFile(path));

            SampleBook.AssertSame(book, loaded);
            // Most of the sample's top level objects are Hebrew.
            Assert.Equal("he", loaded.GuessedLanguage());
        }

        [Fact]
        public void SaveKeepsAnExistingFileUnlessToldToOverwrite()
        {
            string path = Path.Combine(folder, "book.edu");
            File.WriteAllText(path, "older");

            // With Overwrite false an existing file makes SaveToFile give false before the file is
            // opened, so the old content stays.
            Assert.False(SampleBook.Make().SaveToFile(path, false, false));
            Assert.Equal("older", File.ReadAllText(path));
            Assert.True(SampleBook.Make().SaveToFile(path, true, false));
        }

        [Fact]
        public void ClfbStreamLoadsAndSavesAsEdu()
        {
            var book = SampleBook.Make();
            var clfb = new MemoryStream(SampleBook.Clfb(book, folder));
            // A CLFB stream holds the records alone, so Title and DocumentID are set by hand;
            // without them the resaved book would not match the sample.
            var downloaded = new PEDDocument { Title = book.Title, DocumentID = book.DocumentID };

            Assert.True(downloaded.LoadFromCLFB(clfb, false, true));
            // CloseStream true closes the stream in LoadFromCLFB's finally block, even after a
            // successful load.
            Assert.False(clfb.CanRead);
            string path = Path.Combine(folder, "downloaded.edu");
            Assert.True(downloaded.SaveToFile(path, true, false));
            var opened = new PEDDocument();
            Assert.True(opened.LoadFromFile(path));

            SampleBook.AssertSame(book, opened);
        }

        [Fact]
        public void BrokenClfbStreamGivesFalse()
        {
            var bytes = SampleBook.Clfb(SampleBook.Make(), folder);
            // The first 20 bytes are kept and the rest replaced by 0xFF, so a record cannot be
            // read; a null record or an exception inside LoadRecords both give false.
            var broken = bytes[..20].Concat(Enumerable.Repeat((byte)0xFF, 40)).ToArray();

            Assert.False(new PEDDocument().LoadFromCLFB(new MemoryStream(broken), false, false));
            // The FileStream of a missing file throws, and LoadFromFile's catch turns that into
            // false.
            Assert.False(new PEDDocument().LoadFromFile(Path.Combine(folder, "missing.edu")));
        }

        [Fact]
        public void ConvertingWhatIsNotAWordPackageGivesFalse()
        {
            string text = Path.Combine(folder, "plain.zip");
            File.WriteAllText(text, "not a zip");
            string zip = Path.Combine(folder, "other.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                archive.CreateEntry("readme.txt");
            string edu = Path.Combine(folder, "book.edu");

            // A plain text file and a zip without a Word main document both fail inside the
            // conversion, before SaveToFile is reached.
            Assert.False(new PEDDocument().ConvertZipToEDU(text, edu, "x", false));
            Assert.False(new PEDDocument().ConvertZipToEDU(zip, edu, "x", false));
            Assert.False(File.Exists(edu));
        }

        [Fact]
        public void PagesStepThroughThePrintedPages()
        {
            var loaded = new PEDDocument();
            // Loading builds the pages anew, so Pages must be read after the load, not before.
            loaded.LoadFromCLFB(new MemoryStream(SampleBook.Clfb(SampleBook.Make(), folder)), false, false);
            var pages = loaded.Pages;

            Assert.Equal(1, pages.CurrentPageNumber);
            // The place starts on page 1; MovePrev there and MoveNext on the last page give false
            // and leave the place where it was.
            Assert.False(pages.MovePrev());
            Assert.True(pages.MoveNext());
            Assert.Equal(2, pages.Current.PageNumber);
            Assert.False(pages.MoveNext());
            Assert.Equal(2, pages.CurrentPageNumber);
            Assert.True(pages.MovePrev());
            Assert.Equal(1, pages.CurrentPageNumber);

            Assert.Null(pages.GetPage(3));
            var second = pages.GetPage(2);
            Assert.Equal("עמוד 22+2=-- וגם --Hello world", second.Text);
            // The sample has no page image for page 2.
            Assert.Null(second.PageImage);
            Assert.False(pages.MoveNext());
            // A book with no objects has no page to move to.
            Assert.False(new PEDDocument().Pages.MoveNext());

            // Enumerating goes over every page, each time, and leaves the place where it was.
            Assert.Equal(new[] { 1, 2 }, pages.Select(x => x.PageNumber));
            Assert.Equal(new[] { 1, 2 }, pages.Select(x => x.PageNumber));
            Assert.Equal(2, pages.CurrentPageNumber);
            Assert.Empty(new PEDDocument().Pages);
        }

        [Fact]
        public void HtmlExportJoinsEveryKindAndRestartsTheTabOrder()
        {
            var book = SampleBook.Make();

            string html = book.GetHtml();

            // GetHtml sets TabIndex back to 0 first, so the first element of the export gets
            // TabIndex 0.
            Assert.StartsWith("<hr border-width='4' /><p OnFocus='OnGotFocus(this)' class='pagebreak'  id='page1_1' TabIndex='0'", html);
            Assert.Contains("<h1 dir='rtl'  OnFocus='OnGotFocus(this)'  id='4_1' TabIndex='", html);
            Assert.Contains("<table width=\"100%\" border=\"2\" dir=\"rtl\"><TR><TD><p", html);
            Assert.Contains("<ul><li><p", html);
            Assert.Contains("class='question' id='15.1_2'", html);
            Assert.Contains("dir='ltr'  >Hello world</p>", html);
            // Because of that reset, a second export gives the same tab order and so the same
            // HTML.
            Assert.Equal(html, book.GetHtml());

            var markup = new PEDDocument();
            markup.MyObjects.Add(new ContentExercise { TextContent = "a<b>--" });
            // The exercise text is HTML-escaped, and its trailing -- does not reach the paragraph.
            Assert.Contains(">a&lt;b&gt;</p>", markup.GetHtml());
        }

        [Fact]
        public void ZipStringIsPrintableGzipAndEmptyForEmpty()
        {
            Assert.Equal("", PEDDocument.ZipString(""));
            // Null and empty both give "" through the IsNullOrEmpty check.
            Assert.Equal("", PEDDocument.ZipString(null));

            string zipped = PEDDocument.ZipString("12345");
            // The reverse of ZipString: Base64 to bytes, gunzip, then read as text.
            using var unzip = new GZipStream(new MemoryStream(Convert.FromBase64String(zipped)), CompressionMode.Decompress);
            Assert.Equal("12345", new StreamReader(unzip).ReadToEnd());
        }

        [Fact]
        public void GuessedLanguageIsTheLanguageOfMostObjects()
        {
            var doc = new PEDDocument();
            // An empty book has no language group, so FirstOrDefault gives null and the answer is
            // "he".
            Assert.Equal("he", doc.GuessedLanguage());
            doc.MyObjects.Add(new ContentObject { TextContent = "one" });
            doc.MyObjects.Add(new ContentObject { TextContent = "two" });
            doc.MyObjects.Add(new ContentObject { TextContent = "שלוש" });
            // Two English texts outvote one Hebrew text.
            Assert.Equal("en", doc.GuessedLanguage());
        }
    }
}
