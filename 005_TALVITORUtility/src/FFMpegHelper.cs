/*
 * Converts audio files by building an ffmpeg command line and typing it into a hidden cmd.exe
 * process that first changes to the current directory. Each public method turns both paths into
 * paths relative to that directory, quotes them and hands the command to Cmd. Cmd waits up to a
 * minute and swallows every exception, so callers get no result or error.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows.Forms;

namespace TALVITOR.Utility
{

    public class FFMpegHelper
    {
        /// <summary>
        /// 将amr格式转换为MP3格式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AMRToMP3(string fileName, string targetFilName)
        {
            var currentDir = FileHelper.GetCurrentDirectory();
            // The trailing backslash lets repairFileName cut "C:\app\" from "C:\app\a.amr" and
            // leave just "a.amr".
            if (!currentDir.EndsWith("\\"))
            {
                currentDir = currentDir + "\\";
            }
            var c = "ffmpeg -i " + QuoteArgument(repairFileName(currentDir, fileName)) + " -f mp3 " + QuoteArgument(repairFileName(currentDir, targetFilName));
            Cmd(currentDir, c);
        }

        /// <summary>
        /// 将wav格式转换为amr格式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WavToAMR(string fileName, string targetFilName)
        {
            var currentDir = FileHelper.GetCurrentDirectory();
            if (!currentDir.EndsWith("\\"))
            {
                currentDir = currentDir + "\\";
            }
            // Encodes with the AMR-NB encoder at 12.2 kbit/s.
            var c = "ffmpeg -i " + QuoteArgument(repairFileName(currentDir, fileName)) + " -c:a libopencore_amrnb -ab 12.2k "
                    + QuoteArgument(repairFileName(currentDir, targetFilName));
            Cmd(currentDir, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Cmd(object path, object c)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "cmd.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();
                StreamWriter sw = p.StandardInput;
                // Both arguments are cast to string, so passing any other type throws, and the
                // catch below swallows it.
                if (((string)path).Length > 0)
                {
                    sw.WriteLine("cd  " + (string)path);
                }
                sw.WriteLine((string)c);
                sw.AutoFlush = true;
                sw.WriteLine("");
                sw.WriteLine("");
                sw.WriteLine("exit");
                sw.Close();
                // Waits at most 60000 ms; if ffmpeg is still running after that, the method
                // returns anyway and the process is not killed.
                p.WaitForExit(60000);
                p.Close();
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string repairFileName(object path, object fileName)
        {
            // A path outside the directory is returned unchanged and stays absolute.
            return ((string)fileName).StartsWith((string)path)
                ? ((string)fileName).Substring(((string)path).Length)
                : (string)fileName;
        }

        private static string QuoteArgument(string value)
        {
            // Quotes are removed rather than escaped, and null becomes an empty quoted argument
            // "".
            return "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
        }

    }
}
