using System;

namespace BigBook
{
    /// <summary>
    /// The image size picker: the members of ImageSize by their resource names, in member order, so
    /// SelectedIndex is the ImageSize value.
    /// </summary>
    public class EnumPick : MyComboBox
    {
        public EnumPick()
        {
            foreach (string name in Enum.GetNames(typeof(ImageSize)))
            {
                Items.Add(Localizer.GetValue(name));
            }
        }
    }
}
