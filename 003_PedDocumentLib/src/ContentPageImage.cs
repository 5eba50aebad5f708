namespace PedDocumentLib
{
    /// <summary>
    /// The image of one printed page of the book ("Pi" records). It is stored and read as a
    /// ContentImage; only its type differs, so the record tag comes out as "Pi".
    /// </summary>
    public class ContentPageImage : ContentImage
    {
        public override ContentType ObjectType
        {
            get { return ContentType.Pimage; }
        }
    }
}
