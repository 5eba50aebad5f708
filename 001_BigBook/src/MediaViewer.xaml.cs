/*
 * Plays media held as a byte array or a path, and in editable mode records the microphone into a
 * temporary WAV file. Setting FileBytes writes the bytes to a temp file and sets FilePath; setting
 * FilePath loads it into mediaElement1. While recording, WaveIn streams into waveFile; when it
 * stops, the file is closed and its path and bytes become FilePath and FileBytes, which loads the
 * recording for playback. A 200 ms timer keeps the slider at the playback position unless the user
 * drags it.
 */
using BigBook.Properties;
using NAudio.Wave;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace BigBook
{
    /// <summary>
    /// Interaction logic for MediaViewer.xaml
    /// </summary>
    public partial class MediaViewer : UserControl
    {
        /// <summary>
        /// Created once on Loaded with a 44.1 kHz mono format and reused for every recording.
        /// </summary>
        private WaveInEvent WaveIn;
        /// <summary>
        /// Set only between the start and stop of a recording; DataAvailable writes only while it
        /// is set.
        /// </summary>
        private WaveFileWriter waveFile;
        /// <summary>
        /// True while the thumb is dragged, so the timer does not overwrite the user's position.
        /// </summary>
        private bool IsDragging = false;

        public bool IsEditable { get; set; }

        /// <summary>
        /// Every change to FileBytes calls SetSource with CreateFile true, writing a new temp file.
        /// </summary>
        public static readonly DependencyProperty FileBytesProperty =
            DependencyProperty.Register("FileBytes", typeof(Byte[]), typeof(MediaViewer), 
                new FrameworkPropertyMetadata((s, e) => ((MediaViewer)s).SetSource()));

        public Byte[] FileBytes
        {
            get { return (Byte[])GetValue(FileBytesProperty); }
            set { SetValue(FileBytesProperty, value); }
        }

        /// <summary>
        /// A change to FilePath reloads the player without writing a file.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty =
            DependencyProperty.Register("FilePath", typeof(string), typeof(MediaViewer),
                new FrameworkPropertyMetadata((s, e) => ((MediaViewer)s).SetSource(false)));

        public string FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            set { SetValue(FilePathProperty, value); }
        }

        /// <summary>
        /// With null bytes the player is cleared, yet a non-empty FilePath is still loaded
        /// afterward. Setting FilePath at 233 re-enters SetSource(false) through its property
        /// callback, so the source is set twice.
        /// </summary>
        public void SetSource(bool CreateFile = true)
        {
            if (this.FileBytes == null)
            {
                mediaElement1.Source = null;
                btnPlay.IsEnabled = false;
                this.timelineSlider.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (CreateFile)
                {
                    // The extension is added to the created temp name, e.g. "tmpA1.tmp" with
                    // FileType "wav" gives "tmpA1.tmp.wav".
                    string PathName = Path.GetTempFileName() + "." + this.FileType;
                    FilePath = PathName;
                    File.WriteAllBytes(PathName, FileBytes);
                }
            }

            if (FilePath != null && FilePath != "")
            {
                btnPlay.IsEnabled = true;
                this.timelineSlider.Visibility = Visibility.Visible;
                mediaElement1.Source = new Uri(FilePath);
                System.Windows.Forms.Application.DoEvents();
                Keyboard.Focus(btnPlay);
            }
        }

        public string FileType { get; set; }

        private DispatcherTimer _MainTimer = new DispatcherTimer();
        /// <summary>
        /// The setter moves the Tick handler from the old timer to the new one, so only the current
        /// timer drives the slider.
        /// </summary>
        public DispatcherTimer MainTimer
        {
            get
            {
                return _MainTimer;
            }
            set
            {
                if (_MainTimer != null)
                {
                    _MainTimer.Tick -= MainTimer_Tick;
                }
                _MainTimer = value;
                if (_MainTimer != null)
                {
                    _MainTimer.Tick += MainTimer_Tick;
                }
            }
        }

        public void CloseFile()
        {
           mediaElement1.Close();
        }

        public MediaViewer()
        {
            InitializeComponent();
            this.Loaded += MediaViewer_Loaded; ;
        }

        private void MediaViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded comes again when the control is shown again; the handlers and the recorder
            // are set up once.
            this.Loaded -= MediaViewer_Loaded;
            // The field initializer bypasses the property setter, so Tick is attached here.
            MainTimer.Tick += MainTimer_Tick;
            this.btnPlay.Click += btnPlay_Click;
            MainTimer.Interval = TimeSpan.FromMilliseconds(200);
            // Read once on load; a later change to IsEditable does not change these visibilities.
            if (!IsEditable)
            {
                btnRecord.Visibility = Visibility.Hidden;
                timelineSlider.Visibility = Visibility.Hidden;
                txbSpan.Visibility = Visibility.Hidden;
            }
            WaveIn = new WaveInEvent();
            WaveIn.WaveFormat = new WaveFormat(44100, 1);
            // At the end the toggle is unchecked and the click handler pauses, then the position
            // rewinds for the next play.
            mediaElement1.MediaEnded += (s, e1) => 
            {
                btnPlay.IsChecked = false;
                btnPlay_Click(null, null);
                mediaElement1.Position = TimeSpan.FromMilliseconds(0);
            };
            WaveIn.DataAvailable += (s, e1) =>
            {
                if (waveFile != null)
                {
                    waveFile.Write(e1.Buffer, 0, e1.BytesRecorded);
                    // Each buffer is flushed right after it is written.
                    waveFile.Flush();
                }
            };
            // WaveIn closes its device when it stops and stays for the next recording.
            WaveIn.RecordingStopped += (s, e1) =>
            {
                if (waveFile != null)
                {
                    waveFile.Dispose();
                    // Setting FilePath and FileBytes loads the recording, and the FileBytes
                    // callback writes another temp copy of it.
                    FilePath = waveFile.Filename;
                    FileBytes = File.ReadAllBytes(FilePath);
                    waveFile = null;
                }
            };
        }

        private void timelineSlider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            this.IsDragging = true;
        }

        private void timelineSlider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            IsDragging = false;
            mediaElement1.Position = TimeSpan.FromSeconds(timelineSlider.Value);
        }

        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            if (btnPlay.IsChecked == true)
            {
                mediaElement1.Play();
            }
            else
            {
                mediaElement1.Pause();
            }
        }

        private void btnRecord_Click(object sender, RoutedEventArgs e)
        {
            if (btnRecord.IsChecked == true)
            {
                if (WaveInEvent.DeviceCount == 0)
                {
                    MessageBox.Show(Properties.Resources.NoRecordDevice);
                    return;
                }
                // The writer exists before StartRecording so the first DataAvailable has a target.
                waveFile = new WaveFileWriter(System.IO.Path.GetTempFileName() + ".wav", WaveIn.WaveFormat);
                btnPlay.IsChecked = false;
               
                WaveIn.StartRecording();
            }
            else
            {
                // Stopping raises RecordingStopped, which closes the file and loads it.
                WaveIn.StopRecording();
                System.Windows.Forms.Application.DoEvents();
                Keyboard.Focus(btnPlay);
            }
        }

        private void mediaElement1_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
        }

        private void mediaElement1_MediaOpened(object sender, RoutedEventArgs e)
        {
            TimeSpan span = mediaElement1.NaturalDuration.TimeSpan;
            timelineSlider.Maximum = span.TotalSeconds;
            timelineSlider.SmallChange = 1;
            // E.g. a 60 s clip gives LargeChange 6; a 300 s clip gives min(10, 30) = 10.
            timelineSlider.LargeChange = Math.Min(10, span.TotalSeconds / 10);
            // Hours are dropped, e.g. 1:05:30 shows as 05:30.
            txbSpan.Text = span.ToString(@"mm\:ss");
            MainTimer.Start();
        }

        void MainTimer_Tick(object sender, EventArgs e)
        {
            if (!IsDragging)
            {
                // Seconds, matching the Maximum set from TotalSeconds.
                timelineSlider.Value = mediaElement1.Position.TotalSeconds;
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // FilePath takes the result even when it is empty, which reloads the player; bytes are
            // read only for a non-empty path.
            FilePath = Helpers.GetOpenFilePath(new string[] { "wav" });
            if(!string.IsNullOrEmpty(FilePath))
            {
                // Setting FileBytes writes a temp copy and points FilePath at it, so the player
                // uses the copy.
                FileBytes = File.ReadAllBytes(FilePath);
            }
        }
    }
}
