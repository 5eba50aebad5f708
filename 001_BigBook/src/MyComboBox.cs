/*
 * Restyles the template's arrow path and clears the root border's background once the template
 * parts can be found, then stops trying.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BigBook
{
    public class MyComboBox : ComboBox
    {
        bool loaded;

        public MyComboBox()
        {
            // LayoutUpdated fires on every layout pass; the flag is set only after templateRoot is
            // found, so a missing root means another try on the next pass.
            LayoutUpdated += delegate
            {
                if (!loaded)
                {
                    Border templateRoot = this.FindVisualChild<Border>("templateRoot");
                    Path arrow = this.FindVisualChild<Path>("Arrow");
                    if (arrow != null)
                    {
                        arrow.Stretch = Stretch.Fill;
                        arrow.Fill = Brushes.Black;
                        arrow.Height = 10;
                        arrow.Width = 12;
                        arrow.Margin = new Thickness(-10, 0, 0, 0);
                    }
                    if (templateRoot != null)
                    {
                        templateRoot.Background = Brushes.Transparent;
                        loaded = true;
                    }
                }
            };
        }
    }
}
