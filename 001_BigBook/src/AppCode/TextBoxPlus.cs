/*
 * A WPF TextBox subclass adding one settable boolean property, Is.
 */
namespace BigBook.AppCode
{
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    internal class TextBoxPlus : TextBox
    {
        public bool Is { get; set; }
    }
}
