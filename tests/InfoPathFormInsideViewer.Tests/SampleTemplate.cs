/*
 * Gives tests the path of the Sample folder beside the test binaries, copies its files into a new
 * temp folder that tests may change, and packs them into an .xsn cabinet by running gcab.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace InfoPathFormInsideViewer.Tests
{
    /// <summary>
    /// The sample template folder beside the tests, and copies of it.
    /// </summary>
    internal static class SampleTemplate
    {
        /// <summary>
        /// BaseDirectory is the folder the test assembly runs from.
        /// </summary>
        public static readonly string FolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample");

        public static string CopyToNewFolder()
        {
            string folderPath = Path.Combine(Path.GetTempPath(), "SampleTemplate" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folderPath);
            // Only top-level files are copied, and subfolders are left out.
            foreach (string filePath in Directory.GetFiles(FolderPath))
            {
                File.Copy(filePath, Path.Combine(folderPath, Path.GetFileName(filePath)));
            }
            return folderPath;
        }

        /// <summary>
        /// Packs the sample folder into an .xsn cabinet file with gcab.
        /// </summary>
        public static string PackXsn()
        {
            string xsnPath = Path.Combine(Path.GetTempPath(), "Sample" + Guid.NewGuid().ToString("N") + ".xsn");
            // Each path is quoted so that paths with spaces stay single arguments.
            string files = string.Join(" ", Directory.GetFiles(FolderPath).Select(f => "\"" + f + "\""));
            // With UseShellExecute false, gcab is started directly and must be found on the PATH.
            using (Process gcab = Process.Start(new ProcessStartInfo("gcab", "-c -n \"" + xsnPath + "\" " + files) { UseShellExecute = false }))
            {
                // Waiting for exit means the cabinet is finished before its path is returned.
                gcab.WaitForExit();
            }
            return xsnPath;
        }
    }
}
