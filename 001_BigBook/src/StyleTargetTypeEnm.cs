/*
 * Six style targets with explicit values 0 through 5, in order.
 */
namespace BigBook
{
    public enum StyleTargetTypeEnm
    {
        Paragraph = 0,
        Remark = 1,
        Exercise = 2,
        Heading1 = 3,
        Heading2 = 4,
        PageImage = 5
    }
}
