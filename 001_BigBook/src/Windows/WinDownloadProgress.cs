/*
 * Downloads one file with a WebClient while showing its progress, then turns it into the file the
 * caller opens. One SetPath overload must be called before Start. The Book overload starts a book
 * download: the book lands in temp.zip and is converted to an .edu file, and if conversion fails
 * the raw .clfb file is fetched and saved as .edu. The URL overload copies temp.zip to the given
 * file name. Start shows the window non-modally, and the completion handler sets LoadSuccess and
 * closes it, so callers read LoadSuccess and EDUFileName() in the Closed event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using System.IO;
using System.Net;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BigBook.Windows
{
    /// <summary>
    /// Interaction logic for WinDownloadProgress.xaml
    /// </summary>
    public partial class WinDownloadProgress : Window
    {
        /// <summary>
        /// One WebClient serves every download of this window, including the retry and the raw
        /// fallback, so its two handlers run for each of them.
        /// </summary>
        WebClient wc = new WebClient();
        BackgroundWorker Worker = new BackgroundWorker();
        private Book BookToDownload;
        private bool DownloadRaw;
        private String TargetFileName = "";
        private Book SourceBook;
        private System.IO.DirectoryInfo TargetFolder;
        /// <summary>
        /// LoadSuccess stays false unless the completion handler finishes successfully; callers
        /// read it in the Closed event.
        /// </summary>
        public bool LoadSuccess;
        String CopyUrl = "";
        public WinDownloadProgress()
        {
            
            InitializeComponent();
            wc.DownloadFileCompleted += Wc_DownloadFileCompleted;
            wc.DownloadProgressChanged += Wc_DownloadProgressChanged;
            
        }
        public void SetPath(string DestanationFolder, Book inTargetBook)
        {
            try
            {
                BookToDownload = inTargetBook;
                if (!Directory.Exists(DestanationFolder))
                {
                    Directory.CreateDirectory(DestanationFolder);
                }
                TargetFolder = new DirectoryInfo(DestanationFolder);

            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        public void SetPath(string DestanationFolder, string InSourceURL, string InTargetFileName)
        {
            try
            {
                CopyUrl = InSourceURL;
                TargetFileName = InTargetFileName;
                if (!Directory.Exists(DestanationFolder))
                {
                    Directory.CreateDirectory(DestanationFolder);
                }
                TargetFolder = new DirectoryInfo(DestanationFolder);

            }
            catch (Exception Ex)
            {
                throw;
            }

        }

        /// <summary>
        /// CopyUrl wins when the URL overload of SetPath set it; otherwise the book's ID selects
        /// either a fixed storage address for the raw .clfb file or the address given by
        /// CalroFenClient.
        /// </summary>
        private string SourceURL()
        {
            if (CopyUrl != "")
                return CopyUrl;
            else if (DownloadRaw)
                return "http://books-storage.example/library/" + SourceBook.ID + ".clfb";
            else
                return CalroFenClient.GetBookUrLById(SourceBook.ID);
        }

        

        /// <summary>
        /// Reads SourceBook, so the result is valid only after Start has copied BookToDownload into
        /// it.
        /// </summary>
        public string EDUFileName()
        {
            return EDUFileName(TargetFolder.FullName, SourceBook.Title);
        }

        /// <summary>
        /// The .edu file that a book of this title is saved as in the folder.
        /// </summary>
        public static string EDUFileName(string folder, string title)
        {
            // Each character not allowed in a file name becomes '_': folder D:\Lib and title
            // "Math: Part 1?" give D:\Lib\Math_ Part 1_.edu.
            string filename = title;
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
            {
                filename = filename.Replace(invalidChar, '_');
            }
            return folder + "\\" + filename + ".edu";
        }

        public string CLFBFileName()
        {
            string filename = SourceBook.Title;
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
            {
                filename = filename.Replace(invalidChar, '_');
            }

            return TargetFolder.FullName + "\\" + filename + ".clfb";
        }

        public void Start()
        {
            // For the URL overload BookToDownload is null, so SourceBook stays null, and the
            // progress label and the completion handler depend on that.
            SourceBook = BookToDownload;

            MySounds.Start(MySounds.SoundType.DownloadBook, true);
            // The first download always lands in temp.zip in the target folder, for a book as well
            // as for a URL copy.
            wc.DownloadFileAsync(new Uri(SourceURL()), TargetFolder.FullName + "\\temp.zip");

            Show();
        }

        private void Wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (SourceBook != null)
                LblPrompt.Content = SourceBook.Title;
            else
                LblPrompt.Content = Properties.Resources.Download;
            Progress1.Value = e.ProgressPercentage;
        }

        private void Wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            MySounds.Stop();
            // After a failed download the user may retry; Retry deletes the partial temp.zip and
            // starts the same download again, and this handler runs again when that download ends.
            if (e.Error != null && System.Windows.Forms.MessageBox.Show(Properties.Resources.ErrorDownloading + " " + e.Error.Message + Properties.Resources.TryAgain, Properties.Resources.ErrorDownloading, System.Windows.Forms.MessageBoxButtons.RetryCancel) == System.Windows.Forms.DialogResult.Retry)
            {


                if (File.Exists(TargetFolder.FullName + "\\temp.zip"))
                {
                    File.Delete(TargetFolder.FullName + "\\temp.zip");
                }
                // The raw book is downloaded again to its own file, as the first time.
                wc.DownloadFileAsync(new Uri(SourceURL()), DownloadRaw ? CLFBFileName() : TargetFolder.FullName + "\\temp.zip");
                return;
            }
            // Both Cancel after an error and BtnCancel_Click end here, with LoadSuccess still
            // false.
            if (e.Cancelled == true || e.Error != null)
            {
                if (File.Exists(TargetFolder.FullName + "\\temp.zip"))
                {
                    File.Delete(TargetFolder.FullName + "\\temp.zip");
                }
                Close();
                return;
            }


            if (BookToDownload == null)
            {

                LoadSuccess = false;
                try
                {
                    // For a URL copy, temp.zip overwrites the named file and is then removed; any
                    // failure leaves LoadSuccess false.
                    File.Copy(TargetFolder.FullName + "\\temp.zip", TargetFolder?.ToString() + "\\" + TargetFileName, true);
                    File.Delete(TargetFolder.FullName + "\\temp.zip");
                    LoadSuccess = true;
                }
                catch (Exception ex)
                {
                    LoadSuccess = false;

                }
                this.Close();
                return;


            }
            bool Converted = false;
            PedDocumentLib.PEDDocument doc = new PedDocumentLib.PEDDocument { Title = SourceBook.Title, DocumentID = SourceBook.ID };
            if (!DownloadRaw)
            {
                Converted = doc.ConvertZipToEDU(TargetFolder.FullName + "\\temp.zip", EDUFileName(), SourceBook.Title, false);

                // When the zip does not convert, the raw .clfb is fetched instead; DownloadRaw
                // changes both SourceURL and the target, and the next completion takes the raw
                // branch below.
                if (!Converted)
                {
                    DownloadRaw = true;
                    wc.DownloadFileAsync(new Uri(SourceURL()), CLFBFileName());
                    return;
                }

            }
            else
            {
                FileStream fs = new FileStream(CLFBFileName(), FileMode.Open);
                // Loaded counts only once the book is saved as the .edu file that the caller opens.
                Converted = doc.LoadFromCLFB(fs, false, true) && doc.SaveToFile(EDUFileName(), true, false);
                fs.Close();
                if (Converted && File.Exists(CLFBFileName()))
                {
                    // The .clfb is removed only after a successful save, so it is kept when
                    // conversion fails.
                    File.Delete(CLFBFileName());
                }
            }
            if (Converted)
            {
                LoadSuccess = true;
            }
            else
            {
                LoadSuccess = false;
            }
            this.Close();


        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // CancelAsync makes the completion handler run with Cancelled set, and that handler
            // removes temp.zip; the window itself closes right away.
            wc.CancelAsync();
            this.Close();
        }
    }
}
