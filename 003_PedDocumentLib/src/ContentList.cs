/*
 * Holds a bulleted or numbered list of content objects and renders it as HTML, as a WPF
 * flow-document List, or as a binary record that it can also read back. AddChild copies the list's
 * alignment, language and several IDs onto each child. GetBytes back-patches a size field once the
 * children are written. SetFromBytes loads the list's own fields before reading children from the
 * same stream, so each child gets the values just loaded.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace PedDocumentLib
{
    public class ContentList : ContentObject
    {
        public ObservableCollection<ContentObject> Childrens
        {
            get { return pChildrens; }
        }
        private ObservableCollection<ContentObject> pChildrens = new ObservableCollection<ContentObject>();

        public ContentList() { }
        public ContentList(int InChapterID, int InPageNo, int InContainerID)
        {
            ContainerID = InContainerID;
            ChapterID = InChapterID;
            PageNumber = InPageNo;
        }
        internal override string GetHtml(string ImagePath = "")
        {
            string h = "";

            // Only List and NumberList open a wrapper tag; for any other type the li items come
            // out unwrapped, and the closing switch below matches this.
            switch (ObjectType)
            {
                case PedDocumentLib.ContentObject.ContentType.List:
                    h += "<ul>";
                    break;
                case PedDocumentLib.ContentObject.ContentType.NumberList:
                    h += "<ol>";
                    break;
            }

            foreach (ContentObject l in Childrens)
                h += "<li>" + l.GetHtml(ImagePath) + "</li>";

            switch (ObjectType)
            {
                case PedDocumentLib.ContentObject.ContentType.List:
                    h += "</ul>";
                    break;
                case PedDocumentLib.ContentObject.ContentType.NumberList:
                    h += "</ol>";
                    break;
            }

            return h;
        }
        internal override System.Windows.Documents.Block GetBlock()
        {
            System.Windows.Documents.List NewList = new System.Windows.Documents.List();
            // Any other type keeps the List's default marker style.
            if (ObjectType == ContentType.NumberList)
            {
                NewList.MarkerStyle = System.Windows.TextMarkerStyle.Decimal;
            }
            foreach (ContentObject l in Childrens)
            {
                System.Windows.Documents.ListItem Item = new System.Windows.Documents.ListItem();
                Item.Blocks.Add(l.GetBlock());
                NewList.ListItems.Add(Item);
            }
            return NewList;
        }
        /// <summary>
        /// Copies the list's property values as they are at call time, so the list's own fields
        /// must be set before children are added.
        /// </summary>
        internal void AddChild(ContentObject co)
        {
            // A child that could not be read (null) throws, so the list, and the book, fail to load.
            co.ObjectAlaiment = this.ObjectAlaiment;
            co.Language = this.Language;
            // The child's container is this list's ID, not the list's own ContainerID.
            co.ContainerID = ID;
            co.HeaderID = HeaderID;
            co.ChapterID = ChapterID;
            co.BookmarkID = BookmarkID;
            co.EditorRemarkID = EditorRemarkID;
            co.TeacherRemarkID = TeacherRemarkID;
            Childrens.Add(co);
        }
        internal override byte[] GetBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter b = new BinaryWriter(ms);
            // The type tag is the first two characters of the enum name, e.g. "Li" for List.
            string tp = ObjectType.ToString().Substring(0, 2);
            long sizepos = 0;
            b.Write(tp);
            long streampos = ms.Position;
            // Placeholder size, overwritten once the record length is known.
            b.Write(sizepos);

            b.Write(ID);
            b.Write(base.GetBytes());

            b.Write(Childrens.Count());
            foreach (ContentObject co in Childrens)
                b.Write(co.GetBytes());

            // The size counts the bytes after the 8-byte size field; e.g. "Li" takes 3 bytes, so
            // streampos is 3, and an end position of 50 gives 50 - (3 + 8) = 39.
            sizepos = ms.Position;
            sizepos -= (streampos + 8);
            ms.Seek(streampos, SeekOrigin.Begin);
            b.Write(sizepos);
            b.Flush();
            return ms.ToArray();
        }
        internal override bool SetFromBytes(byte[] buff)
        {
            MemoryStream ms = new MemoryStream(buff);
            BinaryReader b = new BinaryReader(ms);
            ID = b.ReadInt32();

            string type = b.ReadString();
            long sz = b.ReadInt64();
            // Rejects negative sizes or sizes past the remaining data before the cast to int.
            if (sz < 0 || sz > ms.Length - ms.Position)
                throw new InvalidDataException("List content size exceeds the available data.");
            byte[] buf = b.ReadBytes((int)sz);
            base.SetFromBytes(buf);

            int ccount = b.ReadInt32();
            for(int i =  0; i < ccount; i++)
                this.AddChild(CreateFromStream(ms, false));
            return true;
        }

    }
}
