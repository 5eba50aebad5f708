/*
 * An image whose text form is its Tag, or empty when Tag is null.
 */
using System.Windows.Controls;


namespace BigBook
{
    public class MyImage : Image
    {
        public override string ToString()
        {
            if (Tag == null)
                return "";
            else
                return Tag.ToString();
        }
    }
}
