/*
 * Models one content item of a document, such as a paragraph, heading, page or chapter separation,
 * table or image, whose property setters each raise PropertyChanged. GetBytes writes a record made
 * of a two-letter tag taken from the ObjectType name, an Int64 body length and then the fields.
 * CreateFromStream reads that tag and length and passes the body to the matching subclass's
 * SetFromBytes. GetBlock and GetHtml render an item for WPF or HTML. FromOpenXmlCompositeElement
 * turns a Word body element into items, mapping style IDs through the static PosibleStyles table
 * and using separateString to cut text at *number* page markers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Wordprocessing;
using Blip = DocumentFormat.OpenXml.Drawing.Blip;

namespace PedDocumentLib
{
   
    
    /// <summary>
    /// this class represent a digital object for a document
    /// </summary>
    public class ContentObject 
    {
        /// <summary>
        /// Imports the GDI DeleteObject function, which frees a GDI handle such as one returned for
        /// an HBITMAP and returns false if the handle is not valid.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

         /// <summary>
         /// Holds a free HTML string for the item. GetBytes does not write it, SetFromBytes does
         /// not read it and Clone does not copy it, so it is lost on a round trip or a copy.
         /// </summary>
         public string HTML
        {
            get
            {
                return pHTML;
            }
            set
            {
                pHTML = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HTML"));
                }

            }
        }
        /// <summary>
        /// the ID of the Content item
        /// </summary>
        public int ID
        {
            get
            {
                return pID;
            }
            set
            {
                pID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ID"));
                }

            }
        }
       /// <summary>
       /// the container of the content item
        /// </summary>
        public int ContainerID
        {
            get 
            {
                return pContainerID;
            }
            set
            {
                pContainerID = value;
                if (PropertyChanged != null)
                {
                    // The event name here has a space ("Container ID") and differs from the
                    // property name, so a listener must compare against this exact string.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Container ID"));
                }
            }
        }
        /// <summary>
        /// the indext of this content item in the container collection
        /// </summary>
        internal int ContainedID
        {
            get
            {
                return pContainedID;
            }
            set
            {
                pContainedID = value;
                if (PropertyChanged != null)
                {
                    // The event name here is "Contained ID", with a space, not the property name.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Contained ID"));
                }
            }
        }
        /// <summary>
        /// the language of the text of this item
        /// </summary>
        public string Language
        {
            get
            {
                return pLanguage;
            }
            set
            {
                pLanguage = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Language"));
                }
            }
        }

        /// <summary>
        /// enum for aligment of the text content in the item
        /// </summary>
        public enum Alignment
        {
            /// <summary>
            /// These members are stored as their int values by GetBytes, so reordering them changes
            /// the meaning of records that were already saved.
            /// </summary>
            Right, Left, Center, BlockJustify
        };
        /// <summary>
        /// the ailgment of the text in the item
        /// </summary>
        public Alignment ObjectAlaiment
        {
            get
            {
                return pObjectAlaiment;
            }
            set
            {
                pObjectAlaiment = value;
                if (PropertyChanged != null)
                {
                    // The event name here is "Object Alaiment", with a space, not the property
                    // name.
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Object Alaiment"));
                }
            }
        }
       /// <summary>
       /// if the text in the item is a Heading of one of the 6 heading levels 
        /// </summary>
        public int HeadingLevel
        {
            get
            {
                return pHeadingLevel;
            }
            set
            {

                // Only values from -6 to 6 are accepted. Anything else throws before the field or
                // ObjectType is touched.
                if (value > -7 && value < 7)
                {
                    pHeadingLevel = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
                // Setting the level also overwrites ObjectType: 0 gives Paragraph and any other
                // accepted value, negatives included, gives Heading. For this reason, any code
                // that sets both properties sets HeadingLevel first, so that the type it wants
                // wins.
                if (value == 0)
                {
                    this.ObjectType = ContentType.Paragraph;
                }
                else
                {
                    ObjectType = ContentType.Heading;
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Heading Level"));
                }
            }
        }
        /// <summary>
        /// the text in the item
        /// </summary>
        public virtual string TextContent
        {
            get
            {

                return pTextContent;
            }
            set
            {
                this.pTextContent = value;
                // Each assignment re-guesses Language from the new text. A Language value set
                // earlier is replaced, and listeners also see a "Language" event before the "Text
                // Content" event.
                GuessLanguage();

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Text Content"));
                }
            }
        }

        /// <summary>
        /// Returns TextContent with vowel marks added through MyNakdan, creating that instance
        /// first if the public field has been set to null. Any exception, from the service or from
        /// null text, falls back to the plain text.
        /// </summary>
        public string TextWithNikud
        {
            get
            {
                try
                {
                    if (MyNakdan == null)
                    {
                        MyNakdan = new NakdanAPI.NakdanAPI();
                    }
                    return MyNakdan.GetNikud(TextContent);
                }
                catch
                {
                    return TextContent;
                }
            }

        }
        /// <summary>
        /// Sets Language from the characters of TextContent. The whole text is checked for Arabic
        /// first, so mixed Arabic and Latin text gives "ar". Text with only Latin letters among
        /// non-Arabic characters gives "en", for example "abc" plus any Hebrew. Empty text gives
        /// "he".
        /// </summary>
        public  void GuessLanguage()
        {
            try
            {
                char[] MyTextChars = TextContent.ToCharArray();
                foreach (char c in MyTextChars)
                {
                    if (c >= 1575 && c <= 1609)//arabic characters
                    {
                        this.Language = "ar";
                        return;
                    }
                }
                // Only ASCII A–Z and a–z count as Latin here. Accented Latin letters and digits
                // leave the result at "he".
                int i = 0;
                foreach (char c in MyTextChars)
                {
                    i = c;
                    if (i >= 65 && i <= 90 || i >= 97 && i <= 122)//latin characters 065 - 090 big caps  0097 - 122 small lettrs
                    {
                        this.Language = "en";
                        return;
                    }
                }
                this.Language = "he";
            }
            catch
            {
                // Null TextContent makes ToCharArray throw, and that case ends here with "he".
                this.Language = "he";
            }
        }
        /// <summary>
        /// test if the gived text is contained in the item without aggarding to nikud chraters
        /// </summary>
        /// <param name="TextToSearch"></param>
        /// <returns></returns>
        public bool TextContain(string TextToSearch)
        {
            // Drops every character in the range 1456 to 1476 (the nikud marks) from the item's
            // text before matching. The search string is not stripped, so a search string that
            // carries such marks will not match.
            List<char> tmplist = new List<char>();
            foreach (char ss in TextContent.ToCharArray())
            {
                if (ss < 1456 || ss >= 1477)
                {
                    tmplist.Add(ss);
                }
            }
            string TmpText = new string(tmplist.ToArray());

            // The comparison ignores case through ToLower with the current culture. An empty
            // search string always matches, and null TextContent or a null search string throws.
            return TmpText.ToLower().Contains(TextToSearch.ToLower());
        }
        /// <summary>
        /// Reports whether firstText occurs in secoundText once the nikud range has been removed
        /// from secoundText only. The test is case-sensitive and does not strip firstText.
        /// </summary>
        public static bool compareWithPunctuation(string firstText, string secoundText)
        {
            List<char> tmplist = new List<char>();
            foreach (char ss in secoundText)
            {
                if (ss < 1456 || ss >= 1477)//skip all nikud charcters
                {
                    tmplist.Add(ss);
                }
            }
            string TmpText = new string(tmplist.ToArray());

            return TmpText.Contains(firstText);


        }


        private int pID;
        private int pContainerID;
        private int pContainedID;
        /// <summary>
        /// New items default to right alignment and Paragraph type, with heading level 0, matching
        /// the Hebrew default language set below.
        /// </summary>
        private Alignment pObjectAlaiment = Alignment.Right;
        private int pHeadingLevel = 0;
        private ContentType pObjectType = ContentType.Paragraph;
        private int pBookmarkID;
        private int pPageNumber = 0;
        private int pHeaderID = 0;
        private int pChapterID = 0;
        private int pEditorRemarkID = 0;
        private int pTeacherRemarkID = 0;
        private bool pIsBold;
        private bool pIsUnderline;
        private String pHTML = "";
        /// <summary>
        /// Each item creates its own NakdanAPI instance when it is constructed, and TextWithNikud
        /// reuses it.
        /// </summary>
        public NakdanAPI.NakdanAPI MyNakdan = new NakdanAPI.NakdanAPI();

        /// <summary>
        /// Raised by every property setter with a display name, which for several properties
        /// differs from the property name.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// describe the type of the content in the item
        /// </summary>
        public enum ContentType
        {
           
            /// <summary>
            /// GetBytes uses the first two letters of each name as the record tag, and
            /// CreateFromStream switches on those tags. The int values are stored too. Renaming or
            /// reordering members, or adding one whose first two letters match an existing name,
            /// changes how saved records load.
            /// </summary>
            Paragraph, Heading, Image, Table, List, NumberList, OriginalPageNumber, BrailPageNumber, ChapterBrake, EditorRemark, TeacherRemark, StudentRemark, Footnote, Endnote, Exercise,UnitBreak,Pimage
        };
        /// <summary>
        /// describe the content type of this item
        /// </summary>
        public virtual ContentType ObjectType
        {
            get
            {
                return pObjectType;
            }
            set
            {
                pObjectType = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Object Type"));
                }
            }

        }
        private string pLanguage = "he";
        private string pTextContent = "";

        
        private string pLinkContent = "";

        /// <summary>
        /// if the item is an hyperlink this is the target adress
        /// </summary>
        public string LinkContent
        {
            get
            {
                return pLinkContent;
            }
            set
            {
                pLinkContent = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("LinkContent"));
                }
            }
        }
        /// <summary>
        /// if this item is a bookmark this is its bookmark ID th content will be set to bookmark_ID
        /// </summary>
        public int BookmarkID
        {
            get
            {
                return pBookmarkID;
            }
            set
            {
                pBookmarkID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("BookmarkID"));
                }
            }
        }
        /// <summary>
        /// the page number of this item
        /// </summary>
        public int PageNumber
        {
            get
            {
                return pPageNumber;
            }
            set
            {
                pPageNumber = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("PageNumber"));
                }
            }
        }
        /// <summary>
        /// the header id of this item
        /// </summary>
        public int HeaderID
        {
            get
            {
                return pHeaderID;
            }
            set
            {
                pHeaderID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("HeaderID"));
                }
            }
        }
        /// <summary>
        /// this is the chaprter ID of the chapter this item blongs to
        /// </summary>
        public int ChapterID
        {
            get
            {
                return pChapterID;
            }
            set
            {
                pChapterID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("ChapterID"));
                }
            }
        }
        /// <summary>
        /// the editor remark id of the item
        /// </summary>
        public int EditorRemarkID
        {
            get
            {
                return pEditorRemarkID;
            }
            set
            {
                pEditorRemarkID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("EditorRemarkID"));
                }
            }
        }
        /// <summary>
        /// the teacher remark id of the item
        /// </summary>
        public int TeacherRemarkID
        {
            get
            {
                return pTeacherRemarkID;
            }
            set
            {
                pTeacherRemarkID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("TeacherRemarkID"));
                }
            }
        }

        /// <summary>
        /// is the text content active formated th this style.
        /// </summary>
        public bool IsBold
        {
            get
            {
                return pIsBold;
            }
            set
            {
                pIsBold = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsBold"));
                }

            }
        }
        /// <summary>
        /// is the text content active formated th this style.
        /// </summary>
        public bool IsUnderline
        {
            get
            {
                return pIsUnderline;
            }
            set
            {
                pIsUnderline = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsUnderline"));
                }
            }
        }

        Dictionary<String, String> UsedStyles = new Dictionary<String, String>();
        /// <summary>
        /// how heading a styles are enum befor will be parsing
        /// </summary>
        public enum StyleType { Heading1, Heading2, Image, chapter, unit, Other ,TOC};
        /// <summary>
        /// all possable styles ID validate
        /// </summary>
        public static Dictionary<String, StyleType> PosibleStyles = new Dictionary<string, StyleType>();

        Dictionary<String, StyleType> MyStyles = new Dictionary<string, StyleType>();




        /// <summary>
        /// The static PosibleStyles table is filled only here, on the first parameterless
        /// construction while the table is still empty. Keys are Word paragraph style IDs, compared
        /// case-sensitively, so "unit" and "Unit" are both listed. Adding a key twice makes Add
        /// throw out of this constructor. The other constructor does not fill the table.
        /// </summary>
        public ContentObject()
        {
            if (ContentObject.PosibleStyles.Count == 0)
            {
                PosibleStyles.Add("Heading1", StyleType.Heading1);
                PosibleStyles.Add("Heading14", StyleType.Heading1);

                PosibleStyles.Add("1", StyleType.Heading1);
                PosibleStyles.Add("11", StyleType.Heading1);
                PosibleStyles.Add("aa", StyleType.Heading1);
                PosibleStyles.Add("a", StyleType.Heading1);
                PosibleStyles.Add("Heading2", StyleType.Heading2);
                PosibleStyles.Add("2", StyleType.Heading2);
                PosibleStyles.Add("Heading21", StyleType.Heading2);
                PosibleStyles.Add("Heading16", StyleType.Heading1);
                PosibleStyles.Add("110", StyleType.Heading1);
                PosibleStyles.Add("a3", StyleType.Other);
                PosibleStyles.Add("a5", StyleType.Heading1);
                PosibleStyles.Add("Heading3", StyleType.Heading2);
                PosibleStyles.Add("ab", StyleType.Heading2);
                PosibleStyles.Add("Heading4", StyleType.Heading2);
                PosibleStyles.Add("Heading13", StyleType.Heading2);
                PosibleStyles.Add("21", StyleType.Heading2);

                PosibleStyles.Add("Style1", StyleType.Other);
                PosibleStyles.Add("3", StyleType.Other);
                PosibleStyles.Add("4", StyleType.Other);
                PosibleStyles.Add("ListParagraph", StyleType.Other);
                PosibleStyles.Add("a8", StyleType.Other);
                PosibleStyles.Add("Subtitle", StyleType.Heading2);
                PosibleStyles.Add("a4", StyleType.Heading1);

                PosibleStyles.Add("ToPic", StyleType.Image);

                PosibleStyles.Add("Title-Red", StyleType.Heading1);
                PosibleStyles.Add("Title-bold", StyleType.Heading2);
                PosibleStyles.Add("chapter", StyleType.chapter);

                PosibleStyles.Add("unit", StyleType.unit);
                PosibleStyles.Add("Unit", StyleType.unit);
                PosibleStyles.Add("StyleHeading1LatinArialComplexArial14ptNotBold", StyleType.Heading1);

                PosibleStyles.Add("TOC1", StyleType.TOC);
            }
        }
        /// <summary>
        /// Create a new ContentObject from a stream.Factory to most of the suplass, if the object didnot loaded it will be skipped 
        /// </summary>
        /// <param name="InStrm"></param>
        /// <param name="DoNotLoad"></param>
        /// <returns></returns>
        internal static ContentObject CreateFromStream(System.IO.Stream InStrm,bool DoNotLoad )
        {
            // Reads one record: a length-prefixed type tag, an Int64 body length and then the
            // body. The stream must be positioned at the start of a record, and after the call it
            // sits at the start of the next one.
            try
            {
                // The reader is not disposed, since disposing it would also close InStrm.
                System.IO.BinaryReader rdr = new System.IO.BinaryReader(InStrm);
                String type = rdr.ReadString();
                Int64 size = rdr.ReadInt64();
                // When skipping, Seek needs a seekable stream, and null is returned. A null result
                // therefore means either a skipped record or a failed read.
                if (DoNotLoad)
                {
                    InStrm.Seek(size, System.IO.SeekOrigin.Current);
                    return null;
                }
                // The body length comes from the record itself, so the buffer is allocated to
                // exactly that size before the body is read into it.
                byte[] bufflocal = new byte[size];
                InStrm.Read(bufflocal, 0, bufflocal.Length);

                // Tags follow GetBytes: "Pi" for Pimage, "Li"/"Nu" for lists, "Im" for images,
                // "Ch"/"Or"/"Un" for chapter, original page and unit separations, "Ex" for
                // exercises and "Ta" for tables.
                switch (type)
                {
                    case "Pi":
                        ContentPageImage MyPageImage = new ContentPageImage();
                        MyPageImage.SetFromBytes(bufflocal);
                        return MyPageImage;
                    case "Li":
                    case "Nu":
                        ContentList MyList = new ContentList();
                        MyList.SetFromBytes(bufflocal);
                        return MyList;
                    case "Im":
                        ContentImage MyImage = new ContentImage();
                        MyImage.SetFromBytes(bufflocal);
                        return MyImage;
                    case "Ch":
                    case "Or":
                    case "Un":
                        ContentDocumentSeperation MyOriginalPageNumber = new ContentDocumentSeperation();
                        MyOriginalPageNumber.SetFromBytes(bufflocal);
                        return MyOriginalPageNumber;
                    case "Ex":
                        ContentExercise meContentExercise = new ContentExercise();
                        meContentExercise.SetFromBytes(bufflocal);
                        return meContentExercise;
                    case "Ta":
                        ContentTable MyTable = new ContentTable();
                        MyTable.SetFromBytes(bufflocal);
                        return MyTable;
                    // Every other tag, including "Pa" for paragraphs, "He" for headings, remarks
                    // and notes, loads as a plain ContentObject.
                    default:

                        ContentObject meCo = new ContentObject();
                        meCo.SetFromBytes(bufflocal);
                        return meCo;
                }
                
            }
            catch (Exception ex)
            {
                // Any failure, such as a truncated stream or a negative length, yields null. The
                // return value of SetFromBytes is not checked, so a partly read body still returns
                // an object.
                return null;
            }
        }
        /// <summary>
        /// Reads the fields in exactly the order GetBytes writes them. A change to either method
        /// must be made to both. Returns false on any exception, and fields read before the failure
        /// keep their new values.
        /// </summary>
        internal  virtual bool SetFromBytes(byte[] buff)
        {
            try
            {
                System.IO.BinaryReader rdr = new System.IO.BinaryReader(new System.IO.MemoryStream(buff));
                this.ID = rdr.ReadInt32();
                this.BookmarkID = rdr.ReadInt32();
                this.ChapterID = rdr.ReadInt32();
                this.ContainedID = rdr.ReadInt32();
                this.ContainerID = rdr.ReadInt32();
                this.EditorRemarkID = rdr.ReadInt32();
                this.HeaderID = rdr.ReadInt32();
                // HeadingLevel is read before ObjectType because its setter overwrites the type.
                // The stored type then wins. An out-of-range level throws and ends the read at
                // this point.
                this.HeadingLevel = rdr.ReadInt32();
                this.IsBold = rdr.ReadBoolean();
                this.IsUnderline = rdr.ReadBoolean();
                this.ObjectAlaiment = (Alignment)rdr.ReadInt32();
                this.ObjectType = (ContentType)rdr.ReadInt32();
                this.PageNumber = rdr.ReadInt32();
                this.TeacherRemarkID = rdr.ReadInt32();
                this.Language = rdr.ReadString();
                // The TextContent setter re-guesses Language, so the language read on the previous
                // line is replaced by one guessed from the text.
                this.TextContent = rdr.ReadString();
                this.LinkContent = rdr.ReadString();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Builds one record: the tag, an 8-byte length placeholder, then the fields. The
        /// placeholder is patched at the end. A null Language, TextContent or LinkContent makes
        /// BinaryWriter throw.
        /// </summary>
        internal virtual byte[] GetBytes()
        {
            System.IO.MemoryStream MyMem = new System.IO.MemoryStream();
            System.IO.BinaryWriter ResourceWriter = new System.IO.BinaryWriter(MyMem);


            // Tag example: Paragraph gives "Pa" and Pimage gives "Pi". Every ContentType name has
            // at least two letters, so Substring does not throw.
            string type = ObjectType.ToString().Substring(0, 2);
            Int64 sizValue = 0;
            ResourceWriter.Write(type);
            // The position of the length field is remembered so that it can be overwritten once
            // the body size is known.
            Int64 sizePos = MyMem.Position;
            ResourceWriter.Write(sizValue);




            ResourceWriter.Write(this.ID);
            ResourceWriter.Write(this.BookmarkID);
            ResourceWriter.Write(this.ChapterID);
            ResourceWriter.Write(this.ContainedID);
            ResourceWriter.Write(this.ContainerID);
            ResourceWriter.Write(this.EditorRemarkID);
            ResourceWriter.Write(this.HeaderID);
            ResourceWriter.Write(this.HeadingLevel);
            ResourceWriter.Write(this.IsBold);
            ResourceWriter.Write(this.IsUnderline);
            ResourceWriter.Write((int)this.ObjectAlaiment);
            ResourceWriter.Write((int)this.ObjectType);
            ResourceWriter.Write(this.PageNumber);
            ResourceWriter.Write(this.TeacherRemarkID);

            ResourceWriter.Write(this.Language);

           
            ResourceWriter.Write(this.TextContent);
            ResourceWriter.Write(this.LinkContent);
           

         
           // The length counts only the body after the 8-byte field. For example, tag "Pa" takes 3
           // bytes (a 1-byte prefix plus 2 characters), so sizePos is 3. If the stream ends at 80,
           // the length is 80 − (3 + 8) = 69. ToArray returns the whole buffer whatever the
           // current position.
           sizValue = MyMem.Position;
           sizValue -= sizePos + 8;
           MyMem.Seek(sizePos, System.IO.SeekOrigin.Begin);
           ResourceWriter.Write(sizValue);
           ResourceWriter.Flush();
           return MyMem.ToArray();
        }
       
        /// <summary>
        /// Does not run the parameterless constructor, so PosibleStyles is not filled here. The
        /// type is set through its field and raises no event. TextContent stays empty.
        /// </summary>
        public ContentObject(int InChapterID, int InPageNo, int InContainerID)
        {
            this.ContainerID = InContainerID;
            this.ObjectAlaiment = Alignment.Right;
            this.Language = "he";
            this.pObjectType = ContentType.Paragraph;
            this.ChapterID = InChapterID;
            this.PageNumber = InPageNo;

        }
       
        /// <summary>
        /// Builds a WPF paragraph that holds either a hyperlink or a single run of the item's text.
        /// </summary>
        internal virtual System.Windows.Documents.Block GetBlock()
        {
            System.Windows.Documents.Run NewRun = new System.Windows.Documents.Run();
            System.Windows.Documents.Paragraph NewPara = new System.Windows.Documents.Paragraph();
            // A non-empty LinkContent makes the whole paragraph a link, and formatting such as
            // IsBold is not applied in either branch.
            if (LinkContent != "")
            {
                NewPara.Inlines.Add(GetHyperlink());
                
            }
            else
            {



                NewRun.Text = TextContent;

                NewPara.Inlines.Add(NewRun);

            }
            return NewPara;
        }

        /// <summary>
        /// new Uri needs an absolute URI, so a relative or malformed LinkContent throws
        /// UriFormatException here.
        /// </summary>
        internal System.Windows.Documents.Hyperlink GetHyperlink()
        {
            return new System.Windows.Documents.Hyperlink(new System.Windows.Documents.Run(TextContent)) { NavigateUri = new Uri(LinkContent) };
           
        }

        /// <summary>
        /// Returns one HTML element for the item. Text and link are HTML-encoded. ImagePath is not
        /// used in this method.
        /// </summary>
        internal virtual string GetHtml(string ImagePath="")
        {
            string S = System.Net.WebUtility.HtmlEncode(TextContent);
            // The language is re-guessed from the current text on every call, which also raises a
            // "Language" event.
            this.GuessLanguage();
            string htmlStyles = "rtl";
            if (LinkContent != "")
            {
                // Link items return a bare anchor with no id, direction or tab index, and they do
                // not advance PEDDocument.TabIndex.
                return "<a  href='" + System.Net.WebUtility.HtmlEncode(LinkContent) + "'>" + S + "</a>";
            }
            else
            {
                // Any language other than "en" or "EN" is rendered right-to-left.
                if (Language == "en" || Language == "EN")
                {
                    htmlStyles = "ltr";
                }
                if (ObjectType == PedDocumentLib.ContentObject.ContentType.Heading)
                {
                    // The id joins ID and PageNumber, so ID 12 on page 3 gives id='12_3'. Each
                    // heading or paragraph takes the next value of the shared static
                    // PEDDocument.TabIndex, so the tab order follows the order of the GetHtml
                    // calls.
                    return "<h" + HeadingLevel.ToString() + " dir='" + htmlStyles + "'  OnFocus='OnGotFocus(this)'  id='" + this.ID.ToString() + "_" + this.PageNumber.ToString() + "' TabIndex='" + PEDDocument.TabIndex++ + "' >" + S + "</h" + HeadingLevel.ToString() + ">";
                }
                else
                {
                    return "<p OnFocus='OnGotFocus(this)'  id='" + this.ID.ToString() + "_" + this.PageNumber.ToString() + "' TabIndex='" + PEDDocument.TabIndex++ + "'   dir='" + htmlStyles + "'  >" + S + "</p>";
                }
            }
        }

        /// <summary>
        /// Copies this item's properties onto CopyItem, which the caller supplies; no new object is
        /// created. HTML is not copied. Each assignment raises PropertyChanged on CopyItem.
        /// </summary>
        public void Clone(ContentObject CopyItem)
        {
            CopyItem.BookmarkID = BookmarkID;
            CopyItem.ChapterID = ChapterID;
            CopyItem.ContainedID = ContainedID;
            CopyItem.ContainerID = ContainerID;
            CopyItem.EditorRemarkID = EditorRemarkID;
            CopyItem.HeaderID = HeaderID;
            // HeadingLevel is copied before ObjectType so that the copied type is not overwritten
            // by the level setter.
            CopyItem.HeadingLevel = HeadingLevel;
            CopyItem.ID = ID;
            CopyItem.IsBold = IsBold;
            CopyItem.IsUnderline = IsUnderline;
            CopyItem.Language = Language;
            CopyItem.LinkContent = LinkContent;
            CopyItem.ObjectAlaiment = ObjectAlaiment;
            CopyItem.ObjectType = ObjectType;
            CopyItem.PageNumber = PageNumber;
            CopyItem.TeacherRemarkID = TeacherRemarkID;
            // TextContent is assigned last, and its setter re-guesses Language on CopyItem,
            // replacing the language copied above.
            CopyItem.TextContent = TextContent;
            
        
        }
     
        /// <summary>
        /// Positive heading levels are checked first and have no space before the text, so level 2
        /// with text "Intro" gives " Heading 2Intro". Negative levels fall through to the other
        /// cases.
        /// </summary>
        public override string ToString()
        {
            if (HeadingLevel > 0)
            {
                return " Heading " + HeadingLevel.ToString() + this.TextContent;
            }
            else if (ObjectType == ContentType.Footnote)
            {
                return "Footnote " + this.TextContent;
            }
            else if (ObjectType == ContentType.Endnote)
            {
                return "Endnote " + this.TextContent;
            }
            return TextContent;
        }

        /// <summary>
        /// Returns the raw bytes of the image referenced by the paragraph's first DrawingML blip,
        /// through its r:embed relationship. Returns null when there is no blip, when the attribute
        /// or part cannot be resolved, or when fewer than 100 bytes are read.
        /// </summary>
        public static byte[] GetPartsBytes(Paragraph p, MainDocumentPart MyMainPart)
        {

            try
            {
             

                Blip blip = p.Descendants<Blip>().FirstOrDefault();
                if (blip == null) { return null; }
                var imgid = blip.GetAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships").Value;
                ImagePart mypart = (ImagePart)MyMainPart.GetPartById(imgid);
                var ms = new System.IO.MemoryStream();
                using (System.IO.Stream PartStream = mypart.GetStream())
                {
                    PartStream.CopyTo(ms);
                }
                // Fewer than 100 bytes are treated as an unreadable image. The throw goes to the
                // catch below and gives null.
                if (ms.Length < 100)
                {

                    throw new Exception("Unable to get stream of image");
                }
                return ms.ToArray();
                
            }
            catch
            {
                return null;
            }
           
        }
        /// <summary>
        /// Loads the paragraph's image as a BitmapImage, trying a DrawingML blip and then a VML
        /// imagedata element. Returns null when neither is present or when any step fails.
        /// </summary>
        public static BitmapImage GetBitmap(Paragraph p, MainDocumentPart MyMainPart)
        {
            BitmapImage MyBitmapImage = null;
            try
            {
                bool IsImg = false;
                bool IsShape = false;

                Blip blip = p.Descendants<Blip>().FirstOrDefault();
                ImageData imagedata = p.Descendants<ImageData>().FirstOrDefault();
                string id = "";
                if (imagedata != null)
                {
                    IsImg = true;
                }
                ImagePart mypart = null;
                if (blip != null)
                {
                    IsShape = true;
                }

                // When a paragraph holds both kinds, the blip is used.
                if (IsShape)
                {
                    id = blip.GetAttribute("embed", "http://schemas.openxmlformats.org/officeDocument/2006/relationships").Value;
                    mypart = (ImagePart)MyMainPart.GetPartById(id);
                }
                else if (IsImg)
                {
                    id = imagedata.RelationshipId.Value;
                    mypart = (ImagePart)MyMainPart.GetPartById(id);
                }

                

             
                // An empty id means neither element was found, and mypart is still null.
                if (id == "")
                {
                    return null;
                }

                // The bitmap reads the whole part while it is open (OnLoad), so the part's stream
                // is closed here.
                using (System.IO.Stream PartStream = mypart.GetStream())
                {
                    MyBitmapImage = new BitmapImage();
                    MyBitmapImage.BeginInit();
                    MyBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    MyBitmapImage.StreamSource = PartStream;
                    MyBitmapImage.EndInit();
                }
                return MyBitmapImage;
                
               
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Converts one Word body element into content items. Returns a one-item list for a table
        /// or an image, and otherwise the paragraph's text pieces and page markers. Returns an
        /// empty list for any element that is neither a table nor exactly a Paragraph, and null if
        /// an exception escapes. SN is set as ContainerID on images only.
        /// </summary>
        public static List<ContentObject> FromOpenXmlCompositeElement(OpenXmlCompositeElement MyChunk, MainDocumentPart MyMainPart, int SN)
        {
            List<ContentObject> MyResult = new List<ContentObject>();
            try
            {
                // Any TableCell anywhere inside the element makes the whole element a single table
                // item.
                if (MyChunk.Descendants<TableCell>().Count() != 0)
                {
                    ContentTable MyTable = new ContentTable();
                    MyTable.Rows = new ObservableCollection<ObservableCollection<ContentObject>>();
                    // Descendants is recursive, so rows of nested tables become rows of their own.
                    // Cells are taken only as direct children of each row, and a cell's InnerText
                    // flattens any nested table inside it into one string.
                    foreach (TableRow MyRow in MyChunk.Descendants<TableRow>())
                    {
                        MyTable.Rows.Add(new ObservableCollection<ContentObject>());
                        foreach (TableCell MyCell in MyRow.Elements<TableCell>())
                        {
                            
                            ContentObject MyCO = new ContentObject();
                            MyCO.TextContent = MyCell.InnerText;
                            MyCO.ObjectType = ContentType.Paragraph;

                            MyTable.Rows.Last().Add(MyCO);
                        }
                    }

                    MyTable.ObjectType = ContentType.Table;

                    MyResult = new List<ContentObject>();
                    MyResult.Add(MyTable);
                    return MyResult;
                }



                bool HasImage = false;
                ContentImage MyImage = new ContentImage();
                // The exact type is compared, so classes derived from Paragraph are not handled
                // and give an empty list.
                if (typeof(Paragraph) == MyChunk.GetType())
                {
                    // Image detection is a substring test on the element's XML, so paragraph text
                    // containing "image" or "img" also takes this path.
                    if (MyChunk.InnerXml.Contains("shape") || MyChunk.InnerXml.Contains("pict") || MyChunk.InnerXml.Contains("image") || MyChunk.InnerXml.Contains("Image") || MyChunk.InnerXml.Contains("img") || MyChunk.InnerXml.Contains("Img"))
                    {
                        // If ContentImage cannot read the paragraph, the exception below is caught
                        // at the end and the whole element yields null.
                        if (!MyImage.FromOpenXML(MyChunk as Paragraph, MyMainPart))
                        {
                            throw new Exception("invalid file format");
                        }
                        else
                        {
                            HasImage = true;
                        }

                    }


                    if (HasImage)
                    {
                        MyResult = new List<ContentObject>();
                        ContentImage NewImage = MyImage;
                        NewImage.ContainerID = SN;
                        // A one-pixel-high bitmap shows a blocking message box, but the image is
                        // still returned.
                        if (NewImage.Bitmap.PixelHeight == 1)
                        {
                            System.Windows.Forms.MessageBox.Show("invalid bitmap");
                        }
                        MyResult.Add(NewImage);
                        return MyResult;
                    }
                    string StyleID = "";
                    StyleType MyStyle = StyleType.Other;

                    if (MyChunk is Paragraph && (MyChunk as Paragraph).ParagraphProperties != null && (MyChunk as Paragraph).ParagraphProperties.ParagraphStyleId != null)
                    {
                        StyleID = (string)(MyChunk as Paragraph).ParagraphProperties.ParagraphStyleId.Val;

                    }
                    // A missing style or an ID not in PosibleStyles leaves the style as Other, and
                    // the text then becomes plain paragraphs.
                    if (StyleID != "" && ContentObject.PosibleStyles.ContainsKey(StyleID))
                    {
                        MyStyle = ContentObject.PosibleStyles[StyleID];
                    }



                    string ParagraphText = "";

                    // Descendants is recursive, so runs nested inside other elements, links
                    // included, are visited too. Only Run elements add text.
                    foreach (OpenXmlElement myItem in MyChunk.Descendants())
                    {
                        Run tmpRR = null;
                        if (myItem.GetType() == typeof(Run))
                        {
                            tmpRR = myItem as Run;
                            

                        }
                        else if (myItem.GetType() == typeof(Hyperlink))
                        {
                            StringBuilder url = new StringBuilder();
                            Hyperlink hyperlink = myItem as Hyperlink;
                            // A link to a place in the document has no relationship ID.
                            string hyperlinkRelationshipId = hyperlink.Id?.Value;
                            // With a null ID no relationship matches, and the null-conditional
                            // access gives null instead of throwing.
                            String entiretyOfHyperlink = MyMainPart.HyperlinkRelationships
                                    .SingleOrDefault(c => c.Id == hyperlinkRelationshipId)?.Uri.OriginalString;
                            // The link's runs are descendants too, and add their text as runs.
                            continue;
                     }
                        else
                        {
                            continue;
                        }
                        // Only the first Break and the first LastRenderedPageBreak child of each
                        // run are looked at.
                        LastRenderedPageBreak LastB =  tmpRR.GetFirstChild<LastRenderedPageBreak>();
                        Break Ba = tmpRR.GetFirstChild<Break>();
                        // Any w:br child counts, whatever its type. It adds an OriginalPageNumber
                        // marker with index -1, placed before all text pieces of the paragraph.
                        if (Ba != null)
                        {
                            ContentDocumentSeperation Original = new ContentDocumentSeperation();
                            Original.ObjectType = ContentType.OriginalPageNumber;
                            Original.SeperationIndex = -1;
                            MyResult.Add(Original);
                        }
                        // A rendered page break adds a marker with index -2.
                        if (LastB != null)
                        {
                            ContentDocumentSeperation Original = new ContentDocumentSeperation();
                            Original.ObjectType = ContentType.OriginalPageNumber;
                            Original.SeperationIndex = -2;
                            MyResult.Add(Original);
                        }
                        ParagraphText += tmpRR.InnerText;
                    }


                    // A paragraph without run text still returns the break markers collected
                    // above.
                    if (ParagraphText == "")
                    {
                        return MyResult;
                    }

                    // For example, "abc*35*def" splits into "abc", "*35" and "def".
                    string[] tmpSplits = ContentObject.separateString(ParagraphText);


                    foreach (string S in tmpSplits)
                    {
                        // Pieces that start with "*" become page markers, except in TOC-style
                        // paragraphs, where they stay text.
                        if (S.StartsWith("*") && MyStyle !=StyleType.TOC)
                        {
                            ContentDocumentSeperation Original = new ContentDocumentSeperation();
                            Original.ObjectType = ContentType.OriginalPageNumber;
                            int TmpOriginNumber = 0;
                            // The stars are removed before parsing, so "*35" gives 35. A piece
                            // that does not parse is dropped without any output.
                            if (int.TryParse(S.Replace("*", ""), out TmpOriginNumber))
                            {
                                Original.SeperationIndex = TmpOriginNumber;
                                Original.TextContent = "עמוד " + TmpOriginNumber.ToString() ;
                                MyResult.Add(Original);
                            }

                        }
                        else
                        {

                            ContentObject NewContent = new ContentObject();
                            NewContent.TextContent = S;

                            // The mapped style chooses what each text piece becomes. Other and TOC
                            // leave it a plain paragraph.
                            switch (MyStyle)
                            {
                                case StyleType.Heading1:
                                    NewContent.HeadingLevel = 1;
                                    NewContent.ObjectType = ContentType.Heading;
                                    break;
                                case StyleType.Heading2:
                                    NewContent.ObjectType = ContentType.Heading;
                                    NewContent.HeadingLevel = 2;
                                    break;
                                // Image-style text is kept as a paragraph wrapped in image marker
                                // text.
                                case StyleType.Image:
                                    NewContent.TextContent = "(image" + NewContent.TextContent + "}";
                                    break;
                                // A chapter-style paragraph returns at its first non-marker piece
                                // as a single ChapterBrake. Later pieces are dropped, and no
                                // paragraph is added for that piece.
                                case StyleType.chapter:
                                    ContentDocumentSeperation ParaToReturn = new ContentDocumentSeperation();
                                    ParaToReturn.ObjectType = ContentType.ChapterBrake;
                                    ParaToReturn.TextContent = NewContent.TextContent;
                                    MyResult.Add(ParaToReturn);
                                    return MyResult;
                                // A unit-style piece adds a UnitBreak and then, after the switch,
                                // a paragraph with the same text as well.
                                case StyleType.unit:
                                    ContentDocumentSeperation ParaToReturn2 = new ContentDocumentSeperation();
                                    ParaToReturn2.ObjectType = ContentType.UnitBreak;
                                    ParaToReturn2.TextContent = S;
                                    MyResult.Add(ParaToReturn2);

                                    break;
                                case StyleType.Other:
                                    break;
                                case StyleType.TOC:
                                    break;
                                default:
                                    break;
                            }
                            MyResult.Add(NewContent);
                        }
                    }
                }


                // Items keep the order in which their pieces appear, with break markers first.
                return MyResult;
            }
            catch (Exception ex)
            {
                // Errors, including the image failure above, return null rather than a partial
                // list.
                return null;
            }

        }

        /// <summary>
        /// Input that contains neither "*" nor "--" comes back as a one-element array holding the
        /// input.
        /// </summary>
        private string[] Splitparagraph(string InputText)
        {
            int i = 0;
            List<string> TmpResultString = new List<string>();

            if (!InputText.Contains("*") && !InputText.Contains("--"))
            {

                TmpResultString.Add(InputText);
            }
            else
            {
                foreach (char c in InputText.ToCharArray())
                {
                    i++;
                    if (c.ToString() == "*")
                    {
                        

                    }
                }
            }
            return TmpResultString.ToArray();
        }

        /// <summary>
        /// Cuts text into pieces where each page marker, a "*" followed by digits, becomes its own
        /// piece "*" plus the digits, without any closing star. A marker ends at a second "*", at
        /// any other character, or at the end of the text. Text without "*", including an empty
        /// string, returns as a single piece.
        /// </summary>
        public static string[] separateString(string InputText)
        {
            
            int start = 0;
            int end = 0;
            int i = 0;
            bool reset = false;
            bool  checkNumber = false;
            bool haveNumber = false;
            bool hasEndParen = false;
            string tmpString = "";
            List<string> result = new List<string>();

            // Text with no star needs no scan and is returned as it stands.
            if (!InputText.Contains("*"))
            {
                result.Add(InputText);
            }
            else
            {

                foreach (char c in InputText.ToCharArray())
                {
                    i++;
                    reset = false;
                    // An opening star records in end where the marker starts in tmpString. A star
                    // that comes while digits are being read is handled below as a closing star
                    // instead.
                    if (c.ToString() == "*" && !haveNumber)
                    {
                        end = tmpString.Count();
                        reset = false;
                        checkNumber = true;
                        int tmpCount = tmpString.Count();
                        tmpString += c.ToString();
                        if (tmpCount > 0)
                        {
                            // A "(" just before the star makes start the index of the character
                            // before the paren, so the paren can be removed with the marker. For
                            // "ab(*35)", start is 1.
                            if (tmpString[tmpCount - 1] == '(')
                            {
                                start = tmpCount -2;
                                hasEndParen = true;
                            }
                        }
                    }
                    else if (checkNumber)
                    {

                        // Regex \d also matches non-ASCII digits, which int.TryParse later
                        // rejects, so such markers are dropped.
                        if (System.Text.RegularExpressions.Regex.IsMatch(c.ToString(), @"^\d+$"))
                        {
                            haveNumber = true;
                            tmpString += c.ToString();
                        }
                        else
                        {

                            if (haveNumber)
                            {
                                // A closing star splits the text in two: "abc*35*" gives "abc" and
                                // "*35", and an empty text part is skipped. The closing star is
                                // not kept.
                                if (c.ToString() == "*")
                                {
                                    int length = tmpString.Count() - end;
                                    string tmpResult = tmpString.Substring(end, length);
                                    string tmpString2 = tmpString.Remove(end, length);
                                    if (tmpString2 != "")
                                    {
                                        result.Add(tmpString2);
                                    }
                                    result.Add(tmpResult);
                                    tmpString = "";

                                }
                                else if (hasEndParen)
                                {
                                    tmpString += c.ToString();//add the closing paren
                                    // With text before the paren, "ab(*35)" gives "ab" and "*35",
                                    // and the parentheses are dropped.
                                    if (start > 0)
                                    {
                                        int length = tmpString.Count() - start-1;
                                        string tmpResult = tmpString.Substring(start + 2, length- 2);
                                        string tmpString2 = tmpString.Remove(start+1, length);
                                        result.Add(tmpString2);
                                        result.Add(tmpResult);
                                        if ( c.ToString() == ")")
                                        {
                                            tmpString = "";
                                        }
                                        else
                                        {
                                            tmpString = c.ToString();//for the case andexample (text*35*
                                        }
                                    }
                                    else
                                    {
                                        // With nothing before the paren, "(*35)" gives just "*35".
                                        string tmpResult = tmpString.Substring(1, tmpString.Count() - 2);
                                        result.Add(tmpResult);
                                        if(c.ToString() == ")")
                                        {
                                            tmpString = "";
                                        }
                                        else
                                        {
                                            tmpString = c.ToString();//for the case andexample (35*text*
                                        }
                                    }
                                }
                                else if (end>0)
                                {
                                    // The marker ends at an ordinary character, so "abc*35 def"
                                    // gives "abc", "*35" and then " def", with the character
                                    // carried into the next piece.
                                    int length = tmpString.Count() - end;
                                    string tmpResult = tmpString.Substring(end, length);
                                    string tmpString2 = tmpString.Remove(end, length);
                                    tmpString = c.ToString();
                                    result.Add(tmpString2);//the Text
                                    result.Add(tmpResult);//the number

                                }
                                else
                                {
                                    // A marker at the very start, as in "*35 x", is emitted on its
                                    // own and the ending character starts the next piece.
                                    string tmpResult = tmpString.Substring(0, tmpString.Count());
                                    result.Add(tmpResult);//the number
                                    tmpString = c.ToString();    // text*35(otherText)text
                                }
                            }
                            else
                            {
                                tmpString += c.ToString();
                            }

                            // A star followed by a non-digit, as in "a*b", stays in the text,
                            // since the digit branch above only appends the character.
                            checkNumber = false;
                            haveNumber = false;
                            hasEndParen = false;
                        }
                    }
                    else
                    {
                        // Any character outside a marker cancels a pending marker state and is
                        // appended to the current text.
                        hasEndParen = false;
                        haveNumber = false;
                        checkNumber = false;
                        tmpString += c.ToString();
                          
                    }
                }
                // Flushes the remaining text, splitting off a marker that runs to the end, so
                // "text*35" gives "text" and "*35".
                if (tmpString != "")
                {
                   if(haveNumber)
                    {
                        int length = tmpString.Count() - end;
                        string tmpResult = tmpString.Substring(end, length);
                        string tmpResult2;
                        // A marker that follows a "(" at the end of the text also removes the
                        // paren from the text part.
                        if (hasEndParen)
                        {
                            int length2 = tmpString.Count() - start - 1;
                            tmpResult2 = tmpString.Remove(start + 1, length2);
                        }
                        else
                        {
                            tmpResult2 = tmpString.Remove(end, length);
                        }
                        if(tmpResult2 != "")
                        {
                            result.Add(tmpResult2);
                        }
                        
                        result.Add(tmpResult);
                    }
                    else
                    {
                        result.Add(tmpString);
                    }
                   
                }
            }


            return result.ToArray();
        }

        /// <summary>
        /// Returns one tab-separated line: text, page number, ID and type name, in that order.
        /// </summary>
        public string GetCSV()
        {
            return this.TextContent + "\t" + this.PageNumber.ToString() + "\t" + this.ID.ToString() + "\t" + this.ObjectType.ToString();
        }
    }
}
