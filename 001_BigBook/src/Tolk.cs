/*
 * Speaks and brailles text either through the native Tolk.dll screen-reader bridge, called by
 * P/Invoke, or through a System.Speech synthesizer held in static state. Load must run first: it
 * builds the synthesizer and voice list, then loads Tolk. If no screen reader is found or the DLL
 * can't be loaded, it switches on internal speech, provided a synthesizer exists. Output, Speak
 * and IsSpeaking route by that switch, while Braille and the query and setting methods always go
 * to Tolk. Unload disposes the synthesizer and resets the voice state, so a later Load starts
 * over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace BigBook
{
    public sealed class Tolk
    {
        /// <summary>
        /// True from a SAPI SpeakAsync call until its SpeakCompleted event or Silence; IsSpeaking
        /// reports it only in internal mode.
        /// </summary>
        static bool _IsSpeekingInternal = false;
        // SAPI has to be used
        static bool _UseInternalSAPI = false;
        /// <summary>
        /// Created in LoadSpeechEngines; every internal speech path and the voice methods use it,
        /// and Unload sets it back to null.
        /// </summary>
        static System.Speech.Synthesis.SpeechSynthesizer _ss = null;
        //speech engine names
        static List<string> _SpeechEngines = new List<string>();

        static string _SelectedVoice = string.Empty;
        /// <summary>
        /// Raised from the synthesizer's SpeakCompleted handler, so it fires only for speech that
        /// went through SAPI, not through Tolk.
        /// </summary>
        public static event SpeakCompletedHandle OnSpeakCompleted;
        /// <summary>
        /// Every member is static, so the private constructor keeps the class from being
        /// instantiated.
        /// </summary>
        private Tolk()
        {

        }

        public static void Load()
        {
            try
            {
                // The voice list is built only while it is empty, so a second Load doesn't add
                // each voice twice.
                if (_SpeechEngines.Count == 0)
                    LoadSpeechEngines();
                // Tolk detects no screen reader before it is loaded.
                Tolk_Load();
                // A null name means Tolk found no screen reader to drive.
                if (DetectScreenReader() == null)
                {
                    // Without a synthesizer the flag is set false, so speech goes to Tolk.
                    _UseInternalSAPI = _ss != null;
                }
            }
            catch (Exception)
            {
                // Without the screen-reader bridge (Tolk.dll), the program speaks by itself.
                _UseInternalSAPI = _ss != null;
            }
        }

        


        private static void LoadSpeechEngines()
        {
            // Failures are caught here, so Load goes on to load Tolk even when no voices could be
            // read.
            try
            {
                _ss = new System.Speech.Synthesis.SpeechSynthesizer();

               
                foreach (var voice in _ss.GetInstalledVoices())
                {
                    // Each voice is listed as its name followed by its culture in parentheses,
                    // such as "Name (he-IL)".
                    var culture = voice.VoiceInfo.Culture.ToString();
                    var fname = voice.VoiceInfo.Name.ToString();
                    _SpeechEngines.Add(fname + " (" + culture + ")");
                    // select voice prefering hebrew
                    if (voice.VoiceInfo.Culture.IetfLanguageTag.Contains("he-IL") && string.Empty == _SelectedVoice)
                    {
                        _SelectedVoice = fname;
                        _ss.SelectVoice(voice.VoiceInfo.Name);
                        _ss.SpeakCompleted += new EventHandler<System.Speech.Synthesis.SpeakCompletedEventArgs>(Ss_SpeakCompleted);
                    }

                }
                // failed to select default voice
                if (_SelectedVoice == string.Empty && _ss.GetInstalledVoices().Count > 0 && _ss.GetInstalledVoices()[0] != null)
                {
                    var voice = _ss.GetInstalledVoices()[0];
                    var culture = voice.VoiceInfo.Culture.ToString();
                    _SelectedVoice = voice.VoiceInfo.Name.ToString();
                    _ss.SelectVoice(voice.VoiceInfo.Name);
                    _ss.SpeakCompleted += new EventHandler<System.Speech.Synthesis.SpeakCompletedEventArgs>(Ss_SpeakCompleted);
                }
            }
            catch (Exception ex)
            {

                
            }
        }

        /// <summary>
        /// Clears the internal speaking flag and passes the completion on to OnSpeakCompleted
        /// subscribers, if there are any.
        /// </summary>
        private static void Ss_SpeakCompleted(object sender, System.Speech.Synthesis.SpeakCompletedEventArgs e)
        {
            _IsSpeekingInternal = false;
            if (OnSpeakCompleted != null)
            {
                OnSpeakCompleted();
            }
        }

        public static bool IsLoaded()
        {
            return Tolk_IsLoaded();
        }

        public static void Unload()
        {
            if (_ss != null) _ss.Dispose();
            // The next Load makes a new synthesizer and chooses its voice again.
            _ss = null;
            _SpeechEngines.Clear();
            _SelectedVoice = string.Empty;
            Tolk_Unload();
        }

        /// <summary>
        /// Passes the choice straight to Tolk; it has no effect on the internal synthesizer.
        /// </summary>
        public static void TrySAPI(bool trySAPI)
        {
            Tolk_TrySAPI(trySAPI);
        }

        public static void PreferSAPI(bool preferSAPI)
        {
            Tolk_PreferSAPI(preferSAPI);
        }

        public static string DetectScreenReader()
        {
            IntPtr ptr = Tolk_DetectScreenReader();

            // The native UTF-16 name is copied into a managed string; a null pointer yields null.
            return Marshal.PtrToStringUni(ptr);
        }

        public static bool HasSpeech()
        {
            return Tolk_HasSpeech();
        }

        public static bool HasBraille()
        {
            return Tolk_HasBraille();
        }

        public static bool Output(string str, bool interrupt=false)
        {
            // In internal mode the text is queued with SpeakAsync and true is returned at once,
            // not after it is spoken; interrupt first cancels all queued prompts, so the new text
            // is heard next.
            if (_UseInternalSAPI)
            {
                if (interrupt) _ss.SpeakAsyncCancelAll();
                _IsSpeekingInternal= true;
                _ss.SpeakAsync(str);
                return true;
            }
            else
                return Tolk_Output(str, interrupt);
        }

        public static bool Speak(string str, bool interrupt=false)
        {
            // Same internal path as Output.
            if (_UseInternalSAPI)
            {
                _IsSpeekingInternal = true;
                if (interrupt) _ss.SpeakAsyncCancelAll();
                _IsSpeekingInternal = true;
                _ss.SpeakAsync(str);
                return true;
            }
            else
                return Tolk_Speak(str, interrupt);
        }

        public static bool Braille(string str)
        {
            // Braille always goes through Tolk, even in internal mode.
            return Tolk_Braille(str);
        }

        public static bool IsSpeaking()
        {
            if (_UseInternalSAPI)
                return _IsSpeekingInternal;
            else
                return Tolk_IsSpeaking();
        }

        public static bool Silence()
        {
            // SAPI prompts are cancelled only in internal mode, but the flag is cleared and Tolk
            // is told to stop in every case.
            if (_UseInternalSAPI) _ss.SpeakAsyncCancelAll();
            _IsSpeekingInternal = false;
            return Tolk_Silence();
        }

        /// <summary>
        /// Every import uses the cdecl calling convention and UTF-16 strings; bools cross as one
        /// byte (I1), both as arguments and as return values.
        /// </summary>
        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        private static extern void Tolk_Load();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_IsLoaded();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        private static extern void Tolk_Unload();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        private static extern void Tolk_TrySAPI([MarshalAs(UnmanagedType.I1)] bool trySAPI);

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        private static extern void Tolk_PreferSAPI([MarshalAs(UnmanagedType.I1)] bool preferSAPI);

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr Tolk_DetectScreenReader();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_HasSpeech();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_HasBraille();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_Output([MarshalAs(UnmanagedType.LPWStr), In] string str, [MarshalAs(UnmanagedType.I1)] bool interrupt);

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_Speak([MarshalAs(UnmanagedType.LPWStr), In] string str, [MarshalAs(UnmanagedType.I1)] bool interrupt);

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_Braille([MarshalAs(UnmanagedType.LPWStr), In] string str);

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_IsSpeaking();

        [DllImport("Tolk.dll", CallingConvention = CallingConvention.Cdecl, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool Tolk_Silence();
        public static string interchangeableChars(string c)
        {
            // Replaces each of two Hebrew characters, one with "*" and the other with "/"; all
            // other text is unchanged.
            return c.Replace("׳", "*").Replace("ק", "/");
        }

        // rate is int -10-10
        public static void SetSpeed(int rate)
        {
            try
            {
                // With no synthesizer the call does nothing; a rate outside the range makes the
                // setter throw, which is caught, so the old rate stays.
                if (_ss == null) return;
                _ss.Rate = rate;
            }
            catch(Exception ex)
            {
                
            }
        }

        // get speech engine names
        public static List<string> GetSpeechEngines()
        {
            // Returns the live list itself, not a copy, or null when there is no synthesizer.
            if (_ss != null)
                return _SpeechEngines;
            else
                return null;
        }

        // get the voice selected by the name
        public static string GetSelectedVoice()
        {
            // Empty until a voice is chosen in LoadSpeechEngines or set here, and empty again
            // after Unload.
            return _SelectedVoice;
        }

        // select voice by name
        public static void SetSelectedVoice(string voice)
        {
               // SelectVoice expects an installed voice name, without the culture suffix that
               // GetSpeechEngines adds to each entry.
               _SelectedVoice = voice;
               _ss.SelectVoice(voice);
        }

        // converts string to a wave stream
        public static System.IO.MemoryStream StringToWaveStream(string str)
        {
            System.IO.MemoryStream m = new System.IO.MemoryStream();
            try
            {
                // Speak is synchronous here, so the whole text is rendered into the memory stream
                // before output is switched back.
                _ss.SetOutputToWaveStream(m);
                _ss.Speak(str);
                // Later speech goes to the speakers again, not into this stream.
                _ss.SetOutputToDefaultAudioDevice();
                // Rewinding lets the caller read the wave data from the start.
                m.Position = 0;
                return m;
            }
            catch (Exception er)
            {
                // Callers receive only the original message, wrapped in a plain Exception.
                throw new Exception(er.Message);
            }
        }
    }
}
