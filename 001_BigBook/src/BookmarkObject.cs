using System.ComponentModel;

namespace BigBook
{
    /// <summary>
    /// Only BookID and Value raise PropertyChanged; setting ID, ElementID or BookmarkType notifies
    /// no one.
    /// </summary>
    public class BookmarkObject : INotifyPropertyChanged
    {
        #region public inner properties

        /// <summary>
        /// property of the ID of the entity
        /// </summary>
		public int ID { get; set; }

        /// <summary>
        /// property of element ID
        /// </summary>
		public int ElementID { get; set; }

        /// <summary>
        /// property of the type of the bookmark
        /// </summary>
		public int BookmarkType { get; set; }

        /// <summary>
        /// property of the connected book
        /// </summary>
		private int pBookID;
		public int BookID
        {
            get { return pBookID; }
            set
            {
                // The field is stored before the event fires, so handlers reading BookID see the
                // new value.
                pBookID = value;
                if (PropertyChanged != null)
                {
                    // The name string must match the property name exactly, or WPF bindings will
                    // not refresh.
                    PropertyChanged(this, new PropertyChangedEventArgs("BookID"));
                }
            }
        }
        
        /// <summary>
        /// property of the value of the bookmark
        /// </summary>
		private string value;
		public string Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }
        /// <summary>
        /// evenet for property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

    }
}
