/*
 * Two bookmark kinds, text and audio, with Text as zero.
 */
namespace BigBook
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public enum BookmarkType
    {
        Text,
        Audio
    }
}
