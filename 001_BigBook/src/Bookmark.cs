/*
 * Turns a stored bookmark record into a block that can sit in a FlowDocument, and wraps any block
 * in a decorated section. Bookmark pairs a BookmarkObject with the raw bytes of an audio
 * recording. MakeDocumentBlock builds either a MediaViewer container for audio or a paragraph for
 * text, styles it from Settings.Default, and passes it to VisualContent. VisualContent appends an
 * icon and an optional caption whose visibility follows a settings-driven binding. The
 * BookmarkObject is kept in the section's Tag, so code that walks up from a clicked element can
 * find which record the block shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PedDocumentLib;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Automation;
using BigBook.Properties;

namespace BigBook
{
    /// <summary>
    /// Wraps one BookmarkObject together with the audio bytes to be written when the bookmark is
    /// saved.
    /// </summary>
    public class Bookmark
    {
        private string filePath;
        public BookmarkObject BookmarkObject { get; set; }
        public Bookmark(BookmarkObject bookmark)
        {
            // A null record is replaced by an empty one, so BookmarkObject and BookmarkType never
            // dereference null.
            if (bookmark == null)
                bookmark = new BookmarkObject();
            this.BookmarkObject = bookmark;
        }
        /// <summary>
        /// Get list of each BookmarkType in localized text
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> BookmarkTypes
        {
            get
            {
                // Keys are the numeric enum values and values are the localized names:
                // ToString("d") gives the number as text, for example "1", which int.Parse turns
                // back into the key.
                return Enum.GetValues(typeof(BookmarkType)).Cast<Enum>()
                    .Select(x => new KeyValuePair<int, string>(int.Parse(x.ToString("d")), Localizer.GetValue(x.ToString())));
            }
        }
        /// <summary>
        /// BookmarkObject stores the type as an int; this cast exposes it as the enum.
        /// </summary>
        public BookmarkType BookmarkType { get { return (BookmarkType)BookmarkObject.BookmarkType; } }
        /// <summary>
        /// Raw audio data; SaveBookmark writes it to the bookmark's file under the files folder.
        /// </summary>
        public byte[] Bytes { get; set; }

        public string Path { get { return filePath; } set { filePath = value; } }
        public void Save()
        {

        }
        /// <summary>
        /// Builds the display block for one record. Audio values are file names relative to
        /// folderPath, and text values are the text itself; only the Audio and Text types produce
        /// an inner block.
        /// </summary>
        public static Block MakeDocumentBlock(string folderPath, BookmarkObject BookmarkObject, string GuessedLanguage)
        {
            Block block = null;
            if (BookmarkObject.BookmarkType == (int)BookmarkType.Audio)
            {
                // The player reads folderPath, a backslash and Value, so "C:\Books\Algebra_files"
                // and "note.wav" give "C:\Books\Algebra_files\note.wav"; the viewer is not
                // editable here.
                block = new BlockUIContainer(new MediaViewer { IsEditable = false, FilePath = folderPath + "\\" + BookmarkObject.Value }) { };
                block.SetBinding(TextElement.ForegroundProperty, GetForegroundBinding());
                block.SetBinding(TextElement.FontSizeProperty, GetFontSizeBinding());
                // Screen readers announce the localized ClickEnter text and report ctrl+n as the
                // accelerator for the audio block.
                AutomationProperties.SetName(block, Resources.ClickEnter);
                AutomationProperties.SetAcceleratorKey(block, "ctrl+n");
            }
            else if (BookmarkObject.BookmarkType == (int)BookmarkType.Text)
            {
                var run = new Run(BookmarkObject.Value);
                run.SetBinding(TextElement.ForegroundProperty, GetForegroundBinding());
                run.SetBinding(TextElement.FontSizeProperty, GetFontSizeBinding());
                // Direction follows the document's guessed language: only "en", in any case such
                // as "EN", is left-to-right, and every other language is right-to-left.
                block = new Paragraph(run);
                if (GuessedLanguage.ToLower() == "en")
                    run.FlowDirection = FlowDirection.LeftToRight;
                else
                    run.FlowDirection = FlowDirection.RightToLeft;
            }
            // The inner block is wrapped with no caption and with the bookmark emoji as icon, and
            // the "BookmarkOption" setting controls the icon's visibility. Tag carries the record
            // for the click, save and removal code in Service.
            block = new VisualContent("", block, "BookmarkOption", 'h', true, false, "🔖") { Tag = BookmarkObject };
            return block;
        }
        /// <summary>
        /// One-way binding to Settings.Default.RemarkFontSize, so bookmark text resizes when that
        /// setting changes.
        /// </summary>
        private static Binding GetFontSizeBinding()
        {
            Binding bindFont = new Binding();
            bindFont.Source = Settings.Default;
            bindFont.Mode = BindingMode.OneWay;
            bindFont.Path = new PropertyPath("RemarkFontSize");
            return bindFont;
        }
        /// <summary>
        /// One-way binding to Settings.Default.RemarkForeground, so bookmark text recolors when
        /// that setting changes.
        /// </summary>
        private static Binding GetForegroundBinding()
        {
            Binding bindBrush = new Binding();
            bindBrush.Source = Settings.Default;
            bindBrush.Mode = BindingMode.OneWay;
            bindBrush.Path = new PropertyPath("RemarkForeground");
            return bindBrush;
        }


    }

    /// <summary>
    /// Section used in the document (like a Bookmark) that shows data with the display settings.
    /// </summary>
    public class VisualContent : Section
    {
        /// <summary>
        /// used in document
        /// </summary>
        /// <param name="distription">text shown above the data</param>
        /// <param name="block">data</param>
        /// <param name="binding">value from setting</param>
        /// <param name="iconChar">see binding property in settings.cs && glyph font</param>
        /// <param name="setIconBinding">if true it hide\show icon else it always visible</param>
        /// <param name="useClickAction">if true clicking the icon executes the zoom command</param>
        /// <param name="iconString">if not empty it is shown instead of iconChar</param>
        public VisualContent(string distription, Block block, string binding, char iconChar, bool setIconBinding = false, bool useClickAction = false, string iconString = "")
        {
            // Both bindings are one-way from Settings.Default, so changes to RemarkFontSize or
            // RemarkForeground restyle the caption and icon live. The brush binding converts the
            // stored setting into a Brush.
            Binding bindFont = new Binding();
            Binding bindBrush = new Binding();
            bindFont.Source = Settings.Default;
            bindFont.Mode = BindingMode.OneWay;

            bindBrush.Source = Settings.Default;
            bindBrush.Mode = BindingMode.OneWay;
            bindBrush.Converter = new StringToBrushConvertor();

            bindFont.Path = new PropertyPath("RemarkFontSize");
            bindBrush.Path = new PropertyPath("RemarkForeground");
            // The data block is added first, then the optional caption, then the icon, so they
            // appear in that order.
            this.Blocks.Add(block);
            if (distription != "")
            {
                var run = new Run(distription);
                run.SetBinding(TextElement.ForegroundProperty, bindBrush);
                run.SetBinding(TextElement.FontSizeProperty, bindFont);
                // The whole language tag is compared, so "he" or "ar" gives right-to-left. A
                // regional tag such as "he-IL" becomes "HE-IL", does not match, and stays
                // left-to-right.
                if (block.Language.ToString().ToUpper() == "HE" || block.Language.ToString().ToUpper() == "AR")
                    run.FlowDirection = FlowDirection.RightToLeft;
                else
                    run.FlowDirection = FlowDirection.LeftToRight;
                TextBlock tb = new TextBlock(run);
                AutomationProperties.SetName(tb, distription);
                // With no Source, the path named by binding is resolved against the TextBlock's
                // inherited DataContext. VisualOptionConverter with parameter "Text" turns that
                // value into the caption's Visibility.
                var bin = new Binding(binding);
                bin.Converter = new VisualOptionConverter();
                bin.ConverterParameter = "Text";
                tb.SetBinding(TextBlock.VisibilityProperty, bin);
                this.Blocks.Add(new BlockUIContainer(tb));
            }
            Run run1;
            // An empty iconString shows the single iconChar, meant for a glyph font; otherwise the
            // string, such as an emoji, is shown instead.
            if (iconString == "")
                run1 = new Run(new string(new char[] { iconChar }));
            else
                run1 = new Run(iconString);
            run1.SetBinding(TextElement.ForegroundProperty, bindBrush);
            run1.SetBinding(TextElement.FontSizeProperty, bindFont);
            if (block.Language.ToString().ToUpper() == "HE" || block.Language.ToString().ToUpper() == "AR")
                run1.FlowDirection = FlowDirection.RightToLeft;
            else
                run1.FlowDirection = FlowDirection.LeftToRight;
            TextBlock tb1 = new TextBlock(run1);
            // Without setIconBinding the icon stays visible; with it, the same setting path
            // converted with parameter "icon" controls the icon.
            if (setIconBinding)
            {
                var bin = new Binding(binding);
                bin.Converter = new VisualOptionConverter();
                bin.ConverterParameter = "icon";
                tb1.SetBinding(TextBlock.VisibilityProperty, bin);
            }
            this.Blocks.Add(new BlockUIContainer(tb1));
            if (useClickAction)
            {
                // Mouse and touch both raise the Zoom command on this section, with the main
                // window as parameter; the preview events fire before the icon's own input
                // handling.
                tb1.PreviewMouseLeftButtonDown += (s, e) => { NavigationCommands.Zoom.Execute(System.Windows.Application.Current.MainWindow, this); };

                tb1.PreviewTouchDown += (s, e) => { NavigationCommands.Zoom.Execute(System.Windows.Application.Current.MainWindow, this); };

            }


        }
    }
}
