using System.ComponentModel;

namespace BigBook
{
    /// <summary>
    /// Every setter raises PropertyChanged, even when the new value equals the old one.
    /// </summary>
    public class Book : INotifyPropertyChanged
    {
        #region inner properties
        /// <summary>
        /// backprop property of the path of the book
        /// </summary>
        private string pPath = "";

        /// <summary>
        /// property of the path of the book
        /// </summary>
        public string Path
        {
            get { return pPath; }
            set
            {
                // Assign before raising so listeners read the new path; the null check skips the
                // call when nothing is subscribed.
                pPath = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Path"));
                }
            }
        }

        /// <summary>
        /// backprop property of the ID of the book
        /// </summary>
        private int pID;

        /// <summary>
        /// property of the ID of the book
        /// </summary>
        public int ID
        {
            get { return pID; }
            set
            {
                pID = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ID"));
                }
            }
        }

        /// <summary>
        /// backprop property the pTitle of the book
        /// </summary>
        private string pTitle = "";

        /// <summary>
        /// property the pTitle of the book
        /// </summary>
        public string Title
        {
            get { return pTitle; }
            set
            {
                pTitle = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Title"));
                }
            }
        }
        
        /// <summary>
        /// backprop property the pAuthor of the book
        /// </summary>
        private string pAuthor = "";

        /// <summary>
        /// property the pAuthor of the book
        /// </summary>
        public string Author
        {
            get { return pAuthor; }
            set
            {
                pAuthor = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Author"));
                }
            }
        }

        #endregion

        /// <summary>
        /// event raised when a property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region ToString
        /// <summary>
        /// to string function that return the title 
        /// with added information where the book is
        /// </summary>
        /// <returns>the title and where the book is</returns>
        public override string ToString()
        {
            // An empty Path means the book will be downloaded, and any other Path, including null,
            // means it is on the computer. When Author is not empty, it goes inside the same
            // parentheses.
            string local = "";
            if (Path == "" && Author != "")
                local = " (הספר יירד מהאינטרנט, " + Author + ")";
            else if (Path != "" && Author != "")
                local = " (הספר קיים במחשב, " + Author + ")";
            else if (Path == "")
                local = " (הספר יירד מהאינטרנט)";
            else if (Path != "")
                local = " (הספר קיים במחשב)";
            else if (Author != "")
                local = " (" + Author + ")";

            // With Title "A", Path "" and Author "B", this gives "A" followed by the download note
            // and ", B" in parentheses.
            return Title + local;
        }
        #endregion
    }
}
