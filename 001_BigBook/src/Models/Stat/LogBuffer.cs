/*
 * Keeps an in-memory queue of usage events, and each AddLog call tries to flush the whole queue to
 * a remote HTTP endpoint with one GET request per event, in order. An event leaves the queue only
 * after its request succeeds. If a request fails, the remaining queue is written as JSON to
 * log.json in the user data folder, and LoadLogsFromFile reads that file back into the queue.
 * AddLog and both file methods swallow every exception.
 */
namespace BigBook.Models.Stat
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;

    public class LogBuffer
    {
        private static List<LogLine> mLogLines;
        private static string mPath;

        static LogBuffer()
        {
            mLogLines = new List<LogLine>();
            mPath = System.IO.Path.Combine(Helpers.UserDataFolder, "log.json");
        }

        public static void AddLog(string studentId, LogLine.LogEvents eventId, int bookId) 
        {
            // With DisableLogger set to 1 the event is dropped, not buffered.
            if (Properties.Settings.Default.DisableLogger == 1) {
                return;
            }

            try
            {
                LogLine logLine = new LogLine
                {
                    ID = mLogLines.Count,
                    StudentId = studentId,
                    Date = DateTime.Now,
                    EventId = eventId,
                    BookId = bookId
                };
                mLogLines.Add(logLine);
                // Every add retries all buffered events, and the file is rewritten only when some
                // remain unsent.
                if (!TryToUploadLogs())
                {
                    SaveLogsToFile();
                }
            }
            catch (Exception)
            {
            }
        }

        public static void LoadLogsFromFile()
        {
            try
            {
                // Create the file if it doesn't exists.
                if (!File.Exists(mPath))
                {
                    File.WriteAllText(mPath, string.Empty);
                }

                using (File.OpenText(mPath))
                {
                    string strLogs = File.ReadAllText(mPath);
                    // An empty file keeps the current list. Otherwise the file's list replaces it,
                    // dropping anything added before the load, so this call belongs before any
                    // AddLog.
                    if (strLogs.Length > 0)
                    {
                        mLogLines = JsonConvert.DeserializeObject<List<LogLine>>(strLogs);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void SaveLogsToFile()
        {
            try
            {
                File.WriteAllText(mPath, JsonConvert.SerializeObject(mLogLines));
            }
            catch (Exception)
            {
            }
        }

        private static bool TryToUploadLogs()
        {
            bool flag;
            try
            {
                // The loop has no increment: each successful send removes index 0 and shifts the
                // next line down. A failing request throws out of the loop; with three lines and
                // the second failing, one line is removed and two stay buffered.
                for (int i = 0; i < mLogLines.Count; )
                {
                    // The event is sent twice, as its number and as its name; the date goes as an
                    // OLE Automation double, with a decimal point whatever the machine's culture.
                    string uri = string.Concat(new string[] { "http://eventlog.example/home/LogEvent?userID=", Uri.EscapeDataString(mLogLines[i].StudentId ?? ""), "&EventID=", ((int)mLogLines[i].EventId).ToString(), "&Param1=", mLogLines[i].BookId.ToString(), "&StrParam=", mLogLines[i].EventId.ToString(), "&EventDate=", mLogLines[i].Date.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture) });
                    using (WebClient webClient = new WebClient())
                    {
                        webClient.DownloadString(uri);
                    }
                    mLogLines.Remove(mLogLines[i]);
                }
                if (mLogLines.Count != 0)
                {
                    flag = false;
                }
                else
                {
                    // Emptying the file once every line is sent keeps a later load from sending
                    // those lines again.
                    File.WriteAllText(mPath, string.Empty);

                    flag = true;
                }
            }
            catch (Exception)
            {
                flag = false;
            }
            return flag;
        }

        public static string ReportState() {
            try
            {
                return "Log Location : " + mPath + Environment.NewLine + "Number of lines = " + mLogLines.Count;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
