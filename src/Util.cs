using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace assistant
{
    public class Util
    {
        /// <summary>
        /// Set when fmAssistant closes, so that a running batch login stops.
        /// </summary>
        public static bool exited = false;

        /// <summary>
        /// Waits the given milliseconds while the form keeps handling its messages.
        /// </summary>
        public static void delay(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// The file's MD5 in hex, or "" where the file does not exist.
        /// </summary>
        public static string md5_hash(string path)
        {
            if (!File.Exists(path)) return "";
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
            }
        }
    }
}
