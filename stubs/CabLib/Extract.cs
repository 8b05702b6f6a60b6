// Stand-in for the CabLib library, which no package registry serves: only the member that the
// program calls. An .xsn form template is a cabinet file, so the work is handed to the cabextract
// command (Debian's cabextract package).
using System.Diagnostics;

namespace CabLib
{
    public class Extract
    {
        /// <summary>
        /// Unpacks every file of the cabinet into the folder. cabextract reports a file that it
        /// can't read on the console and leaves the folder without it, so the program's own
        /// loading then reports what is missing.
        /// </summary>
        public void ExtractFile(string cabFilePath, string targetFolder)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("cabextract", string.Format("-q -d \"{0}\" \"{1}\"", targetFolder, cabFilePath));
            startInfo.UseShellExecute = false;

            using (Process process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }
    }
}
