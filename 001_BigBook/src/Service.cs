/*
 * Keeps a reader's own data for one document in a ServiceObject: highlights, exercise answers,
 * bookmarks and the last caret block. The ServiceObject is stored as JSON in a ".my" file inside a
 * "<name>_files" folder next to the opened file. EnablesSrvice must run first: it derives the
 * paths, creates the folder and file, turns saving on only if that worked, loads the JSON, replays
 * the stored data onto the RichTextBox and then waits for layout to restore the caret. The editing
 * methods change both the on-screen document and the ServiceObject lists, and call Save, which
 * writes nothing while the service is disabled. Blocks are matched to records through the
 * ContentObject or BookmarkObject kept in their Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using PedDocumentLib;
using BigBook.Properties;

namespace BigBook
{
    public class Service
    {
        private RichTextBox innerRch;
        private PEDDocument innerPedDoc;
        /// <summary>
        /// Highest bookmark ID seen so far; AddBookmark pre-increments it, so after loading IDs 2
        /// and 6 the next bookmark gets 7.
        /// </summary>
        private int BookmarkIdcounter;
        /// <summary>
        /// True only after EnablesSrvice created or found the files folder and the .my file. While
        /// false, nothing is written and most edits show the read-only message.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// Set once the caret has been restored after the first full layout, so the LayoutUpdated
        /// handler acts only once.
        /// </summary>
        private bool loded;
        /// <summary>
        /// Null until Load runs, which is why the list properties below return null before
        /// EnablesSrvice.
        /// </summary>
        public ServiceObject ServiceObject { get; set; }
        public string ServiceFolder = "";
        public string OriginalFilePath = "";

        public Service(RichTextBox rch, PEDDocument PedDoc)
        {
            innerRch = rch;
            innerPedDoc = PedDoc;
            // The caret place is saved whenever the editor is unloaded; SavePlace itself does
            // nothing until the service is enabled.
            innerRch.Unloaded += (s, e) => SavePlace();
        }

        /// <summary>
        /// On unload, and when the program closes, the current block id is stored as the caret
        /// position and saved, but only when the side folder could be created.
        /// </summary>
        public void SavePlace()
        {
            if (isEnabled)
            {
                ServiceObject.CarectPosition = Extentions.CurrentObjectID(innerRch.Selection.Start, null);
                Save();
            }
        }

        public string OriginalFileNameOnly
        {
            get
            {
                // Path methods can throw on malformed paths, so any error yields an empty name,
                // and FilesFolder and MyFileName then become empty too.
                try
                {
                    if (OriginalFilePath == "")
                        return "";
                    return System.IO.Path.GetFileNameWithoutExtension(OriginalFilePath);
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        public string OriginalFileFolder
        {
            get
            {
                try
                {
                    if (OriginalFilePath == "")
                        return "";
                    return System.IO.Path.GetDirectoryName(OriginalFilePath);
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Example: "C:\Books\Algebra.doc" gives folder "C:\Books" and name "Algebra", so the files
        /// folder is "C:\Books\Algebra_files"; if either part is empty the result is "".
        /// </summary>
        public string FilesFolder
        {
            get
            {
                if (OriginalFileFolder != "" && OriginalFileNameOnly != "")
                    return System.IO.Path.Combine(OriginalFileFolder, OriginalFileNameOnly + "_files");
                return "";
            }
        }

        /// <summary>
        /// Continuing the example, the data file is "C:\Books\Algebra_files\Algebra.my". It is ""
        /// whenever the files folder cannot be derived.
        /// </summary>
        private string MyFileName
        {
            get
            {
                if (OriginalFileNameOnly != "" && FilesFolder != "")
                    return System.IO.Path.Combine(FilesFolder, OriginalFileNameOnly + ".my");
                return "";
            }
        }

        private string settingPath { get { return MyFileName; } }

        /// <summary>
        /// Entries are replayed in list order by EnablesSrvice, so a later removal entry clears an
        /// earlier highlight over the same text.
        /// </summary>
        public List<Highlight> Highlights
        {
            get
            {
                if (ServiceObject == null)
                    return null;
                return ServiceObject.Highlights;
            }
        }

        public List<Exercise> Exercises
        {
            get
            {
                if (ServiceObject == null)
                    return null;
                return ServiceObject.Exercises;
            }
        }

        public List<BookmarkObject> Bookmarks
        {
            get
            {
                if (ServiceObject == null)
                    return null;
                return ServiceObject.Bookmarks;
            }
        }

        /// <summary>
        /// Any failure, such as an unreadable file or bad JSON, leaves a fresh ServiceObject
        /// instead of an exception.
        /// </summary>
        public void Load()
        {
            try
            {
                string json = "";
                if (MyFileName == "")
                    ServiceObject = new ServiceObject();
                else
                    json = File.ReadAllText(MyFileName);
                // A newly created .my file is empty, so the first open of a document starts with a
                // fresh object and leaves the counter untouched.
                if (string.IsNullOrEmpty(json))
                {
                    ServiceObject = new ServiceObject();
                    return;
                }
                ServiceObject = Extentions.AsJson<ServiceObject>(json);
                // The counter resumes from the largest stored ID, so new bookmarks do not reuse an
                // ID.
                BookmarkIdcounter = Bookmarks.Any() ? Bookmarks.Max(x => x.ID) : 0;
            }
            catch (Exception)
            {
                ServiceObject = new ServiceObject();
            }
        }

        /// <summary>
        /// Serializes the whole ServiceObject each time. Nothing is written when the service is
        /// disabled or MyFileName is empty, and write errors are swallowed silently.
        /// </summary>
        public void Save()
        {
            try
            {
                if (!isEnabled)
                    return;
                string json = Extentions.ToJson<ServiceObject>(ServiceObject);
                if (MyFileName != "")
                    File.WriteAllText(MyFileName, json);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called with the opened file's full path before the other methods; it sets up storage and
        /// replays the stored data onto the document.
        /// </summary>
        public void EnablesSrvice(string path)
        {
            // With no path, the data goes under a "dommy" name in the temp folder, so the files
            // folder becomes "<temp>\dommy_files".
            if (path == "")
                path = System.IO.Path.GetTempPath() + "dommy";
            OriginalFilePath = path;
            ServiceFolder = FilesFolder;
            try
            {
                // Creating the folder and an empty .my file serves as the writability test. If
                // either step throws, the service stays disabled and nothing is loaded or
                // replayed.
                if (!Directory.Exists(FilesFolder))
                    Directory.CreateDirectory(FilesFolder);
                if (!Helpers.PathExists(MyFileName))
                    File.Create(MyFileName).Close();
            }
            catch (Exception)
            {
                isEnabled = false;
                return;
            }
            isEnabled = true;
            Load();

            // Table cell and list item blocks are added because highlight anchors can sit inside
            // tables and lists, which are not top-level blocks.
            var blocks = Extentions.GetTypedBlocks<ContentObject>(innerRch);
            // Each highlight's IDs pick the tagged blocks, and its indexes are symbol offsets from
            // the start of the paragraph holding each block, as recorded by GetHighlight. An entry
            // whose block is missing, or whose offset falls outside the text, is skipped.
            Highlights.ForEach(x =>
            {
                TextPointer start = blocks.FirstOrDefault(blc => ((ContentObject)blc.Tag).ID == x.StartID)?.ContentStart.Paragraph?.ContentStart.GetPositionAtOffset(x.StartIndex);
                TextPointer end = blocks.FirstOrDefault(blc => ((ContentObject)blc.Tag).ID == x.EndID)?.ContentStart.Paragraph?.ContentStart.GetPositionAtOffset(x.EndIndex);
                if (start != null && end != null)
                {
                    var range = new TextRange(start, end);
                    innerRch.Selection.Select(start, end);
                    // A removal entry clears the background over its range and stops, so replaying
                    // in order undoes earlier highlights.
                    if (x.ToRemove)
                    {
                        range.ApplyPropertyValue(TextElement.BackgroundProperty, null);
                        return;
                    }
                    string color;
                    if (x.Color == null)
                        color = Settings.Default.HighlightDefaultBackground;
                    else
                        color = x.Color;
                    range.ApplyPropertyValue(TextElement.BackgroundProperty, color);
                }
            });
            // Replaying moved the selection, so the caret goes back to the document start; the
            // saved place is restored later in InnerRch_LayoutUpdated.
            innerRch.CaretPosition = innerRch.Document.ContentStart;

            var exercises = Extentions.GetAllExercises(innerRch);
            Exercises.ForEach(x =>
            {
                // Exercise paragraphs are matched by ID. Each answer's index from
                // Extentions.ForEach chooses which InlineUIContainer's TextBox receives it, so
                // answers are placed by position.
                Block block = exercises.FirstOrDefault(y => ((ContentObject)y.Tag).ID == x.ElementID);
                if (block != null)
                {
                    var paragraph = (Paragraph)block;
                    var uiInlines = paragraph.Inlines.Where(i => i is InlineUIContainer).Select(i => i as InlineUIContainer);
                    Extentions.ForEach(x.Answers, (string ans, int index) =>
                    {
                        ((TextBox)uiInlines.ElementAt(index).Child).Text = ans;
                    });
                }
            });

            // Only bookmarks recorded for this document's DocumentID are shown, each rebuilt and
            // placed as in AddBookmark. A failure with one bookmark is ignored so the rest still
            // appear.
            Extentions.ForEach(Bookmarks.Where(y => y.BookID == innerPedDoc.DocumentID), (BookmarkObject x) =>
            {
                try
                {
                    Block block = Extentions.GetBlockById(innerRch, x.ElementID);
                    Block bookmarkBlock = Bookmark.MakeDocumentBlock(FilesFolder, x, innerPedDoc.GuessedLanguage());
                    bookmarkBlock.TextAlignment = block.TextAlignment;
                    bookmarkBlock.MouseLeftButtonDown += Bookmark_MouseLeftButtonDown;
                    // Inside a table or list the bookmark is appended to the end of the cell or
                    // item rather than placed right after its block.
                    if (block.Parent is TableCell)
                        (block.Parent as TableCell).Blocks.Add(bookmarkBlock);
                    else if (block.Parent is ListItem)
                        (block.Parent as ListItem).Blocks.Add(bookmarkBlock);
                    else
                        innerRch.Document.Blocks.InsertAfter(block, bookmarkBlock);
                }
                catch (Exception)
                {
                }
            });
            // Restoring the caret has to wait until the blocks have been laid out.
            innerRch.LayoutUpdated += InnerRch_LayoutUpdated;
        }

        /// <summary>
        /// Runs on every layout pass but acts only the first time the last block reports IsLoaded.
        /// It moves the caret to the block saved as CarectPosition, or to the first block if that
        /// ID no longer exists, and scrolls it into view.
        /// </summary>
        private void InnerRch_LayoutUpdated(object sender, EventArgs e)
        {
            if (innerRch.Document.Blocks.LastBlock != null && innerRch.Document.Blocks.LastBlock.IsLoaded && !loded)
            {
                loded = true;
                Block block = Extentions.GetBlockById(innerRch, ServiceObject.CarectPosition);
                if (block == null)
                    block = innerRch.Document.Blocks.FirstBlock;
                innerRch.CaretPosition = block.ElementStart;
                block.BringIntoView();
            }
        }

        /// <summary>
        /// Walks up from the selection start to the nearest element carrying a Tag, and returns it
        /// only when that Tag is a bookmark record; otherwise it returns null.
        /// </summary>
        public TextElement GetCurBookmarkBlock()
        {
            TextElement element = innerRch.Selection.Start.Parent as TextElement;
            while (element.Tag == null)
                element = element.Parent as TextElement;
            if (!(element.Tag is BookmarkObject))
                return null;
            return element;
        }

        /// <summary>
        /// Creates or updates the stored record for mark and inserts a fresh display block for it.
        /// The target block is the one named by ElementID, or the block at the caret when ElementID
        /// is 0.
        /// </summary>
        private BookmarkObject AddBookmark(Bookmark mark)
        {
            int elementId;
            Block element;
            if (mark.BookmarkObject.ElementID != 0)
            {
                elementId = mark.BookmarkObject.ElementID;
                element = Extentions.GetBlockById(innerRch, elementId);
            }
            else
            {
                elementId = Extentions.CurrentObjectID(innerRch.Selection.Start, null);
                element = Extentions.GetBlockById(innerRch, elementId);
            }
            // Stored IDs come from ++BookmarkIdcounter and so start at 1. An ID of 0, or a record
            // from another document, finds nothing, and a new record is made.
            BookmarkObject bookmark = Bookmarks.FirstOrDefault(x => x.ID == mark.BookmarkObject.ID && x.BookID == innerPedDoc.DocumentID);
            if (bookmark == null)
            {
                bookmark = new BookmarkObject();
                bookmark.ID = ++BookmarkIdcounter;
                mark.BookmarkObject.BookID = innerPedDoc.DocumentID;
                Bookmarks.Add(bookmark);
            }
            bookmark.ElementID = elementId;
            bookmark.BookmarkType = mark.BookmarkObject.BookmarkType;
            bookmark.BookID = innerPedDoc.DocumentID;
            bookmark.Value = mark.BookmarkObject.Value;
            // mark now points at the stored instance, and the new block's Tag is that same object,
            // so RemoveBookmark and SaveBookmark can find the block by reference.
            mark.BookmarkObject = bookmark;
            Block bookmarkBlock = Bookmark.MakeDocumentBlock(FilesFolder, mark.BookmarkObject, innerPedDoc.GuessedLanguage());
            // The bookmark takes the alignment of the block it follows.
            bookmarkBlock.TextAlignment = Block.GetTextAlignment(element);
            bookmarkBlock.MouseLeftButtonDown += Bookmark_MouseLeftButtonDown;
            // Placement matches EnablesSrvice: appended to the containing table cell or list item,
            // else inserted right after the target block.
            if (element.Parent is TableCell)
                (element.Parent as TableCell).Blocks.Add(bookmarkBlock);
            else if (element.Parent is ListItem)
                (element.Parent as ListItem).Blocks.Add(bookmarkBlock);
            else
                innerRch.Document.Blocks.InsertAfter(element, bookmarkBlock);
            return bookmark;
        }

        private void Bookmark_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Only a double-click opens the bookmark editor; single clicks pass through.
                if (e.ClickCount == 2)
                {
                    BookmarkObject bookmark = null;
                    TextElement element = sender as TextElement;
                    // Climbs from the clicked element to the ancestor holding the Tag, which
                    // MakeDocumentBlock set on the VisualContent.
                    while (element.Tag == null)
                        element = element.Parent as TextElement;
                    if (element.Tag is BookmarkObject)
                    {
                        bookmark = (BookmarkObject)element.Tag;
                        // For audio bookmarks the section's first block is the MediaViewer
                        // container, whose file is closed before the editor opens. For text
                        // bookmarks the first block is a paragraph, and the cast gives null.
                        var container = (element as VisualContent).Blocks.FirstOrDefault() as BlockUIContainer;
                        if (container != null && container.Child != null)
                            (container.Child as MediaViewer).CloseFile();
                    }
                    BookmarkType type = BookmarkType.Text;
                    if (bookmark != null)
                        type = (BookmarkType)bookmark.BookmarkType;
                    string text = element is Run && (element as Run).Text != null ? (element as Run).Text : string.Empty;
                    // The editor window is non-modal; marking the event handled stops further
                    // processing of the click.
                    var window = new winBookmark(innerPedDoc.DocumentID, text, type, bookmark, FilesFolder);
                    window.Show();
                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The display block is found by reference to bookmark.BookmarkObject, so the argument must
        /// carry the same instance that AddBookmark stored.
        /// </summary>
        public void RemoveBookmark(Bookmark bookmark)
        {
            // The bookmark's own block, wherever the caret is.
            TextElement element = innerRch.GetTypedBlocks<BookmarkObject>().FirstOrDefault(x => x.Tag == bookmark.BookmarkObject);
            // The block leaves the screen even when the service is disabled; the stored record and
            // the audio file change only when it is enabled.
            if (element.Parent is TableCell)
                (element.Parent as TableCell).Blocks.Remove(element as Block);
            else if (element.Parent is ListItem)
                (element.Parent as ListItem).Blocks.Remove(element as Block);
            else
                innerRch.Document.Blocks.Remove(element as Block);
            if (!isEnabled)
            {
                ReadOnlyMessage();
                return;
            }
            // ID 0 means the bookmark was never stored, so there is no record to remove.
            if (bookmark.BookmarkObject.ID != 0)
                Bookmarks.Remove(Bookmarks.First(x => x.ID == bookmark.BookmarkObject.ID));
            // An audio bookmark's recording in the files folder is deleted with it. A delete
            // failure is ignored so Save still runs.
            if (bookmark.BookmarkType == BookmarkType.Audio)
            {
                try
                {
                    if (File.Exists(FilesFolder + "\\" + bookmark.BookmarkObject.Value))
                        File.Delete(FilesFolder + "\\" + bookmark.BookmarkObject.Value);
                }
                catch
                {
                }
            }
            Save();
        }

        /// <summary>
        /// Writes any audio data, then stores the record, shows its block and saves. Errors are
        /// shown to the user in a message box.
        /// </summary>
        public void SaveBookmark(Bookmark bookmark)
        {
            try
            {
                if (!isEnabled)
                {
                    ReadOnlyMessage();
                    return;
                }
                if (bookmark.BookmarkType == BookmarkType.Audio)
                {
                    // A new audio bookmark gets a unique name of the form "<guid>.wav"; an
                    // existing one keeps its name, so its recording is overwritten in place.
                    if (string.IsNullOrEmpty(bookmark.BookmarkObject.Value))
                    {
                        bookmark.BookmarkObject.Value = Guid.NewGuid().ToString();
                        if (bookmark.BookmarkObject.BookmarkType == (int)BookmarkType.Audio)
                            bookmark.BookmarkObject.Value += ".wav";
                    }
                    File.WriteAllBytes(FilesFolder + "\\" + bookmark.BookmarkObject.Value, bookmark.Bytes);
                }
                // ID 0 marks a bookmark not yet stored. An existing bookmark has its old block
                // removed first, so AddBookmark inserts the rebuilt block without leaving a
                // duplicate.
                if (bookmark.BookmarkObject.ID == 0)
                {
                    AddBookmark(bookmark);
                }
                else
                {
                    TextElement element = innerRch.GetTypedBlocks<BookmarkObject>().FirstOrDefault(x => x.Tag == bookmark.BookmarkObject);
                    if (element.Parent is TableCell)
                        (element.Parent as TableCell).Blocks.Remove(element as Block);
                    else if (element.Parent is ListItem)
                        (element.Parent as ListItem).Blocks.Remove(element as Block);
                    else
                        innerRch.Document.Blocks.Remove(element as Block);
                    AddBookmark(bookmark);
                }
                Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Replaces the answers stored for an exercise paragraph, or adds a new entry. It does not
        /// call Save, so the answers reach the file with the next Save, such as the one in
        /// SavePlace on unload.
        /// </summary>
        public void AddExercise(IEnumerable<string> answers, int objectID)
        {
            if (!isEnabled)
            {
                ReadOnlyMessage();
                return;
            }
            Exercise exercise = Exercises.FirstOrDefault(x => x.ElementID == objectID);
            if (exercise == null)
            {
                Exercises.Add(new Exercise { Answers = answers, ElementID = objectID });
                return;
            }
            exercise.Answers = answers;
        }

        /// <summary>
        /// Describes the selection as block IDs plus offsets from the start of each end's
        /// paragraph, the form EnablesSrvice replays. A selection from 5 symbols into block 12's
        /// paragraph to 3 symbols into block 14's gives StartID 12, StartIndex 5, EndID 14,
        /// EndIndex 3; it returns null when the selection is not in a paragraph or anything fails.
        /// </summary>
        private Highlight GetHighlight(string color = null)
        {
            try
            {
                if (innerRch.Selection.Start.Paragraph == null || innerRch.Selection.Start.Paragraph == null)
                    return null;
                var startObject = Extentions.ObjectOfCurentBlock(innerRch.Selection.Start, null) as ContentObject;
                var endObject = Extentions.ObjectOfCurentBlock(innerRch.Selection.End, null) as ContentObject;
                int startIndex = innerRch.Selection.Start.Paragraph.ContentStart.GetOffsetToPosition(innerRch.Selection.Start);
                int endIndex = innerRch.Selection.End.Paragraph.ContentStart.GetOffsetToPosition(innerRch.Selection.End);
                return new Highlight
                {
                    StartID = startObject.ID,
                    StartIndex = startIndex,
                    EndID = endObject.ID,
                    EndIndex = endIndex,
                    Color = color == null ? Settings.Default.HighlightDefaultBackground : color
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Nothing happens when the target is a TextBox. When the service is disabled, the
        /// selection is still painted, but nothing is recorded and no message is shown.
        /// </summary>
        public void AddHighlight(object ctrl, string color = null)
        {
            if (ctrl is TextBox)
                return;
            SolidColorBrush brush;
            if (isEnabled)
            {
                Highlight highlight = GetHighlight(color);
                if (highlight == null)
                    return;
                Highlights.Add(highlight);
                Save();
            }
            // The color string goes through BrushConverter, so a name like "Yellow" or a value
            // like "#FFFF00" both work; a null color uses the default setting.
            if (color == null)
                brush = (SolidColorBrush)new BrushConverter().ConvertFromString(Settings.Default.HighlightDefaultBackground);
            else
                brush = (SolidColorBrush)new BrushConverter().ConvertFromString(color);
            innerRch.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, brush);
        }

        /// <summary>
        /// Records the removal as a new ToRemove entry instead of deleting earlier ones, so replay
        /// applies highlights and removals in the order they happened.
        /// </summary>
        public void RemoveHighlight(object ctrl)
        {
            if (ctrl is TextBox)
                return;
            if (!isEnabled)
            {
                ReadOnlyMessage();
                return;
            }
            Highlight highlight = GetHighlight(null);
            if (highlight == null)
                return;
            highlight.ToRemove = true;
            Highlights.Add(highlight);
            Save();
            innerRch.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, null);
        }

        /// <summary>
        /// Shows the localized FolderIsReadOnly message when an edit cannot be stored because the
        /// service is disabled.
        /// </summary>
        private void ReadOnlyMessage()
        {
            MessageBox.Show(Resources.FolderIsReadOnly);
        }
    }
}
