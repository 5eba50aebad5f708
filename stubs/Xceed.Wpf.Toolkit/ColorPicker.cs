// Stand-in for the WPF toolkit's ColorPicker (xmlns http://schemas.xceed.com/wpf/xaml/toolkit),
// which NuGet does not serve here: a list of the named colours of System.Windows.Media.Colors whose
// choice is SelectedColor, the one member BigBook uses.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        /// <summary>
        /// The toolkit's ColorPicker also offers palettes (AvailableColors, StandardColors,
        /// RecentColors) and display options; this stub imitates only SelectedColor, and its list
        /// is every named colour of Colors.
        /// </summary>
        public ColorPicker()
        {
            DisplayMemberPath = "Name";
            foreach (PropertyInfo named in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Items.Add(new NamedColor(named.Name, (Color)named.GetValue(null)));
            }
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is NamedColor chosen)
            {
                SelectedColor = chosen.Color;
            }
        }

        /// <summary>
        /// A colour that has no name is added to the list under its #AARRGGBB form.
        /// </summary>
        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            var color = (Color?)e.NewValue;
            if (color == null)
            {
                picker.SelectedItem = null;
                return;
            }
            var item = picker.Items.OfType<NamedColor>().FirstOrDefault(x => x.Color == color.Value);
            if (item == null)
            {
                item = new NamedColor(color.Value.ToString(), color.Value);
                picker.Items.Add(item);
            }
            picker.SelectedItem = item;
        }

        public class NamedColor
        {
            public NamedColor(string name, Color color)
            {
                Name = name;
                Color = color;
            }

            public string Name { get; }

            public Color Color { get; }
        }
    }
}
