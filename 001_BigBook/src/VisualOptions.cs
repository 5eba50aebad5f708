/*
 * Five display combinations of icon, inline and description; IconOnly is zero.
 */
namespace BigBook
{
    public enum VisualOptions
    {
        IconOnly,
        IconAndDescription,
        IconAndInline,
        InlineOnly,
        InlineAndDescription
    }
}
