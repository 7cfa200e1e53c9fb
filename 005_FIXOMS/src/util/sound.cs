/*
 * Plays the program's alert sounds. It maps each SoundKind to a .wav file under the
 * Global.P10_file folder and fills a ComboBox so a user can pick one. playmciMusic checks the
 * Global.PlaySound switch, the None choice and whether the file exists, then passes a quoted
 * "play" command through mciMusic to mciSendString. mciSendString pulls the path back out of that
 * command and plays it with SoundPlayer.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace FIXOMS.util
{
    public class sound
    {
        #region 播放聲音宣告
        /// <summary>
        /// The order here matches the indexes used in LoadSound2Combo, so None is 0 and
        /// You_ve_Got_Message is 12.
        /// </summary>
        public enum SoundKind
        {
            None,
            Airplane,
            Ambulance,
            Chimes,
            Ding,
            Door,
            Error,
            Horn,
            Notify,
            Ring,
            Telephone,
            Typewriter,
            You_ve_Got_Message
        }
        /// <summary>
        /// Always returns true once Console.Beep returns; an exception from Console.Beep propagates
        /// instead.
        /// </summary>
        public static bool Beep(int freq, int dur) { Console.Beep(freq, dur); return true; }
        /// <summary>
        /// Direct P/Invoke of the winmm PlaySound function.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "PlaySound")]
        public static extern bool PlaySoundDLL(string pszSound, int hmod, int fdwSound);
        /// <summary>
        /// Only the text from the first double quote onward is used, with the quotes trimmed. For
        /// example, play "C:\app\sound\ding.wav" plays C:\app\sound\ding.wav. The command word and
        /// the other three arguments are ignored, and it always returns 0. Play starts the sound
        /// and returns without waiting for it to finish.
        /// </summary>
        public static int mciSendString(string m_strCmd, string m_strReceive, int m_v1, int m_v2) { new System.Media.SoundPlayer(m_strCmd.Substring(m_strCmd.IndexOf('"')).Trim('"')).Play(); return 0; }
        #endregion

        #region 載入聲音
        /// <summary>
        /// DropDownList stops free typing, so the selection is always one of the enum values. The
        /// items are stored as SoundKind values, not strings. The index equals the enum value only
        /// when the box starts empty.
        /// </summary>
        public static void LoadSound2Combo(ref ComboBox ComboBox0)
        {
            ComboBox0.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox0.Items.Insert(0, sound.SoundKind.None);
            ComboBox0.Items.Insert(1, sound.SoundKind.Airplane);
            ComboBox0.Items.Insert(2, sound.SoundKind.Ambulance);
            ComboBox0.Items.Insert(3, sound.SoundKind.Chimes);
            ComboBox0.Items.Insert(4, sound.SoundKind.Ding);
            ComboBox0.Items.Insert(5, sound.SoundKind.Door);
            ComboBox0.Items.Insert(6, sound.SoundKind.Error);
            ComboBox0.Items.Insert(7, sound.SoundKind.Horn);
            ComboBox0.Items.Insert(8, sound.SoundKind.Notify);
            ComboBox0.Items.Insert(9, sound.SoundKind.Ring);
            ComboBox0.Items.Insert(10, sound.SoundKind.Telephone);
            ComboBox0.Items.Insert(11, sound.SoundKind.Typewriter);
            ComboBox0.Items.Insert(12, sound.SoundKind.You_ve_Got_Message);
        }
        #endregion

        #region 取得檔名
        /// <summary>
        /// Returns an empty string for None or any value not listed.
        /// </summary>
        private static string SoundPath(SoundKind SoundKind0)
        {
            string Path = "";
            switch (SoundKind0)
            {
                case SoundKind.Airplane:
                    Path = Global.P10_file + "\\sound\\Airplane.wav";
                    break;
                case SoundKind.Ambulance:
                    Path = Global.P10_file + "\\sound\\ambul.wav";
                    break;
                case SoundKind.Chimes:
                    Path = Global.P10_file + "\\sound\\chimes.wav";
                    break;
                case SoundKind.Ding:
                    Path = Global.P10_file + "\\sound\\ding.wav";
                    break;
                case SoundKind.Door:
                    Path = Global.P10_file + "\\sound\\Door.wav";
                    break;
                case SoundKind.Error:
                    Path = Global.P10_file + "\\sound\\error.wav";
                    break;
                case SoundKind.Horn:
                    Path = Global.P10_file + "\\sound\\horn.wav";
                    break;
                case SoundKind.Notify:
                    Path = Global.P10_file + "\\sound\\notify.wav";
                    break;
                case SoundKind.Ring:
                    Path = Global.P10_file + "\\sound\\Ring.wav";
                    break;
                case SoundKind.Telephone:
                    Path = Global.P10_file + "\\sound\\Telephone.wav";
                    break;
                case SoundKind.Typewriter:
                    Path = Global.P10_file + "\\sound\\Typewriter.wav";
                    break;
                case SoundKind.You_ve_Got_Message:
                    Path = Global.P10_file + "\\sound\\You_ve_Got_Message.wav";
                    break;
            }
            // Backslashes become the platform separator, so on a system that uses '/', the path
            // P10_file\sound\ding.wav becomes P10_file/sound/ding.wav.
            Path = Path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            return Path;
        }
        #endregion

        #region 發出聲音
        public static void playBeep()
        {
            // An 800 Hz tone lasting 80 ms.
            util.sound.Beep(800, 80);
        }
        
        public static void playmciMusic(SoundKind SoundKind0)
        {
            try
            {
                // The checks run in this order: global switch, None, then file existence. None
                // never reaches SoundPath.
                if (!Global.PlaySound) return;
                if (SoundKind0 == SoundKind.None) return;
                string getFileName = sound.SoundPath(SoundKind0);
                if (!System.IO.File.Exists(getFileName))
                {
                    Global.loggerLog.Warn("Sound file can't be found" + getFileName);
                    return;
                }
                mciMusic(getFileName, "play");
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a sound problem never interrupts the
                // caller.
                Global.loggerLog.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Win32API mci 播放音樂
        /// </summary>
        /// <param name="path"></param>
        /// <param name="command"></param>
        private static void mciMusic(string path, string command)
        {
            //音樂播放
            string strReturn = string.Empty;//用來接收函數返回值，當播放本地資源時，始終為空
            // The quotes keep a path with spaces in one piece, and mciSendString relies on them to
            // find where the path starts.
            mciSendString(command + " \"" + path + "\"", strReturn, strReturn.Length, 0);//調用API播放音樂
        }
        #endregion

    }
}
