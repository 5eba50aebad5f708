/*
 * Three image sizing choices; Original is the default zero value.
 */
namespace BigBook
{
    public enum ImageSize
    {
        Original,
        Maximized,
        Medium
    }
}
