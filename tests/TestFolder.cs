using System;
using System.IO;

namespace Cytetec.Tests
{
    /// <summary>A new empty folder under the system temp folder for one test.</summary>
    internal static class TestFolder
    {
        public static string Create(params string[] subFolders)
        {
            string path = Path.Combine(Path.GetTempPath(), "cytetec-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            foreach (string sub in subFolders)
                Directory.CreateDirectory(Path.Combine(path, sub));
            return path;
        }
    }
}
