/*
 * Checks two display strings: the bookmark types a Bookmark offers, and a Book's text, which adds
 * in Hebrew whether the book is on this computer or will be downloaded.
 */
using System.Collections.Generic;
using Xunit;

namespace BigBook.Tests
{
    public class BigBookTests
    {
        [Fact]
        public void BookmarkTypesHaveTheirLocalizedNames()
        {
            var types = new Bookmark(null).BookmarkTypes;

            Assert.Equal(new[] { new KeyValuePair<int, string>(0, "Text"), new KeyValuePair<int, string>(1, "Audio") }, types);
        }

        [Theory]
        [InlineData("", "B", "A (הספר יירד מהאינטרנט, B)")]
        [InlineData("C:\\books\\A.edu", "B", "A (הספר קיים במחשב, B)")]
        [InlineData("", "", "A (הספר יירד מהאינטרנט)")]
        [InlineData("C:\\books\\A.edu", "", "A (הספר קיים במחשב)")]
        public void BookSaysWhereItIs(string path, string author, string shown)
        {
            // An empty Path counts as not on the computer; an empty Author drops the comma as
            // well.
            Assert.Equal(shown, new Book { Title = "A", Path = path, Author = author }.ToString());
        }
    }
}
