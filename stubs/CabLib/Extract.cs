// Stand-in for the CabLib library, which no package registry serves: only the member that the
// program calls. An .xsn form template is a cabinet file, so the work is handed to the cabextract
// command (Debian's cabextract package).
using System;
using System.Diagnostics;

namespace CabLib
{
    public class Extract
    {
        /// <summary>
        /// Unpacks every file of the cabinet into the folder; throws when extraction fails.
        /// </summary>
        public void ExtractFile(string cabFilePath, string targetFolder)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("cabextract", string.Format("-q -d \"{0}\" \"{1}\"", targetFolder, cabFilePath));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;

            using (Process process = Process.Start(startInfo))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("Can't extract " + cabFilePath + ": " + error);
                }
            }
        }
    }
}
