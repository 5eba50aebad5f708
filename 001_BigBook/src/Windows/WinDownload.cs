/*
 * Book picker for downloading. When loaded, it logs the student in through a modal log-in window
 * built in code, then fills lstBooks with the student's books, giving each book whose .edu file
 * already exists in TargetPath its Path. Choosing a book with the Next button, a double-click or
 * Enter either returns that Path in FilePathToOpen or, after confirmation, hands the book to a
 * WinDownloadProgress window. That window's Closed event then sets this window's DialogResult and
 * FilePathToOpen. Pressing Delete on a downloaded book removes its file and closes with
 * DialogResult false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.IO;

using System.Management;
using System.Windows.Media.Effects;

using PedDocumentLib;
using BigBook.Properties;

namespace BigBook.Windows
{
    public partial class WinDownload : Window
    {
        

        private string Version = "";
        private string Minor = "";


        
        /// <summary>
        /// Holds the log-in window of the current round, so LoginWindowLogIn_Click can end its
        /// ShowDialog.
        /// </summary>
        private Window LoginWindow;
        /// <summary>
        /// FilePathToOpen is the result to read when DialogResult is true: either an existing
        /// book's Path or the .edu file written by the download.
        /// </summary>
        public string FilePathToOpen = "";
        /// <summary>
        /// TargetPath is both the folder searched for downloaded books and the folder the download
        /// writes to; set it before the window loads.
        /// </summary>
        public string TargetPath = "";

        public WinDownload()
        {
            InitializeComponent();
        }

        private void btnLgIn_Click(object sender, RoutedEventArgs e)
        {
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(lstBooks.SelectedIndex == -1)
                {
                    return;
                }
                Book currBook = lstBooks.SelectedItem as Book;
                // A non-empty Path means Window_Loaded found the book's .edu file, so the book
                // opens without downloading.
                if (currBook.Path != "")
                {
                    FilePathToOpen = currBook.Path;
                    DialogResult = true;
                    // Close does not end this method, so the log entry below is still written
                    // after the window closes.
                    Close();
                    // MathMLStyle holds the student id that Window_Loaded saved; an empty
                    // ZipString result is logged as "0".
                    string studentId = Properties.Settings.Default.MathMLStyle;
                    
                     studentId = PEDDocument.ZipString(studentId);
                    studentId= studentId == string.Empty?"0": studentId;
                   Models.Stat.LogBuffer.AddLog(studentId, Models.Stat.LogLine.LogEvents.Book_Download, 0);
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show( Properties.Resources.DownloadMsg, Properties.Resources.DownloadFile, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) ==
                    System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                // The progress window is shown non-modally and Start returns at once; this window
                // stays open until Prog_Closed sets its result.
                WinDownloadProgress progress = new WinDownloadProgress();
                progress.SetPath(TargetPath, currBook);
                progress.Closed += Prog_Closed;

                progress.Start();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs when the progress window closes, whether through success, failure or its cancel
        /// button; LoadSuccess decides the result, and the .edu path is taken from the progress
        /// window.
        /// </summary>
        private void Prog_Closed(object sender, EventArgs e)
        {

            if ((sender as WinDownloadProgress).LoadSuccess)
            {
                DialogResult = true;
                FilePathToOpen = (sender as WinDownloadProgress).EDUFileName();
            }
            else
            {
                DialogResult = false;
            }
            Close();
        }

        private void btnCancel_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Joins the processor ID, the volume serial number of drive C: and the baseboard serial
        /// number into one string; with several processors or boards, each loop keeps the last
        /// value.
        /// </summary>
        private string PCID()
        {
            ManagementObjectSearcher retMOS = new ManagementObjectSearcher("Select * From Win32_processor");
            ManagementObjectCollection retMoc = retMOS.Get();
            string cpuid = "";
            foreach (ManagementObject mo in retMoc)
            {
                cpuid = mo["ProcessorID"].ToString();
            }

            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
            disk.Get();
            string SavenID = disk["VolumeSerialNumber"].ToString();

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BaseBoard");
            ManagementObjectCollection mbsList = searcher.Get();
            String MotherBoardID = "";
            foreach (ManagementObject mo in mbsList)
            {
                MotherBoardID = (string)mo["SerialNumber"];
            }

            return cpuid + SavenID + MotherBoardID;



        }
        /// <summary>
        /// Setting DialogResult to true makes ShowDialog in Window_Loaded return true, which lets
        /// the loop check the entered name and password.
        /// </summary>
        private void LoginWindowLogIn_Click(object sender, RoutedEventArgs e)
        {
            if (LoginWindow != null)
            {
                LoginWindow.DialogResult = true;
                LoginWindow.Close();
            }
        }

        /// <summary>
        /// Closes this download window, not only the log-in window; the owned log-in window closes
        /// with it, so its ShowDialog returns without true and Window_Loaded stops.
        /// </summary>
        private void LoginWindowGiveUp_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Logs the student in (LoginWindow, again after a refused log-in), keeps the student's id
        /// as the usage log's student id, and lists the student's books; a book already downloaded
        /// to TargetPath gets its Path, so it opens instead of downloading.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // int.MinValue stands both for not logged in yet and for the refusal from
            // GetStudentID, so the loop repeats until a log-in succeeds or is abandoned.
            int studentId = int.MinValue;
            while (studentId == int.MinValue)
            {
                // The form is rebuilt each round, so a refused log-in shows empty fields again.
                TextBox userName = new TextBox();
                PasswordBox password = new PasswordBox();
                Button btnLogIn = new Button { Content = Properties.Resources.btnLogIn, Margin = new Thickness(4) };
                Button btnGiveUp = new Button { Content = Properties.Resources.btnCancel, Margin = new Thickness(4) };
                btnLogIn.Click += LoginWindowLogIn_Click;
                btnGiveUp.Click += LoginWindowGiveUp_Click;
                StackPanel form = new StackPanel { Margin = new Thickness(10) };
                form.Children.Add(new Label { Content = Properties.Resources.UserName, Target = userName });
                form.Children.Add(userName);
                form.Children.Add(new Label { Content = Properties.Resources.Password, Target = password });
                form.Children.Add(password);
                StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                buttons.Children.Add(btnLogIn);
                buttons.Children.Add(btnGiveUp);
                form.Children.Add(buttons);
                LoginWindow = new Window
                {
                    Title = Properties.Resources.WinLogin,
                    Owner = this,
                    Content = form,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                LoginWindow.Loaded += (s, e1) => userName.Focus();
                // Closing the log-in window leaves without loading any books, with the list empty.
                if (LoginWindow.ShowDialog() != true)
                {
                    return;
                }
                studentId = CalroFenClient.GetStudentID(userName.Text, password.Password);
                if (studentId == int.MinValue)
                {
                    MessageBox.Show(Properties.Resources.InvalidLogin);
                }
            }
            // The id is saved to settings so that btnNext_Click can read it for the usage log, in
            // this run and in later ones.
            Settings.Default.MathMLStyle = studentId.ToString();
            Settings.Default.Save();

            Student student = CalroFenClient.GetStudent(studentId);
            if (student != null)
            {
                Welcome.Content = student.FullName;
            }
            foreach (StudentBook studentBook in CalroFenClient.GetStudentBooks(studentId))
            {
                Book book = CalroFenClient.GetBook(studentBook.BookID);
                if (book == null)
                {
                    continue;
                }
                // Uses the same naming rule as the download, so a book titled "A/B" with
                // TargetPath C:\Books is looked for as C:\Books\A_B.edu.
                string eduFile = WinDownloadProgress.EDUFileName(TargetPath, book.Title);
                if (File.Exists(eduFile))
                {
                    book.Path = eduFile;
                }
                lstBooks.Items.Add(book);
            }
        }

       
        /// <summary>
        /// ClickCount 2 is a double-click; btnNext_Click acts on the selected book rather than on
        /// the sender, and never reads the null event argument.
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {
                    btnNext_Click(sender, null);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void TextBlock_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    btnNext_Click(sender, null);

                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void lstBooks_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btnNext_Click(sender, null);

                return;
            }
            else if(e.Key==Key.Delete)
            {
                // Delete applies only to books that have a local file; books not yet downloaded
                // are ignored.
                if (lstBooks.SelectedItem is Book && (lstBooks.SelectedItem as Book).Path != "")
                {
                    if(System.Windows.Forms.MessageBox.Show(Properties.Resources.DeleteMsg+lstBooks.SelectedItem.ToString()+" ?", Properties.Resources.DeleteFile, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        File.Delete((lstBooks.SelectedItem as Book).Path);
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.File +(lstBooks.SelectedItem as Book).Path + Properties.Resources.Deleted);
                        // After deleting, the window closes with DialogResult false instead of
                        // updating the list, where this book's Path no longer points to a file.
                        DialogResult = false;
                        Close();

                    }
                }
            }

        }
    }
}
