using System;
using System.IO;
using SynTools;
using Xunit;

namespace SynTools.Tests
{
    /// <summary>
    /// Points ClassConst.rep_travail and rep_log at one temporary folder before any test uses
    /// them, with the config.ini that Log reads once per process.
    /// </summary>
    public class TestFolder
    {
        public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SynTools-" + Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;

        public TestFolder()
        {
            Directory.CreateDirectory(Path);
            File.WriteAllText(Path + "config.ini", "[LOG]\nNIVEAU1=1\n");
            ClassConst.rep_travail = Path;
            ClassConst.rep_log = Path;
        }

        public static string TodayLog()
        {
            return File.ReadAllText(ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-log.txt");
        }
    }

    /// <summary>
    /// ClassConst's folders are process-wide, so every test class shares this collection and none
    /// run side by side.
    /// </summary>
    [CollectionDefinition("SynTools")]
    public class SynToolsCollection : ICollectionFixture<TestFolder>
    {
    }
}
