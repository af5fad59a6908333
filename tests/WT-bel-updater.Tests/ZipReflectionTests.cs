/*
 * Tests ZipReflection's static UnzipFile and CreateZipFile against real files in a temporary
 * folder. xUnit builds a new instance for each test, so every test gets its own folder, created in
 * the constructor and removed in Dispose. Success is checked through the bool each call returns
 * and through the static ErrorMessage text.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;
using ZIPPER;

namespace WT_bel_updater.Tests
{
    // ZipReflection runs on the DotNetZip embedded in the program itself.
    public class ZipReflectionTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ZipReflectionTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the game and out folders the tests create inside
            // it.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UnzipFile_LaysLangFolderOverGame()
        {
            string zip = Path.Combine(dir, "wt_be.zip");
            // The archive is built with System.IO.Compression rather than ZipReflection, so this
            // test checks extraction on its own.
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string name in new[] { "lang/menu.csv", "lang/units.csv" })
                    using (StreamWriter writer = new StreamWriter(archive.CreateEntry(name).Open()))
                        writer.Write("\"" + name + "\";\"Беларуская\"");
            }
            string game = Path.Combine(dir, "game");
            Directory.CreateDirectory(Path.Combine(game, "lang"));
            // The existing "old" menu.csv makes the test require overwriting, not a failure or a
            // skipped file.
            File.WriteAllText(Path.Combine(game, "lang", "menu.csv"), "old");

            // Passing ErrorMessage as the assertion message shows the reported error if the call
            // fails.
            Assert.True(ZipReflection.UnzipFile(zip, game), ZipReflection.ErrorMessage);

            Assert.Equal("\"lang/menu.csv\";\"Беларуская\"", File.ReadAllText(Path.Combine(game, "lang", "menu.csv")));
            Assert.Equal("\"lang/units.csv\";\"Беларуская\"", File.ReadAllText(Path.Combine(game, "lang", "units.csv")));
            Assert.Equal(string.Empty, ZipReflection.ErrorMessage);
        }

        [Fact]
        public void CreateZipFile_UnzipsBackToSameContent()
        {
            string data = Path.Combine(dir, "config.blk");
            File.WriteAllText(data, "debug{\n  testLocalization:b=yes\n}\n");
            string zip = Path.Combine(dir, "config.zip");
            string target = Path.Combine(dir, "out");

            Assert.True(ZipReflection.CreateZipFile(zip, data), ZipReflection.ErrorMessage);
            Assert.True(ZipReflection.UnzipFile(zip, target), ZipReflection.ErrorMessage);

            // The file is expected directly under target, so the entry is stored by file name
            // only, not by its full path.
            Assert.Equal(File.ReadAllText(data), File.ReadAllText(Path.Combine(target, "config.blk")));
        }

        [Fact]
        public void UnzipFile_MissingArchive_ReturnsFalseWithError()
        {
            // A missing archive must give false and set ErrorMessage rather than throw.
            Assert.False(ZipReflection.UnzipFile(Path.Combine(dir, "missing.zip"), dir));
            Assert.NotEmpty(ZipReflection.ErrorMessage);
        }
    }
}
