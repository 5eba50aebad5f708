/*
 * Plays short sound effects from WAV files embedded as application resources. The static
 * constructor opens all six resource streams once, and every Start call reuses one shared
 * SoundPlayer. Start stops whatever is playing, points the player at the chosen stream rewound to
 * its start, and plays it once or in a loop. Because the player is shared and Start stops it
 * first, a new sound always cuts off the previous one, and a looping sound runs until Stop or the
 * next Start.
 */
using System.IO;
using System.Windows;
using System;

namespace BigBook
{
public class MySounds
{
    /// <summary>
    /// The single player behind every sound; its Stream property is swapped on each Start.
    /// </summary>
    static System.Media.SoundPlayer MySoundPlayer;
    static Stream DownloadBookStream = null;
    static Stream SuccessStream = null;
    static Stream WindowOpenStream = null;
    static Stream TinckStream = null;
    static Stream TuchOnStream = null;
    static Stream TuchOffStream = null;
    public enum SoundType
    {
        DownloadBook,
        Success,
        WindowOpen,
        Tick,
        TuchOnn,
        TuchOff
    }
    static MySounds()
    {
        MySoundPlayer = new System.Media.SoundPlayer();
        DownloadBookStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/DownloadBook.wav", UriKind.Absolute)).Stream;
        WindowOpenStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/WindowOpen.wav", UriKind.Absolute)).Stream;
        SuccessStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/Success.wav", UriKind.Absolute)).Stream;
        TuchOnStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/TuchOn.wav", UriKind.Absolute)).Stream;
        TuchOffStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/TuchOff.wav", UriKind.Absolute)).Stream;
        // Tick plays the stream loaded from digi_plink.wav.
        TinckStream = Application.GetResourceStream(new Uri("pack://application:,,,/Resources/digi_plink.wav", UriKind.Absolute)).Stream;
    }
    public static void Start(SoundType InSoundType, bool Loopback)
    {
        Stop();
        switch (InSoundType)
        {
            case SoundType.TuchOff:
                // Rewinding is needed because an earlier play may have left the stream position at
                // its end.
                TuchOffStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = TuchOffStream;
                break;
            case SoundType.TuchOnn:
                TuchOnStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = TuchOnStream;
                break;
            case SoundType.Tick:
                TinckStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = TinckStream;
                break;
            case SoundType.DownloadBook:
                DownloadBookStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = DownloadBookStream;
                break;
            case SoundType.Success:
                SuccessStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = SuccessStream;
                break;
            case SoundType.WindowOpen:
                WindowOpenStream.Seek(0, SeekOrigin.Begin);
                MySoundPlayer.Stream = WindowOpenStream;
                break;
            default:
                break;
        }
        // Play returns at once and sounds on another thread; PlayLooping repeats until Stop is
        // called.
        if (Loopback)
            MySoundPlayer.PlayLooping();
        else
            MySoundPlayer.Play();
    }

    public static void Stop()
    {
        try
        {
            MySoundPlayer.Stop();
        }
        catch(Exception er)
        {
            throw;
        }
    }


}
}
