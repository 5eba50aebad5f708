using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using BigBook.Models.Stat;
using BigBook.Properties;
using BigBook.Windows;
using PedDocumentLib;

namespace BigBook
{
    /// <summary>
    /// The reader's window: the open book in a read-only RichTextBox, and the image of one printed
    /// page for the page-image view.
    /// </summary>
    public partial class MainWindow : Window
    {
        private RichTextBox rch;
        private PEDDocument doc;
        private winSearch search;
        private winSettings settings;
        private bool speechByTouch;

        public MainWindow()
        {
            InitializeComponent();
            // Bookmark sections bind their icon's visibility to "BookmarkOption" of this context.
            DataContext = Settings.Default;
            Settings.Default.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "ImageSize")
                {
                    SizeImages();
                }
            };
            Tolk.Load();
            // The program's shutdown raises no Unloaded, so the book's place is saved here too.
            Closed += (s, e) => App.Service?.SavePlace();
            Closed += (s, e) => Tolk.Unload();
            Loaded += (s, e) => CheckForUpdate();
            PreviewKeyDown += MainWindow_PreviewKeyDown;

            AddCommand(Properties.Resources.EditSettings, ShowSettings, false, new KeyGesture(Key.F1));
            AddCommand(Properties.Resources.SetBookmark, AddBookmark, true, new KeyGesture(Key.F2));
            AddCommand(Properties.Resources.ShowHideToolBar, () => toolBar.Visibility = toolBar.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible, false, new KeyGesture(Key.F6));
            AddCommand(Properties.Resources.Open, OpenBook, false, new KeyGesture(Key.O, ModifierKeys.Control));
            AddCommand(Properties.Resources.OpenDownloadWindow, DownloadBook, false, new KeyGesture(Key.Q, ModifierKeys.Control | ModifierKeys.Shift));
            AddCommand(Properties.Resources.HotKeys, () => new HotKeysWindow { Owner = this }.ShowDialog(), false, new KeyGesture(Key.F1, ModifierKeys.Shift));
            AddCommand(Properties.Resources.SpeechByTuch, ToggleSpeechByTouch, true, new KeyGesture(Key.R, ModifierKeys.Control));
            AddCommand(Properties.Resources.Save, SaveAnswers, true, new KeyGesture(Key.S, ModifierKeys.Control));
            // Ctrl+C stays with the focused control: the RichTextBox copies its own selection.
            AddCommand(Properties.Resources.Copy, () => ApplicationCommands.Copy.Execute(null, rch), true);
            AddCommand(Properties.Resources.Search, () => ShowSearch(search.txbxSearch), true, new KeyGesture(Key.F3), new KeyGesture(Key.F, ModifierKeys.Control));
            AddCommand(Properties.Resources.SearchPage, () => ShowSearch(search.txbxJump), true, new KeyGesture(Key.G, ModifierKeys.Control));
            AddCommand(Properties.Resources.ShowCurrentPage, ShowCurrentPage, true, new KeyGesture(Key.G, ModifierKeys.Control | ModifierKeys.Shift));
            AddCommand(NavigationCommands.Zoom, Properties.Resources.Zoom, Zoom, true, new KeyGesture(Key.Z, ModifierKeys.Control));
            AddCommand(Properties.Resources.HeaderDown, () => MoveToBlock(Headings(), true), true, new KeyGesture(Key.H, ModifierKeys.Control));
            AddCommand(Properties.Resources.HeaderUp, () => MoveToBlock(Headings(), false), true, new KeyGesture(Key.H, ModifierKeys.Control | ModifierKeys.Shift));
            AddCommand(Properties.Resources.BookmarkDown, () => MoveToBlock(rch.GetTypedBlocks<BookmarkObject>(), true), true, new KeyGesture(Key.B, ModifierKeys.Control));
            AddCommand(Properties.Resources.BookmarkUp, () => MoveToBlock(rch.GetTypedBlocks<BookmarkObject>(), false), true, new KeyGesture(Key.B, ModifierKeys.Control | ModifierKeys.Shift));
            AddCommand(Properties.Resources.CreateHighlight, () => App.Service.AddHighlight(Keyboard.FocusedElement), true, new KeyGesture(Key.E, ModifierKeys.Control));
            AddCommand(Properties.Resources.RemoveHighlight, () => App.Service.RemoveHighlight(Keyboard.FocusedElement), true, new KeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift));
            AddCommand(Properties.Resources.Page, TogglePageView, true);
            AddCommand(Properties.Resources.DownloadAudio, ExportAudio, true);
        }

        /// <summary>
        /// Binds the command on this window, with its keys and a toolbar button. A command that
        /// needsBook waits for an open book.
        /// </summary>
        private void AddCommand(RoutedCommand command, string label, ExecutedRoutedEventHandler executed, bool needsBook, params KeyGesture[] gestures)
        {
            CommandBindings.Add(new CommandBinding(command, executed, (s, e) => e.CanExecute = !needsBook || doc != null));
            foreach (KeyGesture gesture in gestures)
            {
                InputBindings.Add(new KeyBinding(command, gesture));
            }
            toolBar.Items.Add(new Button { Content = label, Command = command, CommandTarget = this });
        }

        private void AddCommand(string label, Action action, bool needsBook, params KeyGesture[] gestures)
        {
            AddCommand(new RoutedCommand(), label, (s, e) => action(), needsBook, gestures);
        }

        /// <summary>
        /// The window's keys are taken before the focused control sees them, so they win over the
        /// RichTextBox's own (Ctrl+B, Ctrl+E, Ctrl+R, Ctrl+Z). In the page-image view PageDown and
        /// PageUp step through the printed pages.
        /// </summary>
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (pageView.Visibility == Visibility.Visible && (e.Key == Key.PageDown || e.Key == Key.PageUp))
            {
                if (e.Key == Key.PageDown ? doc.Pages.MoveNext() : doc.Pages.MovePrev())
                {
                    ShowPage(doc.Pages.Current);
                }
                e.Handled = true;
                return;
            }
            KeyBinding binding = InputBindings.OfType<KeyBinding>().FirstOrDefault(x => x.Gesture.Matches(this, e));
            if (binding != null)
            {
                RoutedCommand command = (RoutedCommand)binding.Command;
                if (command.CanExecute(null, this))
                {
                    command.Execute(null, this);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens an .edu book and shows it. Each book gets a RichTextBox of its own, so the one it
        /// replaces is unloaded and its Service keeps that book's caret.
        /// </summary>
        public void LoadFile(string path)
        {
            // The side folder is made beside the book, so a relative name needs its folder.
            path = Path.GetFullPath(path);
            PEDDocument book = new PEDDocument();
            if (!book.LoadFromFile(path))
            {
                MessageBox.Show(Properties.Resources.Error_Openning);
                return;
            }
            RichTextBox bookView = new RichTextBox
            {
                IsReadOnly = true,
                IsDocumentEnabled = true,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                FlowDirection = book.GuessedLanguage() == "en" ? FlowDirection.LeftToRight : FlowDirection.RightToLeft
            };
            bookView.SetBinding(Control.BackgroundProperty, SettingBinding("Background", true));
            bookView.PreviewMouseLeftButtonUp += (s, e) => SpeakAt(e.GetPosition(rch));
            bookView.PreviewTouchUp += (s, e) => SpeakAt(e.GetTouchPoint(rch).Position);
            winSearch bookSearch = new winSearch(bookView, book, imgPage, lblPage);
            bookSearch.InitTree(book.Title);

            FlowDocument flow = new FlowDocument();
            foreach (Block block in book.GetBlocks())
            {
                ContentObject item = (ContentObject)block.Tag;
                // The scanned page belongs to the page-image view, not to the text.
                if (item is ContentPageImage)
                {
                    continue;
                }
                BindToSettings(block, item);
                flow.Blocks.Add(block);
                if (item.ObjectType == ContentObject.ContentType.UnitBreak)
                {
                    bookSearch.AddUnit(item, block);
                }
                else if (item.ObjectType == ContentObject.ContentType.ChapterBrake)
                {
                    bookSearch.AddChapter(item, block);
                }
                else if (item.ObjectType == ContentObject.ContentType.Heading && item.HeadingLevel == 1)
                {
                    bookSearch.AddHeader1(item, block);
                }
                else if (item.ObjectType == ContentObject.ContentType.Heading)
                {
                    bookSearch.AddHeader2(item, block);
                }
            }
            bookView.Document = flow;

            doc = book;
            rch = bookView;
            search = bookSearch;
            docHost.Child = rch;
            Title = book.Title;
            SizeImages();

            App.Service = new Service(rch, doc);
            App.Service.EnablesSrvice(path);

            string studentId = PEDDocument.ZipString(Settings.Default.MathMLStyle);
            studentId = studentId == string.Empty ? "0" : studentId;
            LogBuffer.AddLog(studentId, LogLine.LogEvents.Book_Open, doc.DocumentID);
            CommandManager.InvalidateRequerySuggested();
        }

        private static Binding SettingBinding(string name, bool isBrush = false)
        {
            return new Binding(name)
            {
                Source = Settings.Default,
                Mode = BindingMode.OneWay,
                Converter = isBrush ? new StringToBrushConvertor() : null
            };
        }

        /// <summary>
        /// Font size and colour follow the settings of the block's kind (paragraph, heading 1,
        /// heading 2, remarks and notes); margin and line height follow the paragraph settings.
        /// Table cells and list items inherit them.
        /// </summary>
        private static void BindToSettings(Block block, ContentObject item)
        {
            string kind = "Paragraph";
            switch (item.ObjectType)
            {
                case ContentObject.ContentType.Heading:
                    kind = item.HeadingLevel == 1 ? "Heading1" : "Heading2";
                    break;
                case ContentObject.ContentType.EditorRemark:
                case ContentObject.ContentType.TeacherRemark:
                case ContentObject.ContentType.StudentRemark:
                case ContentObject.ContentType.Footnote:
                case ContentObject.ContentType.Endnote:
                    kind = "Remark";
                    break;
            }
            block.SetBinding(TextElement.FontSizeProperty, SettingBinding(kind + "FontSize"));
            block.SetBinding(TextElement.ForegroundProperty, SettingBinding(kind + "Foreground", true));
            block.SetBinding(Block.MarginProperty, SettingBinding("ParagraphMargin"));
            block.SetBinding(Block.LineHeightProperty, SettingBinding("LineHeight"));
        }

        /// <summary>
        /// Original keeps an image's own size, Maximized fits it to the page's width, and Medium to
        /// half the screen's width.
        /// </summary>
        private void SizeImages()
        {
            if (rch == null)
            {
                return;
            }
            foreach (Image image in rch.Document.Blocks.OfType<BlockUIContainer>().Select(x => x.Child).OfType<Image>())
            {
                ImageSize size = (ImageSize)Settings.Default.ImageSize;
                image.Stretch = size == ImageSize.Original ? Stretch.None : Stretch.Uniform;
                image.MaxWidth = size == ImageSize.Medium ? SystemParameters.PrimaryScreenWidth / 2 : double.PositiveInfinity;
            }
        }

        private void ShowSettings()
        {
            if (settings == null)
            {
                settings = new winSettings { Owner = this };
            }
            settings.Show();
            settings.Activate();
        }

        private void AddBookmark()
        {
            Paragraph paragraph = rch.CaretPosition.Paragraph;
            string text = paragraph == null ? string.Empty : new TextRange(paragraph.ContentStart, paragraph.ContentEnd).Text;
            new winBookmark(doc.DocumentID, text, BookmarkType.Text) { Owner = this }.Show();
        }

        private void OpenBook()
        {
            string path = Helpers.GetOpenFilePath(new string[] { "edu" });
            if (path != "")
            {
                LoadFile(path);
            }
        }

        private void DownloadBook()
        {
            WinDownload download = new WinDownload { Owner = this, TargetPath = Path.Combine(Helpers.UserDataFolder, "Books") };
            if (download.ShowDialog() == true)
            {
                LoadFile(download.FilePathToOpen);
            }
        }

        private void ToggleSpeechByTouch()
        {
            speechByTouch = !speechByTouch;
            MySounds.Start(speechByTouch ? MySounds.SoundType.TuchOnn : MySounds.SoundType.TuchOff, false);
            string studentId = PEDDocument.ZipString(Settings.Default.MathMLStyle);
            studentId = studentId == string.Empty ? "0" : studentId;
            LogBuffer.AddLog(studentId, LogLine.LogEvents.Speech_By_Touch, doc.DocumentID);
        }

        /// <summary>
        /// While speech by touch is on, a click or touch on the text speaks the paragraph under it.
        /// </summary>
        private void SpeakAt(Point point)
        {
            if (!speechByTouch)
            {
                return;
            }
            Paragraph paragraph = rch.GetPositionFromPoint(point, true)?.Paragraph;
            if (paragraph != null)
            {
                Tolk.Output(new TextRange(paragraph.ContentStart, paragraph.ContentEnd).Text, true);
            }
        }

        /// <summary>
        /// Each exercise's answers, its boxes' texts in order, go to the book's service and are saved.
        /// </summary>
        private void SaveAnswers()
        {
            foreach (Block block in rch.GetAllExercises())
            {
                var answers = ((Paragraph)block).Inlines.OfType<InlineUIContainer>().Select(x => ((TextBox)x.Child).Text).ToList();
                App.Service.AddExercise(answers, ((ContentObject)block.Tag).ID);
            }
            App.Service.Save();
        }

        private void ShowSearch(Control box)
        {
            search.Owner = this;
            search.lstbx.SelectedIndex = 0;
            search.Show();
            search.Activate();
            box.Focus();
        }

        private int CurrentPageNumber()
        {
            ContentObject item = rch.Selection.Start.ObjectOfCurentBlock(typeof(ContentObject)) as ContentObject;
            return item == null ? 0 : item.PageNumber;
        }

        private void ShowCurrentPage()
        {
            string message = Properties.Resources.CurrentPage + " " + CurrentPageNumber();
            Tolk.Output(message, true);
            MessageBox.Show(message);
        }

        /// <summary>
        /// Turns the magnified view on or off, then brings the section that asked for it (a
        /// bookmark's icon) or the caret into view.
        /// </summary>
        private void Zoom(object sender, ExecutedRoutedEventArgs e)
        {
            rch.LayoutTransform = rch.LayoutTransform is ScaleTransform ? Transform.Identity : new ScaleTransform(2, 2);
            rch.UpdateLayout();
            Block section = e.OriginalSource as Block ?? e.Parameter as Block;
            if (section != null)
            {
                rch.BringIntoView(section);
            }
            else
            {
                rch.CaretPosition.Paragraph?.BringIntoView();
            }
        }

        private IEnumerable<Block> Headings()
        {
            return rch.GetTypedBlocks<ContentObject>().Where(x => ((ContentObject)x.Tag).ObjectType == ContentObject.ContentType.Heading);
        }

        /// <summary>
        /// Moves the caret to the first of the blocks after it, or the last one before it.
        /// </summary>
        private void MoveToBlock(IEnumerable<Block> blocks, bool forward)
        {
            TextPointer caret = rch.CaretPosition;
            Block target = forward
                ? blocks.FirstOrDefault(x => x.ContentStart.CompareTo(caret) > 0)
                : blocks.LastOrDefault(x => x.ContentEnd.CompareTo(caret) < 0);
            rch.BringIntoView(target);
        }

        /// <summary>
        /// The page-image view hides the text and shows the image of the current printed page.
        /// </summary>
        private void TogglePageView()
        {
            bool showPage = pageView.Visibility != Visibility.Visible;
            rch.Visibility = showPage ? Visibility.Hidden : Visibility.Visible;
            pageView.Visibility = showPage ? Visibility.Visible : Visibility.Collapsed;
            if (showPage)
            {
                ShowPage(doc.Pages.GetPage(CurrentPageNumber()) ?? doc.Pages.Current);
            }
        }

        private void ShowPage(clsOnePage page)
        {
            lblPage.Text = page.PageNumber.ToString();
            imgPage.Source = page.PageImage?.Bitmap;
        }

        /// <summary>
        /// The text of the chosen pages, spoken into a .wav file in the book's side folder.
        /// </summary>
        private void ExportAudio()
        {
            int current = CurrentPageNumber();
            DownloadAudioWindow export = new DownloadAudioWindow(current, doc.Pages.PageNumbers.FirstOrDefault(), doc.Pages.PageNumbers.LastOrDefault()) { Owner = this };
            if (export.ShowDialog() != true)
            {
                return;
            }
            int from = current;
            int to = current;
            if (export.ExportCustom.IsChecked == true)
            {
                from = Convert.ToInt32(export.FromTextBox.Text);
                to = Convert.ToInt32(export.ToTextBox.Text);
            }
            string text = string.Join(" ", Enumerable.Range(from, to - from + 1).Select(x => new clsOnePage(doc) { PageNumber = x }.Text));
            string path = Path.Combine(App.Service.FilesFolder, "pages_" + from + "-" + to + ".wav");
            using (MemoryStream wave = Tolk.StringToWaveStream(text))
            {
                File.WriteAllBytes(path, wave.ToArray());
            }
            MessageBox.Show(Properties.Resources.AudioFinish + " " + path);
        }

        /// <summary>
        /// An installer already downloaded is offered, then run or deleted; otherwise a newer
        /// version on the update server is downloaded.
        /// </summary>
        private void CheckForUpdate()
        {
            string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            EldarexUpdate update = new EldarexUpdate("BigBookSetup.msi", version, Path.Combine(Helpers.UserDataFolder, "Update"));
            if (update.HasAPandingVersion())
            {
                if (MessageBox.Show(Properties.Resources.WouldYouLikeTuInstallLocalVersion, Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    update.RunDownloadedMSI();
                }
                else
                {
                    update.DeleteDownloadedMSI();
                }
            }
            else if (update.CheckVersionOnRemote() == true)
            {
                update.DownloadLatestVersion();
            }
        }
    }
}
