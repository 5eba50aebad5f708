/*
 * Models an exercise whose text holds answer gaps marked by "--". Setting TextContent splits that
 * text into Parts. GetHtml and GetBlock render Parts as HTML paragraphs or as a WPF paragraph with
 * text boxes. GetBytes writes a two-character type tag, a length that is back-filled afterwards,
 * the ID, the base object's bytes and the Answer. SetFromBytes reads an ID, a string and a 64-bit
 * length, then that many bytes for the base object, then the Answer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace PedDocumentLib
{
    public class ContentExercise : ContentObject
    {

        /// <summary>
        /// Text pieces and "--" gap markers as separate entries, in text order; when null, GetHtml
        /// and GetBlock fall back to the whole text.
        /// </summary>
        public string[] Parts;

        public string Answer
        {
            get { return pAnswer; }
            set { pAnswer = value; }
        }

        private string pAnswer = "";


        public ContentExercise()
            : base()
        {
            ObjectType = ContentType.Exercise;
        }

        public ContentExercise(int InChapterID, int InPageNo, int InContainerID)
            : base(InChapterID, InPageNo, InContainerID)
        {


        }

        /// <summary>
        /// Returns false, leaving the base object unread, when the stored length is negative or
        /// larger than the bytes that remain.
        /// </summary>
        internal override bool SetFromBytes(byte[] buff)
        {

            BinaryReader r = new BinaryReader(new MemoryStream(buff));

            ID = r.ReadInt32();

            r.ReadString();
            Int64 BufferLength = r.ReadInt64();

            if (BufferLength < 0 || BufferLength > r.BaseStream.Length - r.BaseStream.Position)
            {
                return false;
            }

            byte[] MyContent = r.ReadBytes((int)BufferLength);

            base.SetFromBytes(MyContent);

            Answer = r.ReadString();
            // Assigning through this class's setter rebuilds Parts from the text that
            // base.SetFromBytes just loaded.
            TextContent = base.TextContent;

            return true;
        }


        /// <summary>
        /// Text is laid out right-to-left unless GuessLanguage sets Language to "en". Each
        /// paragraph takes the next value of the shared PEDDocument.TabIndex counter, so tab order
        /// follows the order of calls across all objects.
        /// </summary>
        internal override string GetHtml(string ImagePath = "")
        {
            string Direction = "rtl";
            GuessLanguage();
            if (Language.Equals("en", StringComparison.CurrentCultureIgnoreCase))
            {
                Direction = "ltr";
            }

            string Res = "";
            if (Parts != null)
            {
                int i = 0;

                foreach (string P in Parts)
                {
                    if (P == "--")
                    {
                        // Ids have the form ID.part_page; for example, ID 7, second part, page 3
                        // gives "7.1_3".
                        Res = Res + "<p OnFocus='OnGotFocus(this)'  class='question' id='" + ID + "." + i + "_" + PageNumber + "' TabIndex='" + PEDDocument.TabIndex++ + "'   dir='" + Direction + "'  ><span>--</span></p>";
                    }
                    else
                    {
                        Res = Res + "<p OnFocus='OnGotFocus(this)'  class='question' id='" + ID + "." + i + "_" + PageNumber + "' TabIndex='" + PEDDocument.TabIndex++ + "'   dir='" + Direction + "'  >" + System.Net.WebUtility.HtmlEncode(P) + "</p>";
                    }

                    i++;
                }
            }
            else
            {
                // Without Parts the whole text becomes a single paragraph with the id ID_page and
                // no question class.
                return "<p OnFocus='OnGotFocus(this)'   id='" + ID + "_" + PageNumber + "' TabIndex='" + PEDDocument.TabIndex++ + "'   dir='" + Direction + "'  >" + System.Net.WebUtility.HtmlEncode(TextContent) + "</p>";
            }
            return Res;

        }
        /// <summary>
        /// One paragraph: the text parts as runs, and an answer box (a TextBox) for each "--" part,
        /// in order.
        /// </summary>
        internal override System.Windows.Documents.Block GetBlock()
        {
            // With no split parts, the base block is used unchanged.
            if (Parts == null)
            {
                return base.GetBlock();
            }
            System.Windows.Documents.Paragraph NewPara = new System.Windows.Documents.Paragraph();
            foreach (string P in Parts)
            {
                if (P == "--")
                {
                    NewPara.Inlines.Add(new System.Windows.Documents.InlineUIContainer(new System.Windows.Controls.TextBox { MinWidth = 100 }));
                }
                else
                {
                    NewPara.Inlines.Add(new System.Windows.Documents.Run(P));
                }
            }
            return NewPara;
        }
        public override string TextContent
        {
            get { return base.TextContent; }
            set
            {
                base.TextContent = value;

                List<string> R = new List<string>();

                // Gaps become a single '~', so a '~' already in the text is also treated as a gap.
                string MyValue = value.Replace("--", "~");

                int i = -1;
                int LastPointer = 0;

                do
                {
                    // When no '~' is left, IndexOf gives -1 and i falls to LastPointer - 1, which
                    // sends the loop to the else branch. For example, "a--b" becomes "a~b" and
                    // yields ["a", "--", "b"].
                    i = LastPointer + (MyValue.Substring(LastPointer).IndexOf('~'));
                    // Stops when the text ends in a gap, so no empty trailing part is added; "a--"
                    // yields ["a", "--"], and an empty string yields no parts.
                    if (LastPointer >= MyValue.Length) break;
                    if (i >= 0 && i >= LastPointer)
                    {
                        string p = MyValue.Substring(LastPointer, i - LastPointer);
                        // Adjacent gaps produce consecutive "--" entries with no empty text
                        // between them.
                        if (p != "") R.Add(p);


                        R.Add("--");
                        LastPointer = i + 1;
                    }
                    else
                    {
                        R.Add(MyValue.Substring(LastPointer));
                        break;
                    }
                } while (i >= -1);

                Parts = R.ToArray();
            }
        }
        internal override byte[] GetBytes()
        {
            MemoryStream MemStr = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(MemStr);
            // Keeps the first two letters of the type name, for example "Ex" for Exercise.
            string ClassName = ObjectType.ToString().Substring(0, 2);
            Int64 Size = 0;
            wr.Write(ClassName);
            long Pointer = MemStr.Position;
            // Placeholder for the length; it is overwritten once the rest has been written.
            wr.Write(Size);
            wr.Write(ID);
            wr.Write(base.GetBytes());
            wr.Write(Answer);
            Size = MemStr.Position;
            MemStr.Seek(Pointer, SeekOrigin.Begin);
            // Subtracts the 8 bytes of the Int64 placeholder so Size counts only what follows it.
            // For example, "Ex" takes 3 bytes as a length-prefixed string, so Pointer is 3; if the
            // stream ends at 40, Size is 40 - 11 = 29.
            Size = Size - (Pointer + 8);
            wr.Write(Size);

            // Moves the writer back to the end after the back-fill; ToArray returns the whole
            // stream either way.
            wr.Seek(0, SeekOrigin.End);

            wr.Flush();
            return MemStr.ToArray();
        }

    }
}
