using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace StandIns
{
    /// <summary>
    /// One small web server holding every stand-in; each request is answered by its path.
    /// </summary>
    public static class StandInServer
    {
        public static WebApplication Create(string url)
        {
            if (!url.StartsWith("http://127.0.0.1:"))
            {
                throw new ArgumentException("The stand-ins listen on 127.0.0.1 only.", nameof(url));
            }
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(url);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.MapPost("/api", Nakdan.Answer);
            return app;
        }
    }

    /// <summary>
    /// Stand-in for the vowel-marking (nikud) service. It takes the UTF-16 JSON {Genre, Data} that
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
            using var request = JsonDocument.Parse(Encoding.Unicode.GetString(body.ToArray()));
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
