/*
 * Read-only window listing the program's keyboard shortcuts as MyHotKey items, each pairing the
 * shortcut text with its localized description. The window fills lvHotKeys in the constructor,
 * sizes itself to most of the primary screen when loaded, and closes on Escape or on its cancel
 * button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BigBook.Windows
{
    /// <summary>
    /// Interaction logic for HotKeysWindow.xaml
    /// </summary>
    public partial class HotKeysWindow : Window
    {
        public HotKeysWindow()
        {
            InitializeComponent();

            // The 19 entries are shown in this order; the strings are only display text and this
            // window binds none of these keys, so a changed shortcut must be edited here by hand.
            List<MyHotKey>  myHotKeys = new List<MyHotKey>(){

                new MyHotKey() { ShortcutKey = "F1", Description = Properties.Resources.EditSettings },
                new MyHotKey() { ShortcutKey = "F2", Description = Properties.Resources.SetBookmark },
                new MyHotKey() { ShortcutKey = "F6", Description = Properties.Resources.ShowHideToolBar },
                new MyHotKey() { ShortcutKey = "Ctrl + O (ם)", Description = Properties.Resources.Open },
                new MyHotKey() { ShortcutKey = "Ctrl + Shift + q (/)", Description = Properties.Resources.OpenDownloadWindow },
                new MyHotKey() { ShortcutKey = " Shift + F1   ", Description = Properties.Resources.HotKeys },

                new MyHotKey() { ShortcutKey = "Ctrl  + r (ר)", Description = Properties.Resources.SpeechByTuch },
                new MyHotKey() { ShortcutKey = "Ctrl + S (ד)", Description = Properties.Resources.Save },
                new MyHotKey() { ShortcutKey = "Ctrl + C (ב)", Description = Properties.Resources.Copy },
                new MyHotKey() { ShortcutKey = "Ctrl + G (ע)", Description = Properties.Resources.SearchPage },
                new MyHotKey() { ShortcutKey = "Ctrl + Shift + G (ע)", Description = Properties.Resources.ShowCurrentPage },
                new MyHotKey() { ShortcutKey = "F3 / Ctrl + F (כ)", Description = Properties.Resources.Search },
                new MyHotKey() { ShortcutKey = "Ctrl + Z (ז)", Description = Properties.Resources.Zoom },

                new MyHotKey() { ShortcutKey = "Ctrl + H (י)", Description = Properties.Resources.HeaderDown },
                new MyHotKey() { ShortcutKey = "Ctrl + Shift + H (י)", Description = Properties.Resources.HeaderUp },
                new MyHotKey() { ShortcutKey = "Ctrl + B (נ)", Description = Properties.Resources.BookmarkDown },
                new MyHotKey() { ShortcutKey = "Ctrl + Shift + B  (נ)", Description = Properties.Resources.BookmarkUp },
                new MyHotKey() { ShortcutKey = "Ctrl + E (ק)", Description = Properties.Resources.CreateHighlight },
                new MyHotKey() { ShortcutKey = "Ctrl + Shift + E (ק)", Description = Properties.Resources.RemoveHighlight }
            
            };

            // Each item is a MyHotKey, so the list view can show ShortcutKey and Description or
            // fall back to ToString.
            lvHotKeys.ItemsSource = myHotKeys;

            // PreviewKeyDown reaches the window before the focused control, so Escape closes it
            // even while lvHotKeys has focus.
            PreviewKeyDown += (s, e) => { if (e.Key == Key.Escape) Close(); };
        }

        public class MyHotKey
        {
            /// <summary>
            /// Gives Description, " - " and ShortcutKey as one string, such as the Save text
            /// followed by " - Ctrl + S (ד)", wherever an item is shown as plain text.
            /// </summary>
            public override string ToString()
            {
                return Description + " - " + ShortcutKey;
            }
            public string ShortcutKey { get; set; }
            public string Description { get; set; }

        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Sizes the window to 80% of the primary screen and insets it by 10% on each side, so it
        /// is centered: on a 1920 by 1080 screen it is 1536 by 864 at left 192, top 108.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
            Width = SystemParameters.PrimaryScreenWidth * 0.8;
            Height = SystemParameters.PrimaryScreenHeight * 0.8;
            Top = SystemParameters.PrimaryScreenHeight * 0.1;
            Left = SystemParameters.PrimaryScreenWidth * 0.1;
        }
    }
}
