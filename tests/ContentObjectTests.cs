using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using PedDocumentLib;
using Xunit;

namespace BigBook.Tests
{
    public class ContentObjectTests
    {
        [Fact]
        public void TextContainIgnoresNikudAndCase()
        {
            var pointed = new ContentObject { TextContent = "שָׁלוֹם Hello" };

            Assert.True(pointed.TextContain("שלום"));
            Assert.True(pointed.TextContain("hello"));
            Assert.False(pointed.TextContain("שלוםם"));
        }

        [Theory]
        [InlineData("abc*35*def", new[] { "abc", "*35", "def" })]
        [InlineData("abc*35", new[] { "abc", "*35" })]
        [InlineData("a*b", new[] { "a*b" })]
        [InlineData("", new[] { "" })]
        public void SeparateStringCutsOutPageMarkers(string text, string[] parts)
        {
            Assert.Equal(parts, ContentObject.separateString(text));
        }
    }

    /// <summary>
    /// Both tests set the one address of the vowel-marking service, so they run one after another.
    /// </summary>
    public class NikudTests
    {
        [Fact]
        public async Task TextWithNikudComesFromTheService()
        {
            int port = FreePort();
            using var server = StandIns.StandInServer.Create("http://127.0.0.1:" + port);
            await server.StartAsync();
            NakdanAPI.NakdanAPI.BaseUrl = "http://127.0.0.1:" + port + "/api";

            var item = new ContentObject { TextContent = "שלום, עולם" };

            Assert.Equal("שַלַוַםַ, עַוַלַםַ", item.TextWithNikud);
            await server.StopAsync();
        }

        [Fact]
        public void TextWithNikudFallsBackToThePlainText()
        {
            NakdanAPI.NakdanAPI.BaseUrl = "http://127.0.0.1:" + FreePort() + "/api";

            Assert.Equal("שלום", new ContentObject { TextContent = "שלום" }.TextWithNikud);
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
