/*
 * Dialog that asks for a page span, starting at the current page, and accepts it only when both
 * fields hold digits, the span is at most six pages and, when ExportCustom is checked, it lies
 * inside the bounds given to the constructor. The result is reported through DialogResult, and the
 * two text boxes hold the chosen pages.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BigBook.Windows
{
    /// <summary>
    /// Interaction logic for DownloadAudioWindow.xaml
    /// </summary>
    public partial class DownloadAudioWindow : Window
    {
        /// <summary>
        /// _FirstPage and _LastPage limit the span only when ExportCustom is checked; otherwise
        /// only the length rule applies.
        /// </summary>
        int _FirstPage;
        int _LastPage;
        public DownloadAudioWindow(int currentPage, int firstPage, int lastPage)
        {
            _FirstPage = firstPage;
            _LastPage = lastPage;
            InitializeComponent();
            if (Properties.Settings.Default.Language == "en")
                FlowDirection = System.Windows.FlowDirection.LeftToRight;

            FromTextBox.Text = currentPage.ToString();
            // To starts five pages past From, the longest span DownloadFile_Click accepts: current
            // page 10 gives 10 to 15.
            ToTextBox.Text = (currentPage+5).ToString();
        }

        

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
                this.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void DownloadFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws on empty or overflowing text, and the catch shows the
                // message instead of closing the window.
                int from = Convert.ToInt32(FromTextBox.Text);
                int to = Convert.ToInt32(ToTextBox.Text);
                int range = to - from;
                // A range of 0 to 5 means one to six pages: 10 to 15 passes, while 10 to 16 or 15
                // to 10 is refused.
                if (range < 0 || range > 5 || (ExportCustom.IsChecked == true && (from<_FirstPage || to>_LastPage )))
                {
                    MessageBox.Show(Properties.Resources.ExportError);
                    return;
                }
                DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void FromTo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Marking the event handled drops the typed text, so text containing any non-digit
                // never reaches the box.
                e.Handled = !IsTextAllowed(e.Text);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

            
        }
        private bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9]+");
            return !regex.IsMatch(text);
        }

        private void TextBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            
        }

        private void FromTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            FromTextBox.SelectAll();
        }

        private void ToTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ToTextBox.SelectAll();
        }  
    }
}
