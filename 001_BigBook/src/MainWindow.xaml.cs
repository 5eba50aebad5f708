using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using BigBook.Models.Stat;
using BigBook.Properties;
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

        public MainWindow()
        {
            InitializeComponent();
            Settings.Default.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "ImageSize")
                {
                    SizeImages();
                }
            };
        }

        /// <summary>
        /// Opens an .edu book and shows it. Each book gets a RichTextBox of its own, so the one it
        /// replaces is unloaded and its Service keeps that book's caret.
        /// </summary>
        public void LoadFile(string path)
        {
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
    }
}
