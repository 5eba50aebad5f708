using BigBook;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;

#pragma warning disable 1591

namespace BigBook {
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        public static Service Service { get; set; }
        
        public App() {
            // Read from configuration asking what the default language is
            this.LoadLanguage(); // Load default language specified by user
            Localizer = new Localizer(); // Load localizer for user controls
            
            BigBook.Models.Stat.LogBuffer.LoadLogsFromFile();
            string studentId = BigBook.Properties.Settings.Default.MathMLStyle;
            studentId = PedDocumentLib.PEDDocument.ZipString(studentId);
            studentId = studentId == string.Empty ? "0" : studentId;
            BigBook.Models.Stat.LogBuffer.AddLog(studentId, BigBook.Models.Stat.LogLine.LogEvents.Application_Open, 0);
        }
        
        public static Localizer Localizer { get; set; }
        
        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Windows.Documents.Section, System.Windows.Documents.Table>> Tables = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Windows.Documents.Section, System.Windows.Documents.Table>>();
        
        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
        }
        
        private void LoadLanguage() {
            try {
                if (BigBook.Properties.Settings.Default.Language == "") // Determine the user's language according to OS
                {
                    System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
                    if (ci.IetfLanguageTag.Contains("ar")) { // According to windows language, according to ISO 639 standard
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ar");
                        BigBook.Properties.Settings.Default.Language = "ar";
                    }
                    else if (ci.IetfLanguageTag.Contains("en")) {
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                        BigBook.Properties.Settings.Default.Language = "en";
                    }
                    else {
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("he");
                        BigBook.Properties.Settings.Default.Language = "he";
                    }
                    BigBook.Properties.Settings.Default.Save();
                }
                else
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(BigBook.Properties.Settings.Default.Language);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }
        
        private void Application_Startup(object sender, StartupEventArgs e) {
            string batchFile = "";

            if (e.Args.Count() >= 1) // Has command-line arguments, a file to open is the only option
            {
                batchFile = e.Args[0];
            }

            MainWindow window = new MainWindow();

            // Attempt to load the file
            if (System.IO.File.Exists(batchFile))
            {
                window.LoadFile(batchFile); // Load file
            }

            window.Show();
        }
    }
}

#pragma warning restore 1591
