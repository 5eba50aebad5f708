/*
 * A WPF settings window that shows the values stored in Settings.Default, lets the user change
 * them, and writes them back. The constructor wires the Save and Close commands and the Escape
 * key, fills the general size and line-spacing lists, and then calls LoadSettings. Choosing a
 * general font size or a template pushes derived sizes or colors into the per-style controls. Save
 * copies every control that has a value into Settings.Default, persists it and closes. Closing
 * only hides the window, so one instance keeps its state and can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BigBook.Properties;

namespace BigBook
{
    /// <summary>
    /// Interaction logic for winSettings.xaml
    /// </summary>
    public partial class winSettings : Window
    {
        /// <summary>
        /// Yields a fresh sequence of the 120 integers from 10 through 129 on each read.
        /// </summary>
        public IEnumerable<int> FontSizes
        {
            get
            {
                return Enumerable.Range(10, 120);
            }
        }
        public winSettings()
        {
            InitializeComponent();

            // Both commands report CanExecute as true at all times, so they are never disabled.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, (s, e) =>
            {
                Save();
            },
            (s, e) => { e.CanExecute = true; }));

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (s, e) =>
            {
                Close();
            },
            (s, e) => { e.CanExecute = true; }));

            // Escape goes through Close, which OnClosing turns into hiding the window.
            PreviewKeyDown += new KeyEventHandler((s, e) =>
            {
                if (e.Key == Key.Escape)
                    this.Close();
            });

            // Each pair holds a display name from resources and a point size;
            // CbxFontSize_SelectionChanged converts the selected value to an int and derives the
            // per-style sizes from it.
            var generalFontSizes = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>(Properties.Resources.Small, 14),
                new KeyValuePair<string, int>(Properties.Resources.Medium, 24),
                new KeyValuePair<string, int>(Properties.Resources.Big, 36),
                new KeyValuePair<string, int>(Properties.Resources.VeryBig, 48),
                new KeyValuePair<string, int>(Properties.Resources.ExtraBig, 78)
            };
            cbxitmSystemColor.Foreground = SystemColors.WindowTextBrush;
            cbxFontSize.ItemsSource = generalFontSizes;

            // The numbers are spacing values that Save turns into a paragraph margin and a line
            // height.
            var linespace = new List<KeyValuePair<string, int>>
            {
                new KeyValuePair<string, int>(Properties.Resources.Small, 20),
                new KeyValuePair<string, int>(Properties.Resources.Medium, 30),
                new KeyValuePair<string, int>(Properties.Resources.Big, 40),
                new KeyValuePair<string, int>(Properties.Resources.VeryBig, 50),
                new KeyValuePair<string, int>(Properties.Resources.ExtraBig , 70)
            };
            cbxlinespacing.ItemsSource = linespace;

            // The stored sizes are doubles, so they are cast to int to match the integer items;
            // for example, 14.6 selects 14.
            ParagraphCmboxFontSizes.SelectedItem = (int)Settings.Default.ParagraphFontSize;
            RemarkCmboxFontSizes.SelectedItem = (int)Settings.Default.RemarkFontSize;
            Heading1CmboxFontSizes.SelectedItem = (int)Settings.Default.Heading1FontSize;
            Heading2CmboxFontSizes.SelectedItem = (int)Settings.Default.Heading2FontSize;

            // Runs after the lists are filled so that the indexes and values it sets have items to
            // match. Setting the template and general size indexes can fire their SelectionChanged
            // handlers; LoadSettings then sets the per-style sizes afterwards, so the saved sizes
            // win over the derived ones.
            LoadSettings();
        }
        /// <summary>
        /// Each setting is written only when its control has a value, so an empty control leaves
        /// the stored value as it was. Colors are stored as the string form of the selected Color.
        /// </summary>
        private void Save()
        {
            try
            {
                if (cpkr.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.Background = cpkr.SelectedColor.ToString();
                }
                if (ispkr.SelectedValue != null)
                {
                    // Stores the picker's index, not its value, and LoadSettings restores it as an
                    // index.
                    Properties.Settings.Default.ImageSize = ispkr.SelectedIndex;
                }
                if (ParagraphCmboxFontSizes.SelectedValue != null)
                {
                    Properties.Settings.Default.ParagraphFontSize = Convert.ToDouble(ParagraphCmboxFontSizes.SelectedValue.ToString());
                }
                if (ParagraphClpck.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.ParagraphForeground = ParagraphClpck.SelectedColor.ToString();
                }
                if (RemarkCmboxFontSizes.SelectedValue != null)
                {
                    Properties.Settings.Default.RemarkFontSize = Convert.ToDouble(RemarkCmboxFontSizes.SelectedValue.ToString());
                }
                if (RemarkClpck.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.RemarkForeground = RemarkClpck.SelectedColor.ToString();
                }
                if (Heading1CmboxFontSizes.SelectedValue != null)
                {
                    Properties.Settings.Default.Heading1FontSize = Convert.ToDouble(Heading1CmboxFontSizes.SelectedValue.ToString());
                }
                if (Heading1Clpck.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.Heading1Foreground = Heading1Clpck.SelectedColor.ToString();
                }
                if (Heading2CmboxFontSizes.SelectedValue != null)
                {
                    Properties.Settings.Default.Heading2FontSize = Convert.ToDouble(Heading2CmboxFontSizes.SelectedValue.ToString());
                }
                if (Heading2Clpck.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.Heading2Foreground = Heading2Clpck.SelectedColor.ToString();
                }
                if (hightlightcpkr.SelectedColor.HasValue)
                {
                    Properties.Settings.Default.HighlightDefaultBackground = hightlightcpkr.SelectedColor.ToString();
                }
                if (cbxlinespacing.SelectedValue != null)
                {
                    // Builds a thickness string with the spacing as the top and bottom margin; a
                    // value of 30 gives "0,30,0,30". LoadSettings reads the second field back.
                    var paragraphMargin = "0," + cbxlinespacing.SelectedValue?.ToString() + ",0," + cbxlinespacing.SelectedValue?.ToString();
                    Properties.Settings.Default.ParagraphMargin = paragraphMargin;
                    // Uses the paragraph font size already updated above, so that write must come
                    // first; for example, size 24 with spacing 30 gives 24 + 30/3 = 34.
                    var lineHeight = Properties.Settings.Default.ParagraphFontSize + (Convert.ToDouble(cbxlinespacing.SelectedValue) / 3);
                    Properties.Settings.Default.LineHeight = lineHeight;
                }
                // These indexes are saved even when nothing is selected, which gives -1;
                // LoadSettings skips negative values.
                Properties.Settings.Default.GeneralFontEnum = cbxFontSize.SelectedIndex;
                Properties.Settings.Default.GeneralTheam = cbxTemplates.SelectedIndex;
                Properties.Settings.Default.Save();
                // Reached only when every step above succeeded.
                Close();
            }
            catch (System.Exception ex)
            {
                // On any exception the message is shown and Close is skipped, so the window stays
                // open. Values already assigned stay in memory but are not persisted.
                MessageBox.Show(ex.Message);
            }
        }
        private void LoadSettings()
        {
            try
            {
                // Theme and general size go first because their handlers overwrite the per-style
                // controls set below.
                if (Settings.Default.GeneralTheam >= 0)
                {
                    cbxTemplates.SelectedIndex = Settings.Default.GeneralTheam;
                }
                if (Settings.Default.GeneralFontEnum >= 0)
                {
                    cbxFontSize.SelectedIndex = Settings.Default.GeneralFontEnum;
                }
                ispkr.SelectedIndex = Settings.Default.ImageSize;

                ParagraphCmboxFontSizes.SelectedValue = (int)Settings.Default.ParagraphFontSize;
                
                RemarkCmboxFontSizes.SelectedValue = (int)Settings.Default.RemarkFontSize;

                Heading1CmboxFontSizes.SelectedValue = (int)Settings.Default.Heading1FontSize;
                
                Heading2CmboxFontSizes.SelectedValue = (int)Settings.Default.Heading2FontSize;
                
                if(Settings.Default.ParagraphMargin!= null && Settings.Default.ParagraphMargin != "")
                {
                    var array = Settings.Default.ParagraphMargin.Split(",".ToCharArray());
                    // The second comma-separated field is the spacing value that Save wrote into
                    // the margin string.
                    cbxlinespacing.SelectedValue = array[1];
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Cancelling the close and hiding the window keeps this instance alive for reuse; every
        /// path that calls Close ends here.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Visibility = Visibility.Hidden;
            e.Cancel = true;
        }
        private void CbxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cbxFontSize.SelectedValue != null)
                {
                    var fontsize = Convert.ToInt32(cbxFontSize.SelectedValue);
                    ParagraphCmboxFontSizes.SelectedItem = fontsize;
                    RemarkCmboxFontSizes.SelectedItem = fontsize;
                    // Headings are scaled and then truncated; a base size of 24 gives 28 (from
                    // 28.8) and 33 (from 33.6).
                    Heading1CmboxFontSizes.SelectedItem = (int)(fontsize * 1.2);
                    Heading2CmboxFontSizes.SelectedItem = (int)(fontsize * 1.4);
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        private void CbxTemplates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (cbxTemplates.SelectedValue != null)
                {
                    // Reads the colors from the selected template item's Foreground and Background
                    // brushes by parsing each brush's string form back into a Color. All four text
                    // styles get the same foreground, and the main picker gets the background. Any
                    // failure is ignored, so the pickers then keep their previous colors.
                    var forecolor = ((Color)ColorConverter.ConvertFromString(((ComboBoxItem)cbxTemplates.SelectedItem).Foreground.ToString()));
                    var backcolor = ((Color)ColorConverter.ConvertFromString(((ComboBoxItem)cbxTemplates.SelectedItem).Background.ToString()));
                    ParagraphClpck.SelectedColor = forecolor;
                    RemarkClpck.SelectedColor = forecolor;
                    Heading1Clpck.SelectedColor = forecolor;
                    Heading2Clpck.SelectedColor = forecolor;
                    cpkr.SelectedColor = backcolor;
                }
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
