/*
 * Represents a table as column captions plus rows of cell content objects, and converts it to a
 * binary record, a WPF flow-document table or an HTML table. GetBytes writes a two-character type
 * tag and a placeholder 64-bit length, then the body, and finally seeks back to fill in the
 * length. SetFromBytes reads the body back, checking each count and length against the bytes that
 * remain before it allocates anything. Replacing ColumnsDescription, Rows or HTML raises
 * PropertyChanged; adding or removing items in the existing collections does not raise it from
 * this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace PedDocumentLib
{
    public class ContentTable : ContentObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing list for ColumnsDescription; the binary format stores one string per entry, so
        /// its Count is the column count.
        /// </summary>
        List<string> pColDescription = new List<string>();
        /// <summary>
        /// Backing store for Rows; each inner collection is one row of cells, and rows may hold
        /// different numbers of cells.
        /// </summary>
        ObservableCollection<ObservableCollection<ContentObject>> pRows = new ObservableCollection<ObservableCollection<ContentObject>>();
        public List<string> ColumnsDescription
        {

            get { return pColDescription; }
            set
            {
                pColDescription = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ColumnsDescription"));
                }
            }
        }
        public ObservableCollection<ObservableCollection<ContentObject>> Rows
        {
            get { return pRows; }
            set
            {
                pRows = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Rows"));
                }
            }
        }
        public ContentTable()
        {
            ObjectType = ContentType.Table;
        }

        /// <summary>
        /// Builds a grid of empty paragraph cells; for 2 rows and 3 columns this gives three blank
        /// captions and two rows of three cells each. ID is set before the loops, so every cell is
        /// created with the table's ID as its third argument.
        /// </summary>
        public ContentTable(int InChapterID, int InPageNo, int InContainerID, int tableID, int NumberOfRows, int NumberOfCols)
        {
            ContainerID = InContainerID;
            ObjectAlaiment = Alignment.Right;
            Language = "he";
            ObjectType = ContentType.Table;
            ChapterID = InChapterID;
            PageNumber = InPageNo;
            ID = tableID;
            for (int c = 0; c < NumberOfCols; c++)
            {
                ColumnsDescription.Add("");
            }
            for (int r = 0; r < NumberOfRows; r++)
            {
                Rows.Add(new ObservableCollection<ContentObject>());
                for (int c = 0; c < NumberOfCols; c++)
                {
                    ContentObject p = new ContentObject(InChapterID, InPageNo, ID);
                    p.ObjectType = ContentType.Paragraph;
                    Rows[r].Add(p);
                }
            }
        }
        internal override bool SetFromBytes(byte[] buff)
        {
            MemoryStream ms = new MemoryStream(buff);
            BinaryReader r = new BinaryReader(ms);
            ID = r.ReadInt32();
            string description = r.ReadString();
            Int64 length = r.ReadInt64();
            // The length must fit within the bytes left in the buffer, so the cast to int below
            // cannot overflow and the read cannot come up short.
            if (length < 0 || length > ms.Length - ms.Position)
            {
                throw new InvalidDataException("Table content length is out of range.");
            }
            byte[] b = r.ReadBytes((int)length);
            base.SetFromBytes(b);
            int colNum = r.ReadInt32();
            // Each caption string needs at least one length-prefix byte, so a count larger than
            // the remaining bytes cannot be valid.
            if (colNum < 0 || colNum > ms.Length - ms.Position)
            {
                throw new InvalidDataException("Table column count is out of range.");
            }
            ColumnsDescription = new List<string>();
            for (int i = 0; i < colNum; i++)
            {
                ColumnsDescription.Add(r.ReadString());
            }
            int rowNum = r.ReadInt32();
            // Each row needs at least a 4-byte cell count, so the remaining bytes divided by four
            // bound the row count; 40 bytes left allows at most 10 rows.
            if (rowNum < 0 || rowNum > (ms.Length - ms.Position) / sizeof(int))
            {
                throw new InvalidDataException("Table row count is out of range.");
            }
            Rows = new ObservableCollection<ObservableCollection<ContentObject>>();
            for (int i = 0; i < rowNum; i++)
            {
                Rows.Add(new ObservableCollection<ContentObject>());
            }
            for (int i = 0; i < rowNum; i++)
            {
                int c = r.ReadInt32();
                if (c < 0 || c > ms.Length - ms.Position)
                {
                    throw new InvalidDataException("Table cell count is out of range.");
                }
                for (int j = 0; j < c; j++)
                {
                    // Cells are parsed straight from the same MemoryStream, which advances its
                    // position to the next row's cell count.
                    Rows[i].Add(ContentObject.CreateFromStream(ms, false));
                }
            }
            return true;
        }
        internal override byte[] GetBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // The tag is the first two characters of the enum name, so Table becomes "Ta".
            string st = ObjectType.ToString().Substring(0, 2);
            Int64 lengh = 0;
            w.Write(st);
            // Marks where the 8-byte length placeholder starts, so it can be overwritten once the
            // body size is known.
            long cur = ms.Position;
            w.Write(lengh);
            w.Write(ID);
            // The base object's bytes are written raw, with no length prefix added here.
            w.Write(base.GetBytes());
            w.Write(ColumnsDescription.Count());
            foreach (var item in ColumnsDescription)
            {
                w.Write(item);
            }
            w.Write(Rows.Count);
            foreach (var itemR in Rows)
            {
                w.Write(itemR.Count);
                foreach (var item in itemR)
                {
                    w.Write(item.GetBytes());
                }

            }
            // The length counts only the bytes after the length field. The tag "Ta" takes 3 bytes,
            // so cur is 3; if the stream ends at 103, the length is 103 − 11 = 92.
            lengh = ms.Position;
            lengh = lengh - (cur + 8);
            // Seeks back and overwrites the placeholder, then flushes so that ToArray includes
            // every write.
            ms.Seek(cur, SeekOrigin.Begin);
            w.Write(lengh);
            w.Flush();
            return ms.ToArray();
        }
        public override string ToString()
        {
            return "טבלה  " + this.TextContent;

        }
        /// <summary>
        /// Builds one row group with a row per entry in Rows; the block of each cell is cast to
        /// Paragraph and placed in its own TableCell.
        /// </summary>
        internal override Block GetBlock()
        {
            Table tbl = new Table();
            TableRowGroup rg = new TableRowGroup();
            tbl.TextAlignment = TextAlignment.Center;
            foreach (var tmprow in this.Rows)
            {
                TableRow tr = new TableRow();
                foreach (var tmpcol in tmprow)
                {
                    TableCell c = new TableCell();
                    Paragraph p = tmpcol.GetBlock() as Paragraph;
                    c.Blocks.Add(p);
                    tr.Cells.Add(c);
                }
                rg.Rows.Add(tr);
            }
            tbl.RowGroups.Add(rg);
            return tbl;

        }
        internal override string GetHtml(string ImagePath = "")
        {
            string HTML = "";
            // Direction defaults to right-to-left and becomes left-to-right only when
            // GuessLanguage sets the language to "en".
            string textalign = "rtl";
            this.GuessLanguage();
            if (this.Language.Equals("en", StringComparison.CurrentCultureIgnoreCase))
            {
                textalign = "ltr";
            }
            HTML = "<table width=\"100%\" border=\"2\" dir=\"" + textalign + "\">";
            foreach (var row in this.Rows)
            {
                HTML += "<TR>";
                foreach (var cell in row)
                {
                    HTML = HTML + "<TD>" + cell.GetHtml(ImagePath) + "</TD>";
                }
                HTML += "</TR>";
            }
            HTML += "</Table>";
            return HTML;
        }
        /// <summary>
        /// The getter rebuilds the HTML on every read; the setter ignores the assigned value and
        /// only raises change notification so that bindings re-read the getter.
        /// </summary>
        public string HTML
        {
            get { return this.GetHtml(); }
            set { if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs("HTML")); } }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }

}
