/*
 * Runs a dialog that creates or edits one bookmark in a book, either as a typed note or as an
 * audio recording. The constructor wraps the given BookmarkObject in a Bookmark that becomes the
 * DataContext, and shows either the note box or the media view. It also wires the Save, Delete and
 * Close commands. Save and Delete hand the bookmark to App.Service and then close the window,
 * while the switch button flips the type after asking before it discards an existing value.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Markup;
using BigBook.Models.Stat;
using BigBook.Properties;
using PedDocumentLib;
using Binding = System.Windows.Data.Binding;
using Keyboard = System.Windows.Input.Keyboard;
using MessageBox = System.Windows.MessageBox;

namespace BigBook
{
    /// <summary>
    ///     Interaction logic for winBookmark.xaml
    /// </summary>
    public partial class winBookmark : BaseWindow
    {
        /// <summary>
        /// True when an existing bookmark was passed in; its stored type is then kept instead of
        /// being taken from BkType.
        /// </summary>
        private bool IsEditMode = false;
        private bool FormLoaded = false;

        public Bookmark Bookmark { get; set; }

        public winBookmark(int BookID, string TextOfBookmarkPosition, BookmarkType BkType,
            BookmarkObject Bookmark = null, string filePath = "")
        {
            InitializeComponent();
            // The preview shows at most the first 100 characters, followed by a closing quote: a
            // 250-character text is cut to 100, and a 30-character one is shown whole.
            this.BookmarkPositionTextBlock.Text = TextOfBookmarkPosition != string.Empty
                ? Properties.Resources.BookmarkMsg + TextOfBookmarkPosition.Substring(0, Math.Min(100, TextOfBookmarkPosition.Length)) + "'"
                : string.Empty;

            // Hidden rather than Collapsed, so the empty preview still keeps its layout space.
            if (TextOfBookmarkPosition == string.Empty)
                this.BookmarkPositionTextBlock.Visibility = Visibility.Hidden;

            if (null != Bookmark) IsEditMode = true;

            this.Bookmark = new Bookmark(Bookmark);
            // A BookID of 0 counts as unset and is filled from the argument, so an edited bookmark
            // keeps its own book.
            if (this.Bookmark.BookmarkObject.BookID == 0) this.Bookmark.BookmarkObject.BookID = BookID;

            // The button names the type it would switch to: Audio while the note is shown, and
            // Text once the audio view is shown.
            string newBookmarktype = Properties.Resources.Audio;

            if (!IsEditMode) this.Bookmark.BookmarkObject.BookmarkType = (int) BkType;

            if (BkType == BookmarkType.Text)
            {
                TxNote.SelectAll();
                TxNote.Focus();
            }
            else if (BookmarkType.Audio == BkType)
            {
                TxNote.Visibility = Visibility.Hidden;
                this.MediaView.Visibility = Visibility.Visible;
                                // Value holds the recording's file name under filePath. With no
                                // name, the path is the folder itself, for which File.Exists
                                // reports false, so no file is loaded.
                                var audioFilePath = Path.Combine(filePath, this.Bookmark.BookmarkObject.Value ?? string.Empty);
                if (File.Exists(audioFilePath))
                {
                    this.MediaView.FilePath = audioFilePath;
                    this.Bookmark.Path = audioFilePath;
                }

                // Pending window messages are processed before focus moves to the play button.
                System.Windows.Forms.Application.DoEvents();
                Keyboard.Focus(MediaView.btnPlay);
                MediaView.btnPlay.Focus();
                newBookmarktype = Properties.Resources.Text;
            }
            btnSwitchType.Content = Properties.Resources.Bookmarked + " " + newBookmarktype;
            DataContext = this.Bookmark;

            this.CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Save,
                    (s, e) => Save(),
                    (s, e) => { e.CanExecute = true; }));

            // Deleting is offered only for a bookmark that already has a nonzero ID.
            this.CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Delete,
                    (s, e) => Delete(),
                    (s, e) => { e.CanExecute = (null != this.Bookmark && this.Bookmark.BookmarkObject.ID != 0); }));

            this.CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Close,
                    (s, e) => { Close(); },
                    (s, e) => { e.CanExecute = true; }));

            FormLoaded = true;
        }

        public BookmarkObject BookmarkObject
        {
            get { return this.Bookmark.BookmarkObject; }
        }

        public void Save()
        {
            App.Service.SaveBookmark(this.Bookmark);
            // The logged id is the MathMLStyle setting compressed with PEDDocument.ZipString, or
            // "0" when that comes out empty; the event is Bookmark_Created for new and edited
            // bookmarks alike.
            string studentId = Properties.Settings.Default.MathMLStyle;
            studentId =PEDDocument.ZipString(studentId);
            studentId = studentId == string.Empty ? "0" : studentId;
            LogBuffer.AddLog(studentId, LogLine.LogEvents.Bookmark_Created, 0);
            Close();
        }

        public void Delete()
        {
            // Removes the bookmark without asking for confirmation.
            App.Service.RemoveBookmark(Bookmark);
            Close();
        }

        private void btnSwitchType_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Switching discards the current text or recording, so an existing value is
                // cleared only after OK; Cancel leaves the bookmark unchanged.
                if (!string.IsNullOrEmpty(BookmarkObject.Value))
                {
                    var res = MessageBox.Show(Properties.Resources.BookmarkSure,Properties.Resources.ReplaceBookmark, MessageBoxButton.OKCancel);
                    if (res == MessageBoxResult.OK)
                        BookmarkObject.Value = "";
                    else
                        return;
                }

                if (this.Bookmark.BookmarkType == BookmarkType.Text)
                {
                    this.Bookmark.BookmarkObject.BookmarkType = (int) BookmarkType.Audio;
                    TxNote.Visibility = Visibility.Hidden;
                    this.MediaView.Visibility = Visibility.Visible;
                    System.Windows.Forms.Application.DoEvents();
                    Keyboard.Focus(MediaView.btnRecord);
                }
                else
                {
                    this.BookmarkObject.BookmarkType = (int) BookmarkType.Text;
                    TxNote.Visibility = Visibility.Visible;
                    this.MediaView.Visibility = Visibility.Hidden;
                    System.Windows.Forms.Application.DoEvents();
                    TxNote.SelectAll();
                    TxNote.Focus();
                }
                // After switching to Audio the button offers Text, and the other way round.
                var newBookmarktype = this.Bookmark.BookmarkType == BookmarkType.Audio ? Properties.Resources.Text: Properties.Resources.Audio;
                btnSwitchType.Content = Properties.Resources.Bookmarked + " " + newBookmarktype;
            }
            catch (Exception ex)
            {

            }
        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The window takes 80% of the primary screen and sits centred with 10% margins; on a
            // 1920×1080 screen that is 1536×864 at left 192, top 108.
            this.Width = SystemParameters.PrimaryScreenWidth * 0.8;
            this.Height = SystemParameters.PrimaryScreenHeight * 0.8;
            this.Top = SystemParameters.PrimaryScreenHeight * 0.1;
            this.Left = SystemParameters.PrimaryScreenWidth * 0.1;
            Console.WriteLine(Top.ToString() + " " + Left.ToString() + " " + Width.ToString() + " " + Height.ToString());
        }
    }
}
