using System.Windows;
using System.Windows.Input;

namespace BigBook
{
    /// <summary>
    /// A window that Escape closes through ApplicationCommands.Close, so the window's own binding
    /// of that command decides what closing means.
    /// </summary>
    public class BaseWindow : Window
    {
        public BaseWindow()
        {
            PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Escape)
                {
                    ApplicationCommands.Close.Execute(null, this);
                }
            };
        }
    }
}
