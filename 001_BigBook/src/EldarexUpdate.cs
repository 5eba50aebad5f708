/*
 * Fetches an installer address from a remote server, downloads it through a progress window and
 * then starts the installer and shuts the application down. CheckVersionOnRemote fills MSIURL, and
 * DownloadLatestVersion passes that value on, so the check must run first. When the progress
 * window closes after a successful load, RunDownloadedMSI starts the file. The local installer
 * path is always AppPath + "\" + AppName, which HasAPandingVersion, DeleteDownloadedMSI and
 * RunDownloadedMSI all share.
 */
using BigBook.Windows;
using System;
using System.IO;
using System.Windows;

namespace BigBook
{
    public class EldarexUpdate
    {
        public delegate bool DownloadProgressHandle(int Percent);
        public event DownloadProgressHandle OnDownloadProgress;

        public string AppName { get; set; }
        public string Version { get; set; }
        public string AppPath { get; set; }
        public string UpdateURL = "";
        public string MSIURL = "";

        public EldarexUpdate(string InApplicationName, string InVersion, string InPath)
        {
            AppName = InApplicationName;
            Version = InVersion;
            AppPath = InPath;
            // The query carries the current version, so the server's answer depends on it; the URL
            // is built once here, so later changes to Version do not reach it.
            UpdateURL = "http://update-server.example/home/LatestPCCalrofenVersion?MyVersion=" + Version;
        }

        /// <summary>
        /// Three-way result: true when the server sent a non-empty body, which is kept as MSIURL;
        /// false for an empty body; null when the request or anything else throws.
        /// </summary>
        public bool? CheckVersionOnRemote()
        {
            System.Net.WebClient client = null;
            try
            {
                client = new System.Net.WebClient();
                ///Returns Client Download String
                string LastURL = client.DownloadString(UpdateURL);
                if (LastURL == null || LastURL == "")
                {
                    return false;
                }
                else
                {
                    // Quotes are stripped and whitespace trimmed, e.g. a body of "\"abc\" " leaves
                    // abc.
                    MSIURL = LastURL.Replace("\"", "").Trim();
                    return true;
                }
            }
            catch
            {
                // Null keeps a failed request apart from an empty answer.
                return null;
            }
            finally
            {
                if (client != null)
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns true if a valid version exists
        /// this version is downloaded from server 
        /// </summary>
        /// <returns></returns>
        public bool HasAPandingVersion()
        {
            // True only when the folder exists and holds the file AppName; any exception counts as
            // false.
            try
            {
                if (!Directory.Exists(AppPath))
                {
                    return false;
                }
                else
                {
                    if (File.Exists(AppPath + @"\" + AppName))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        public void DeleteDownloadedMSI()
        {
            try
            {
                // Every error, a missing file included, is swallowed.
                File.Delete(AppPath + @"\" + AppName);
            }
            catch { }
        }

        public void RunDownloadedMSI()
        {
            try
            {
                // If Start throws, the message is shown and the application keeps running.
                System.Diagnostics.Process.Start(AppPath + @"\" + AppName);
                // The program closes for the installer only when the installer has started.
                Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// MSIURL must already be set, normally by CheckVersionOnRemote returning true; otherwise
        /// the window gets the empty string.
        /// </summary>
        public void DownloadLatestVersion()
        {
            WinDownloadProgress MyProgWin = new WinDownloadProgress();
            MyProgWin.SetPath(AppPath, MSIURL, AppName);
            MyProgWin.Closed += MyProgWin_Closed;
            MyProgWin.Start();
        }

        /// <summary>
        /// Only a successful download starts the installer; a close after a failed load does
        /// nothing.
        /// </summary>
        void MyProgWin_Closed(object sender, EventArgs e)
        {
            if ((sender as WinDownloadProgress).LoadSuccess)
            {
                this.RunDownloadedMSI();
            }
        }
    }
}
