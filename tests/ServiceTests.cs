/*
 * Tests run the program's HTTP clients against StandInServer, hosted in-process on a loopback
 * port. The StandIns fixture fills a temporary folder with service data, an installer and a
 * library holding the sample book as CLFB and as Word. It starts the server once for the whole
 * collection, and each test class routes traffic to it through the process-wide default proxy.
 * Down aims that proxy at a port with nothing listening, which is how tests produce a failed
 * request. Because the proxy and settings are shared across the process, every class joins one
 * collection that does not run in parallel.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Web;
using BigBook.Models.Stat;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using PedDocumentLib;
using Xunit;

namespace BigBook.Tests
{
    /// <summary>
    /// The stand-ins of stubs/, serving this test data, as the HTTP proxy of the program's
    /// WebClients. The proxy is one setting for the whole process, so these tests run alone.
    /// </summary>
    public sealed class StandIns : IAsyncLifetime
    {
        public readonly string Folder = Directory.CreateTempSubdirectory("bigbook-services").FullName;
        public readonly string Url = "http://127.0.0.1:" + FreePort();
        /// <summary>
        /// The tests read LoggedEvents on this server to see what the usage log actually sent.
        /// </summary>
        public global::StandIns.StandInServer Server;
        private Microsoft.AspNetCore.Builder.WebApplication app;

        public StandIns()
        {
            // The usage log's file goes to this user's data folder: here, under the test's folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Directory.CreateDirectory(Path.Combine(Folder, "library"));
            // Student 3 is linked only to book 5; book 6 exists but is unlinked, so a student's
            // list that includes only linked books yields exactly one.
            File.WriteAllText(Path.Combine(Folder, "service.json"), @"{
                ""Students"": [ { ""ID"": 3, ""UserName"": ""noa"", ""Password"": ""pass-1"", ""FullName"": ""Noa Bar"" } ],
                ""Books"": [ { ""ID"": 5, ""Title"": ""ספר הדוגמה"", ""Author"": """" }, { ""ID"": 6, ""Title"": ""Other"", ""Author"": """" } ],
                ""StudentBooks"": [ { ""ID"": 1, ""StudentID"": 3, ""BookID"": 5, ""Downloads"": 0 } ],
                ""LatestVersion"": ""1.0.0.0"",
                ""Installer"": ""http://update-server.example/setup/BigBookSetup.msi"" }");
            File.WriteAllBytes(Path.Combine(Folder, "BigBookSetup.msi"), new byte[] { 0xD0, 0xCF, 0x11, 0xE0 });
            // The served CLFB is built from the same SampleBook that the download test later
            // compares against.
            File.WriteAllBytes(Path.Combine(Folder, "library", "5.clfb"), SampleBook.Clfb(SampleBook.Make(), Folder));
            using (var word = WordprocessingDocument.Create(Path.Combine(Folder, "library", "5.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                word.AddMainDocumentPart().Document = new Document(new Body(new Paragraph(new Run(new Text("*1*")))));
            }
        }

        public Task InitializeAsync()
        {
            // The server is built and started here rather than in the constructor because starting
            // it is asynchronous.
            Server = new global::StandIns.StandInServer(Folder);
            app = Server.Build(Url);
            return app.StartAsync();
        }

        public async Task DisposeAsync()
        {
            await app.StopAsync();
            // Deletes the folder recursively, removing the library and any files the tests
            // downloaded.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// The program's WebClients go through the stand-ins; addresses on this machine go direct.
        /// </summary>
        public void Up() => WebRequest.DefaultWebProxy = new WebProxy(Url, true);

        /// <summary>
        /// A freshly freed port has no listener, so every proxied request fails, while requests to
        /// local addresses still bypass the proxy.
        /// </summary>
        public static void Down() => WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + FreePort(), true);

        public static int FreePort()
        {
            // Binding port 0 lets the system choose a free port, which is read back and released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// One fixture instance is shared by all three classes, and no two of them run at once.
    /// </summary>
    [CollectionDefinition("services", DisableParallelization = true)]
    public class ServicesCollection : ICollectionFixture<StandIns> { }

    [Collection("services")]
    public class BookServiceTests
    {
        readonly StandIns services;

        public BookServiceTests(StandIns services)
        {
            this.services = services;
            // xUnit creates a new class instance for each test, so this resets the proxy after any
            // earlier test that called Down.
            services.Up();
        }

        [Fact]
        public void DownloadChainFromLogInToAnOpenedBook()
        {
            // A wrong password yields int.MinValue instead of a student ID.
            Assert.Equal(int.MinValue, CalroFenClient.GetStudentID("noa", "wrong"));
            int studentId = CalroFenClient.GetStudentID("noa", "pass-1");
            Assert.Equal("Noa Bar", CalroFenClient.GetStudent(studentId).FullName);
            var book = CalroFenClient.GetStudentBooks(studentId).Select(x => CalroFenClient.GetBook(x.BookID)).Single();
            Assert.Equal((5, "ספר הדוגמה", ""), (book.ID, book.Title, book.Path));

            // The Word package must arrive byte for byte as it is stored in the library.
            byte[] package = new WebClient().DownloadData(CalroFenClient.GetBookUrLById(book.ID));
            Assert.Equal(File.ReadAllBytes(Path.Combine(services.Folder, "library", "5.docx")), package);

            // The raw path of WinDownloadProgress, when the Word package does not convert.
            string clfb = Path.Combine(services.Folder, "download.clfb");
            new WebClient().DownloadFile("http://books-storage.example/library/" + book.ID + ".clfb", clfb);
            // A CLFB stream has no title or DocumentID, so both come from the book record before
            // loading.
            var doc = new PEDDocument { Title = book.Title, DocumentID = book.ID };
            using (var fs = new FileStream(clfb, FileMode.Open))
                Assert.True(doc.LoadFromCLFB(fs, false, true));
            string edu = Path.Combine(services.Folder, "download.edu");
            Assert.True(doc.SaveToFile(edu, true, false));
            var opened = new PEDDocument();
            Assert.True(opened.LoadFromFile(edu));
            var expected = SampleBook.Make();
            // The loaded book carries the served ID 5, not the sample's 42.
            expected.DocumentID = book.ID;
            SampleBook.AssertSame(expected, opened);
        }

        [Fact]
        public void UpdateCheckTellsNewerLatestAndNoAnswer()
        {
            var older = new EldarexUpdate("BigBookSetup.msi", "0.9.1.0", services.Folder);
            Assert.True(older.CheckVersionOnRemote());
            Assert.Equal("http://update-server.example/setup/BigBookSetup.msi", older.MSIURL);
            Assert.Equal(File.ReadAllBytes(Path.Combine(services.Folder, "BigBookSetup.msi")), new WebClient().DownloadData(older.MSIURL));
            Assert.False(new EldarexUpdate("BigBookSetup.msi", "1.0.0.0", services.Folder).CheckVersionOnRemote());

            StandIns.Down();
            // With no answer from the server the check returns null, which is distinct from false.
            Assert.Null(older.CheckVersionOnRemote());
        }
    }

    [Collection("services")]
    public class UsageLogTests
    {
        readonly StandIns services;

        public UsageLogTests(StandIns services)
        {
            this.services = services;
            services.Up();
        }

        static string LogFile => Path.Combine(Helpers.UserDataFolder, "log.json");

        [Fact]
        public void AddLogSendsTheLineWithItsFields()
        {
            // LoggedEvents accumulates across tests sharing the fixture, so each test counts only
            // the events after this point.
            int sent = services.Server.LoggedEvents.Count;

            // A zipped student id is Base64, so it may hold '+', '/' and '='.
            LogBuffer.AddLog("st+ud/ent=9", LogLine.LogEvents.Book_Open, 42);

            var line = HttpUtility.ParseQueryString(services.Server.LoggedEvents.Skip(sent).Single());
            Assert.Equal(("st+ud/ent=9", "1", "42", "Book_Open"), (line["userID"], line["EventID"], line["Param1"], line["StrParam"]));
            // EventDate is an OLE Automation date in invariant-culture form and must fall within
            // the last minute.
            Assert.InRange(DateTime.FromOADate(double.Parse(line["EventDate"], CultureInfo.InvariantCulture)), DateTime.Now.AddMinutes(-1), DateTime.Now);
            // After a successful send, the log file is left empty.
            Assert.Equal("", File.ReadAllText(LogFile));
        }

        [Fact]
        public void LineWaitsInTheFileWhileTheLogIsDown()
        {
            int sent = services.Server.LoggedEvents.Count;
            StandIns.Down();

            LogBuffer.AddLog("student-9", LogLine.LogEvents.String_Search, 7);

            // While the proxy is down, the line is kept in the file, where String_Search appears
            // as EventId 4.
            Assert.Contains("\"EventId\":4", File.ReadAllText(LogFile));
            services.Up();
            LogBuffer.AddLog("student-9", LogLine.LogEvents.Bookmark_Created, 7);
            // The next successful AddLog sends the waiting line first, then the new one, in that
            // order.
            Assert.Equal(new[] { "String_Search", "Bookmark_Created" },
                services.Server.LoggedEvents.Skip(sent).Select(x => HttpUtility.ParseQueryString(x)["StrParam"]));
            Assert.Equal("", File.ReadAllText(LogFile));
        }

        [Fact]
        public void DisabledLoggerSendsNothing()
        {
            int sent = services.Server.LoggedEvents.Count;
            Properties.Settings.Default.DisableLogger = 1;
            try
            {
                LogBuffer.AddLog("student-9", LogLine.LogEvents.Book_Open, 1);
            }
            finally
            {
                // Resetting in finally keeps the disabled logger from affecting later tests that
                // share the process.
                Properties.Settings.Default.DisableLogger = 0;
            }

            // The count is unchanged: nothing reached the server.
            Assert.Equal(sent, services.Server.LoggedEvents.Count);
        }
    }

    /// <summary>
    /// Both tests set the one address of the vowel-marking service.
    /// </summary>
    [Collection("services")]
    public class NikudTests
    {
        readonly StandIns services;

        public NikudTests(StandIns services)
        {
            // This class does not call Up, because each test points the service's BaseUrl straight
            // at an address of its own.
            this.services = services;
        }

        [Fact]
        public void TextWithNikudComesFromTheService()
        {
            NakdanAPI.NakdanAPI.BaseUrl = services.Url + "/api";

            // The expected string is the marked text the server at this BaseUrl must return for
            // the input.
            Assert.Equal("שַלַוַםַ, עַוַלַםַ", new ContentObject { TextContent = "שלום, עולם" }.TextWithNikud);
        }

        [Fact]
        public void TextWithNikudFallsBackToThePlainText()
        {
            // Nothing listens on this port, so the request fails and TextWithNikud returns the
            // text unchanged.
            NakdanAPI.NakdanAPI.BaseUrl = "http://127.0.0.1:" + StandIns.FreePort() + "/api";

            Assert.Equal("שלום", new ContentObject { TextContent = "שלום" }.TextWithNikud);
        }
    }
}
