/*
 * Plays one sound and exits. The path comes from the current user's registry value "soundpath"
 * under ceTwit\Settings, or falls back to Owl.wav beside the executable.
 */
using System;
using OpenNETCF.Media;
using Microsoft.Win32;
using System.IO;

namespace alertPlayer
{
    class Program
    {
        static void Main(string[] args)
        {
            String regPath = "";
            String soundFilePath = "";

            // A missing key leaves regPath empty, which selects the default file below.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("ceTwit\\Settings");
            if (key == null)
            {
                regPath = "";
            }
            else
            {
                try
                {
                    regPath = (String)key.GetValue("soundpath", "");
                }
                finally
                {
                    // The finally block closes the key even when the cast to String throws.
                    key.Close();
                }

            }
            // Empty or one-character values count as unset.
            if (regPath.Length < 2)
            {
                soundFilePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + "\\" + "Owl.wav";
            }
            else
            {
                soundFilePath = regPath;
            }

            OpenNETCF.Media.SoundPlayer myPlayer = new OpenNETCF.Media.SoundPlayer(soundFilePath);
            // PlaySync blocks until playback ends, so Dispose runs only afterwards.
            myPlayer.PlaySync();
            myPlayer.Dispose();
        }
    }
}
