/*
 * Models a separation marker that carries a separation index on top of the base content object.
 * Setting the index raises a property-change notification. For original-page-number objects it
 * renders a page-break paragraph as HTML. It reads and writes a binary record that wraps the base
 * object's bytes behind a length field.
 */
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;

namespace PedDocumentLib
{
    public class ContentDocumentSeperation : ContentObject, INotifyPropertyChanged
    {
        private int pSeperationIndex;

        public event PropertyChangedEventHandler PropertyChanged;

        internal override string GetHtml(string ImagePath = "")
        {
            if (this.ObjectType == ContentObject.ContentType.OriginalPageNumber)
            {
                // The id has the form page{index}_{page} and the shared PEDDocument.TabIndex
                // counter gives each element the next tab stop. For example, index 4 on page 12
                // gives id page4_12 and the visible text *4*.
                return "<hr border-width='4' /><p OnFocus='OnGotFocus(this)' class='pagebreak'  id='page" + this.SeperationIndex.ToString() + "_" + this.PageNumber.ToString() + "' TabIndex='" + PEDDocument.TabIndex++.ToString() + "'    >*" + this.SeperationIndex.ToString() + "*</p>";
            }
            else
            {
                return base.GetHtml(ImagePath);
            }
        }

        public new int SeperationIndex
        {
            get { return pSeperationIndex; }
            set
            {
                pSeperationIndex = value;
                // The event fires on every assignment, even when the new value equals the old one.
                if (PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs("SeperationIndex"));
                }
            }
        }

        internal override bool SetFromBytes(byte[] buff)
        {
            // Reads the ID, skips a string, then passes exactly Len following bytes to the base
            // class before reading the trailing index.
            BinaryReader r = new BinaryReader(new MemoryStream(buff));
            this.ID = r.ReadInt32();
            r.ReadString();
            long Len = r.ReadInt64();
            byte[] bufferByte = r.ReadBytes((int)Len);
            base.SetFromBytes(bufferByte);
            this.SeperationIndex = r.ReadInt32();
            return true;
        }

        internal override byte[] GetBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            string s = this.ObjectType.ToString().Substring(0, 2);
            long size = 0;
            w.Write(s);
            // MyPos marks the start of the 8-byte size placeholder, which is overwritten once the
            // body length is known. With a two-character tag (3 bytes with its length prefix),
            // MyPos is 3. With N base bytes the stream ends at 19+N, so the stored size is 8+N:
            // the ID, the base bytes and the index.
            int MyPos = (int)ms.Position;
            w.Write(size);
            w.Write(this.ID);
            w.Write(base.GetBytes());
            w.Write(this.SeperationIndex);
            size = ms.Position;
            ms.Seek(MyPos, SeekOrigin.Begin);
            size = size - MyPos - 8;
            w.Write(size);
            w.Seek(0, SeekOrigin.End);
            w.Flush();

            return ms.ToArray();
        }

    }
}
