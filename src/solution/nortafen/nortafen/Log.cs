using System;
using System.IO;

namespace nortafen
{
    /// <summary>
    ///   Writes each stage of an install as one line of the install log file.
    /// </summary>
    public class Log
    {
        private string path;

        public Log(string path)
        {
            this.path = path;
        }

        public void Write(string text)
        {
            File.AppendAllText(path, text + Environment.NewLine);
        }
    }
}
