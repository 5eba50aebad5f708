/*
 * Posts text with a genre to a remote service as a JSON body, reads back a JSON array of per-token
 * entries, and rebuilds the text from them. GetNikud always uses the modern genre, keeps separator
 * tokens unchanged and takes each word's first option.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace NakdanAPI
{
    public class NakdanAPI : WebClient
    {
        /// <summary>
        /// The address of the vowel-marking service; set it to point every client at another one.
        /// </summary>
        public static string BaseUrl = "https://nakdan.dicta.org.il/api";

        public NakdanAPI()
        {
            // Sets TLS 1.2 process-wide, so each construction affects every connection in the
            // process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
      
       
        WordOptions[] UploadString(string str, Genre genre)
        {
           var strJson = JsonConvert.SerializeObject(new {Genre= genre.ToString(),Data = str });
            var strJsonbyte = Encoding.UTF8.GetBytes(strJson);

            byte[] response = this.UploadData(
                 BaseUrl, strJsonbyte);
              
            return JsonConvert.DeserializeObject<WordOptions[]>(Encoding.UTF8.GetString(response));

        }
      
        public string GetNikud(string str)
        {
            var list =  this.UploadString(str, Genre.modern);
            // A first option of "ab|c" is output as "abc".
            return string.Join("", list.Select(x=> x.Sep ? x.Word : x.Options[0].Replace("|", "")));
        }
        
       

    }

  

    public enum Genre
    {
        modern, rabbinic, poetry
    }


   
    public class WordOptions
    {


        public string Word { get; set; }
        public string[] Options { get; set; }
        public bool Sep { get; set; }
    }

}
