using System;
using System.IO;
using Internal.Build;
using Xunit;

namespace Program.Tests.InternalBuild
{
    public class DirectoryUtilTests
    {
        [Fact]
        public void CreatePath_CreatesTheFoldersOfAFilePath_SoTheFileCanBeWritten()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var file = Path.Combine(root, "a", "b", "file.txt");
            try
            {
                DirectoryUtil.CreatePath(file);

                Assert.True(Directory.Exists(Path.Combine(root, "a", "b")));
                Assert.False(Directory.Exists(file));
                File.WriteAllText(file, "x");
            }
            finally
            {
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }
    }
}
