/*
 * Holds one picture as encoded bytes in Buff, plus an optional decoded WPF BitmapImage.
 * FromOpenXML fills both from a Word paragraph, turning EMF into JPEG and applying any crop
 * rectangle. SetFromBytes fills both from a binary record, and GetBytes writes the base record
 * followed by the raw image bytes. GetHtml emits an img tag, and SaveImage writes Buff as
 * image_{ID}.jpg, the same name the tag points to. Buff must be filled before GetBytes or
 * SaveImage can succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.IO;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using DocumentFormat.OpenXml.Packaging;
using IV = DocumentFormat.OpenXml.Vml.Office;
using V = DocumentFormat.OpenXml.Vml;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Imaging;

namespace PedDocumentLib
{
    public class ContentImage : ContentObject
    {
        /// <summary>
        /// Encoded image bytes, set through FillImageBuffer by FromOpenXML and SetFromBytes.
        /// GetBytes and SaveImage need this to be non-null.
        /// </summary>
        public byte[] Buff;

        /// <summary>
        /// Decoded bitmap that GetBlock displays and that GetBytes uses for its minimum-size check.
        /// </summary>
        BitmapImage pBitmapp;

        public void FillImageBuffer(byte[] inBuff)
        {
            // Null or empty input throws rather than clearing the buffer. A valid array is stored
            // by reference, not copied.
            if (inBuff == null || inBuff.Length == 0)
            {
                throw new Exception("Invalid buffer lenth ");
            }
            else
            {
                Buff = inBuff;
            }
        }

        public BitmapImage Bitmap { get { return pBitmapp; } set { pBitmapp = value; } }

        public bool SaveImage(string ImagePath, string FileName = "")
        {
            try
            {
                // The default name matches the src that GetHtml writes, so the saved file and the
                // HTML reference line up.
                if (FileName == "")
                    FileName = "image_" + this.ID.ToString() + ".jpg";
                // The folder and file are joined with a backslash, and FileMode.Create overwrites
                // an existing file. Any exception, including a null Buff, makes the method return
                // false.
                using (FileStream f = new FileStream(ImagePath + "\\" + FileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    f.Write(Buff, 0, Buff.Length);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal override String GetHtml(String ImagePath = "")
        {
            try
            {
                String direction;
                String RetVal = "";

                // Captions default to right-to-left and switch to left-to-right only when
                // GuessLanguage leaves Language as "en" (compared case-insensitively).
                direction = "rtl";
                this.GuessLanguage();
                if (Language.Equals("en", StringComparison.CurrentCultureIgnoreCase))
                    direction = "ltr";

                // Only the last folder name of ImagePath goes into src, so the link is relative.
                // For example, C:\out\imgs with ID 5 gives imgs\image_5.jpg. The element id uses
                // the suffix .0, e.g. 5.0_3 on page 3, and takes one tab stop.
                RetVal = "<img OnFocus='OnGotFocus(this)'  id='" + this.ID.ToString() + ".0_" + this.PageNumber.ToString() + "' TabIndex='" + PEDDocument.TabIndex++.ToString() + "'  width=\"100%\"  align=\"left\"  src=\"" + ImagePath.Substring(ImagePath.LastIndexOf("\\") + 1) + "\\image_" + ID.ToString() + ".jpg\"  alt=\"" + System.Net.WebUtility.HtmlEncode(TextContent) + "\" ></img>";
                if (TextContent != "")
                {
                    // The caption paragraph uses the suffix .1 and takes a second tab stop. It is
                    // emitted only when text is present.
                    RetVal = RetVal + "<p OnFocus='OnGotFocus(this)'  id='" + this.ID.ToString() + ".1_" + this.PageNumber.ToString() + "' TabIndex='" + PEDDocument.TabIndex++.ToString() + "'   dir='" + direction + "'  >" + System.Net.WebUtility.HtmlEncode(TextContent) + "</p>";
                }
                if (ImagePath != "")
                {
                    // The image file is written as a side effect of building the HTML. Its boolean
                    // result is ignored.
                    this.SaveImage(ImagePath);
                }
                return RetVal;
            }
            catch
            {
                // Any failure yields an empty string, so the image is silently left out of the
                // output.
                return "";
            }
        }

        public override ContentType ObjectType
        {
            // Fixed type, so the record tag written by GetBytes is always the first two letters of
            // Image.
            get { return ContentType.Image; }
        }

        public ContentImage()
            : base()
        {
        }

        public ContentImage(int InChapterID, int InPageNo, int InContainerID)
            : base(InChapterID, InPageNo, InContainerID)
        {
        }

        public override String ToString()
        {
            return "Image " + this.TextContent;
        }

        internal override bool SetFromBytes(byte[] buff)
        {
            MemoryStream ms = new MemoryStream(buff);
            BinaryReader r = new BinaryReader(ms);
            this.ID = r.ReadInt32();
            r.ReadString();
            long Len = r.ReadInt64();
            // Reads the ID, skips a string, then reads Len bytes of base data. Everything left in
            // the buffer after that is taken as the image.
            byte[] bufferByte = r.ReadBytes((int)Len);
            base.SetFromBytes(bufferByte);
            this.pBitmapp = new BitmapImage();
            this.pBitmapp.BeginInit();
            // The slice covers only the bytes from the current position to the end, and ToArray on
            // this stream returns just that slice for Buff.
            MemoryStream mstream = new MemoryStream(buff, (int)(ms.Position), (int)(ms.Length - ms.Position));
            this.pBitmapp.StreamSource = mstream;
            this.pBitmapp.EndInit();
            this.FillImageBuffer(mstream.ToArray());
            return true;
        }

        internal override byte[] GetBytes()
        {
           
            try
            {
                MemoryStream  MyStream = new MemoryStream();
                BinaryWriter MyBinaryFile = new BinaryWriter(MyStream);
                string s = this.ObjectType.ToString().Substring(0, 2);
                long size = 0;
                MyBinaryFile.Write(s);
                long streampos = MyStream.Position;
                // An 8-byte placeholder for the body size, patched at the end.
                MyBinaryFile.Write(size);
                MyBinaryFile.Write(this.ID);
                MyBinaryFile.Write(base.GetBytes());
                // Image bytes follow the base bytes with no length prefix of their own, which is
                // why the reader treats the remainder as the image.
                if (Buff != null)
                    MyStream.Write(Buff, 0, Buff.Length);
                else
                {
                    throw new Exception("No image Buffer was found");
                }
                if (Bitmap != null)
                {
                    // A bitmap narrower or shorter than 30 units is refused. A missing bitmap
                    // skips this check.
                    if ((this.Bitmap.Width < 30) || (this.Bitmap.Height < 30))
                    {
                        throw new Exception("Invalid size ");
                    }
                }
                size = MyStream.Position;
                // The size counts everything after the size field. With N base bytes and an M-byte
                // image, it is 4+N+M.
                size = size - (streampos + 8);
                MyStream.Seek(streampos, SeekOrigin.Begin);
                MyBinaryFile.Write(size);
                MyBinaryFile.Seek(0, SeekOrigin.End);
                MyBinaryFile.Flush();

                return MyStream.ToArray();
            }
            catch
            {
                // A missing buffer, a too-small bitmap or any other error produces an empty array
                // instead of an exception.
                return new Byte[0];
            }
        }
        
        public Boolean FromOpenXML(DocumentFormat.OpenXml.Wordprocessing.Paragraph MyChunk, MainDocumentPart MyMainPart)
        {
            try
            {
                // Cheap text pre-check: paragraphs whose XML contains none of these substrings are
                // rejected before any element search.
                if (!MyChunk.InnerXml.Contains("shape") &&
                    !MyChunk.InnerXml.Contains("pict") &&
                    !MyChunk.InnerXml.Contains("image") &&
                    !MyChunk.InnerXml.Contains("Image") &&
                    !MyChunk.InnerXml.Contains("img") &&
                    !MyChunk.InnerXml.Contains("Img"))
                    return false;

                DocumentFormat.OpenXml.Drawing.Blip blip = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Blip>();
                DocumentFormat.OpenXml.Office.Drawing.Drawing drawing = MyChunk.Descendants<DocumentFormat.OpenXml.Office.Drawing.Drawing>().FirstOrDefault<DocumentFormat.OpenXml.Office.Drawing.Drawing>();
                DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline inline = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline>();
                DocumentFormat.OpenXml.Drawing.Picture picture = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Picture>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Picture>();
                DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent extent = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>();
                DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent effectExtent = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Wordprocessing.EffectExtent>();
                DocumentFormat.OpenXml.Drawing.SourceRectangle sourceRectangle = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.SourceRectangle>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.SourceRectangle>();
                DocumentFormat.OpenXml.Drawing.Shape shape = MyChunk.Descendants<DocumentFormat.OpenXml.Drawing.Shape>().FirstOrDefault<DocumentFormat.OpenXml.Drawing.Shape>();
                DocumentFormat.OpenXml.Vml.ImageData imageData = MyChunk.Descendants<DocumentFormat.OpenXml.Vml.ImageData>().FirstOrDefault<DocumentFormat.OpenXml.Vml.ImageData>();
                string img = "";
                ImagePart image = null;
                if (imageData != null)
                    img = imageData.RelationshipId.ToString();
                // When both a VML image reference and a DrawingML blip exist, the blip's
                // relationship id wins.
                if (blip != null)
                    img = blip.Embed.Value;
                // If neither reference was found, the id stays empty, the lookup throws and the
                // method returns false.
                image = (ImagePart)MyMainPart.GetPartById(img);
                bool Meta = false;
                bool Jpeg = false;
                bool Png = false;
                if (image.ContentType == "image/x-emf")
                    Meta = true;
                if (image.ContentType.Contains("jpeg"))
                    Jpeg = true;
                if (image.ContentType.Contains("png"))
                    Png = true;

                
                using (Stream PartStream = image.GetStream())
                using (MemoryStream imageMemoryStream = new MemoryStream())
                {
                    // EMF content is rendered through GDI+ and re-encoded as JPEG. JPEG and PNG
                    // bytes are copied unchanged. Any other content type leaves the stream empty.
                    if (Meta)
                    {
                        using (Metafile metaFile = new System.Drawing.Imaging.Metafile(PartStream))
                        {
                            metaFile.Save(imageMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        }
                    }
                    else if (Jpeg || Png)
                        PartStream.CopyTo(imageMemoryStream);

                    imageMemoryStream.Position = 0;
                    if (sourceRectangle != null)
                    {
                        System.Drawing.Rectangle sourceRect = new System.Drawing.Rectangle();
                        

                        //cut martian
                        using (Bitmap originalImage = new Bitmap(imageMemoryStream))
                        {
                            // srcRect edges are in thousandths of a percent, so each value is
                            // divided by 100000. For a 1000-pixel-high image with top 10000 and
                            // bottom 20000, Y is 100 and Height is 1000-100-200=700. Width and X
                            // follow the same rule.
                            sourceRect.Y = (int)(originalImage.Height * (int)(sourceRectangle.Top ?? 0) / 100000.0);
                            sourceRect.Height = (int)(originalImage.Height - sourceRect.Y - originalImage.Height * (int)(sourceRectangle.Bottom ?? 0) / 100000.0);
                            sourceRect.X = (int)(originalImage.Width * (int)(sourceRectangle.Left ?? 0) / 100000.0);
                            sourceRect.Width = (int)(originalImage.Width - sourceRect.X - originalImage.Width * (int)(sourceRectangle.Right ?? 0) / 100000.0);

                            using (System.Drawing.Bitmap croppedImage = new Bitmap(sourceRect.Width, sourceRect.Height))
                            {
                                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(croppedImage))
                                {
                                    graphics.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, croppedImage.Width, croppedImage.Height), sourceRect, GraphicsUnit.Pixel);
                                }
                                // The stream is emptied and refilled with the cropped picture as
                                // JPEG, then rewound for decoding.
                                imageMemoryStream.SetLength(0);
                                croppedImage.Save(imageMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                                imageMemoryStream.Seek(0, SeekOrigin.Begin);
                            }
                        }
                    }

                    Bitmap = new BitmapImage();
                    Bitmap.BeginInit();
                    Bitmap.StreamSource = imageMemoryStream;
                    Bitmap.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                    // OnLoad decodes the whole image during EndInit, so the bitmap stays usable
                    // after the using block disposes the stream. Colour profiles are ignored
                    // during decoding.
                    Bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    Bitmap.EndInit();
                    imageMemoryStream.Seek(0, SeekOrigin.Begin);
                    // Buff receives the final bytes: converted, cropped or original, depending on
                    // the branches above.
                    this.FillImageBuffer(imageMemoryStream.ToArray());
                    
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        internal override System.Windows.Documents.Block GetBlock()
        {
            // Wraps the bitmap in an Image control inside a BlockUIContainer so it can sit in a
            // WPF flow document as a block.
            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            img.Source = Bitmap;
            return new System.Windows.Documents.BlockUIContainer(img);
        }
     
    }
}
