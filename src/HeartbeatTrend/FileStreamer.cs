/*
 * Appends single lines to a file, creating its parent folder first, and reads a whole file back as
 * one string.
 */
using System.IO;

namespace HeartbeatTrend
{


    public class FileStreamer
    {
        public static void WriteLine(string path,string value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            using StreamWriter SW = new StreamWriter(path, true);
            SW.WriteLine(value);
        }

        public static string ReadAll(string path)
        {
            string result = "";

            using StreamReader SR = new StreamReader(path);
            result = SR.ReadToEnd();

            return result;
        }
    }
}
