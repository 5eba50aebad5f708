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
    }
}
