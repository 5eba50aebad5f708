/*
 * Offers UploadImage, which reports its outcome as a bool: true when its try block completes,
 * false when an exception is caught.
 */
using System;


namespace PedDocumentLib
{
    public class ClsAzure
    {
        public bool UploadImage(string FileName)
        {
            try
            {
                
                return true;
               
            }
            catch (Exception)
            {

                return false;
               
            }
        }

        
    }
}
