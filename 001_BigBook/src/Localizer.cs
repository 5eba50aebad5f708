/*
 * Looks up a string by key in the assembly's Resources, giving a fixed text when the lookup
 * throws.
 */
using System.Reflection;
using System.Resources;

namespace BigBook
{
    public class Localizer
    {
        public static string GetValue(string Key)
        {
            try
            {
                // A missing key returns null from GetString rather than the fallback text.
                return new ResourceManager("BigBook.Properties.Resources", Assembly.GetExecutingAssembly()).GetString(Key);
            }
            catch
            {
                return  "No string Available";
            }
        }
    }
}
