using System;
using System.Media;

namespace BRIVATIX
{
    /// <summary>
    /// Plays a wave file (Deal.wav, Fail.wav, Order.wav ...) without waiting for it to end.
    /// </summary>
    public class Sound
    {
        /// <summary>
        /// Like the system's PlaySound, a file that cannot be played gives false and no error.
        /// </summary>
        public bool PlaySoundFile(string fileName)
        {
            try
            {
                SoundPlayer player = new SoundPlayer(fileName);
                player.Load();  // Mono's Play loads on a thread of its own, where a missing file's error ends the program
                player.Play();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
