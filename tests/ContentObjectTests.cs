/*
 * Checks two text helpers of ContentObject: TextContain, which matches while ignoring Hebrew vowel
 * points and letter case, and separateString, which cuts *N* page markers out as pieces of their
 * own.
 */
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
            // The closing star of a marker is dropped, a star without digits stays in the text,
            // and empty input gives one empty piece.
            Assert.Equal(parts, ContentObject.separateString(text));
        }
    }
}
