using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace StandIns
{
    /// <summary>
    /// One small web server holding every stand-in; each request is answered by its path, so the
    /// program's own addresses (http://bookservice.example/..., http://books-storage.example/...,
    /// http://eventlog.example/..., http://update-server.example/...) reach it when it is their
    /// HTTP proxy. Its data is a folder: service.json (students, books, the students' books, the
    /// latest version and its installer) and library/ (the books' files).
    /// </summary>
    public class StandInServer
    {
        private readonly string dataFolder;
        private readonly ServiceData data;

        public StandInServer(string dataFolder)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            data = JsonSerializer.Deserialize<ServiceData>(File.ReadAllText(Path.Combine(this.dataFolder, "service.json")),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>
        /// Every usage-log line received, as its query string, in order.
        /// </summary>
        public List<string> LoggedEvents { get; } = new List<string>();

        public WebApplication Build(string url)
        {
            if (!url.StartsWith("http://127.0.0.1:"))
            {
                throw new ArgumentException("The stand-ins listen on 127.0.0.1 only.", nameof(url));
            }
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            app.MapPost("/api", Nakdan.Answer);

            // The book service.
            app.MapGet("/home/GetStudentID", (string userName, string password) =>
            {
                var student = data.Students.FirstOrDefault(x => x.UserName == userName && x.Password == password);
                return student == null ? Results.Text("") : Results.Json(student.ID);
            });
            app.MapGet("/home/GetStudent/{id:int}", (int id) =>
            {
                var student = data.Students.FirstOrDefault(x => x.ID == id);
                return student == null ? Results.Text("") : Results.Json(new { student.ID, student.UserName, student.FullName });
            });
            app.MapGet("/home/GetStudentBooks", (int studentID) => Results.Json(data.StudentBooks.Where(x => x.StudentID == studentID)));
            app.MapGet("/home/GetBook/{id:int}", (int id) =>
            {
                var book = data.Books.FirstOrDefault(x => x.ID == id);
                return book == null ? Results.Text("") : Results.Json(book);
            });
            app.MapGet("/home/hash", (int val) => Results.Json("http://books-storage.example/library/" + val + ".docx"));

            // The book storage: the Word packages and the raw .clfb books.
            app.MapGet("/library/{file}", (string file) =>
            {
                string path = Path.Combine(dataFolder, "library", Path.GetFileName(file));
                return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
            });

            // The usage log.
            app.MapGet("/home/LogEvent", (HttpContext context) =>
            {
                lock (LoggedEvents)
                {
                    LoggedEvents.Add(context.Request.QueryString.Value);
                }
                Console.WriteLine("LogEvent " + context.Request.QueryString.Value);
                return Results.Text("");
            });

            // The update server: "" for the latest version, else the installer's address.
            app.MapGet("/home/LatestPCCalrofenVersion", (string myVersion) =>
                Version.Parse(myVersion) >= Version.Parse(data.LatestVersion) ? Results.Text("") : Results.Json(data.Installer));
            if (Uri.TryCreate(data.Installer, UriKind.Absolute, out Uri installer))
            {
                // The installer that address names: the file of that name in the data folder.
                app.MapGet(installer.AbsolutePath, () =>
                {
                    string path = Path.Combine(dataFolder, Path.GetFileName(installer.AbsolutePath));
                    return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
                });
            }
            return app;
        }

        public class ServiceData
        {
            public List<Student> Students { get; set; } = new List<Student>();
            public List<Book> Books { get; set; } = new List<Book>();
            public List<StudentBook> StudentBooks { get; set; } = new List<StudentBook>();
            public string LatestVersion { get; set; } = "0.0";
            public string Installer { get; set; } = "";
        }

        public class Student
        {
            public int ID { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string FullName { get; set; }
        }

        public class Book
        {
            public int ID { get; set; }
            public string Title { get; set; }
            public string Author { get; set; }
        }

        public class StudentBook
        {
            public int ID { get; set; }
            public int StudentID { get; set; }
            public int BookID { get; set; }
            public int Downloads { get; set; }
        }
    }

    /// <summary>
    /// Stand-in for the vowel-marking (nikud) service. It takes the UTF-8 JSON {Genre, Data} that
    /// NakdanAPI posts and answers the text split into words and separators (Sep true). A word's one
    /// option is the word with a patah after each letter and a '|' after its first letter, the mark
    /// that the client drops.
    /// </summary>
    public static class Nakdan
    {
        public static async Task Answer(HttpContext context)
        {
            using var body = new MemoryStream();
            await context.Request.Body.CopyToAsync(body);
            using var request = JsonDocument.Parse(body.ToArray());
            string text = request.RootElement.GetProperty("Data").GetString() ?? "";
            var words = Regex.Matches(text, @"\w+|\W+").Select(m => new
            {
                Word = m.Value,
                Options = char.IsLetterOrDigit(m.Value[0]) ? new[] { Point(m.Value) } : new string[0],
                Sep = !char.IsLetterOrDigit(m.Value[0])
            });
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonSerializer.Serialize(words), Encoding.UTF8);
        }

        private static string Point(string word)
        {
            var pointed = string.Concat(word.Select(c => char.IsLetter(c) ? c + "\u05B7" : c.ToString()));
            return pointed.Insert(char.IsLetter(word[0]) ? 2 : 1, "|");
        }
    }
}
