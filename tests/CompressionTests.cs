/*
 * Tests the Compression class: the round trip for each type, null and empty input, the length
 * prefix written by the older GZIP method, and zipping a folder with ignored extensions and a
 * password. It belongs to the shared "SynTools" collection, so the temporary folders are set
 * before it runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SynTools;
using Xunit;

namespace SynTools.Tests
{
    [Collection("SynTools")]
    public class CompressionTests
    {
        /// <summary>
        /// Accents and guillemets make the text non-ASCII, so a round trip that lost the UTF-8
        /// encoding would fail.
        /// </summary>
        const string Texte = "Événement reçu à l'étape «gare» : ça marche";

        [Theory]
        [InlineData(EnumCompressionType.GZIP)]
        [InlineData(EnumCompressionType.Base64)]
        [InlineData(EnumCompressionType.SevenZIP)]
        public void CompressThenDecompressGivesTheText(EnumCompressionType type)
        {
            byte[] data = Compression.Compress(Texte, type);

            // The output must differ from the plain UTF-8 bytes, so a type that passed the text
            // through unchanged would fail.
            Assert.NotEqual(Encoding.UTF8.GetBytes(Texte), data);
            Assert.Equal(Texte, Compression.Decompress(data, type));
        }

        [Fact]
        public void NullOrEmptyGivesNullAndNullDataGivesEmpty()
        {
            // Compress gives null for null or empty text, while Decompress of null gives an empty
            // string rather than null.
            Assert.Null(Compression.Compress(null, EnumCompressionType.GZIP));
            Assert.Null(Compression.Compress("", EnumCompressionType.SevenZIP));
            Assert.Equal(string.Empty, Compression.Decompress(null, EnumCompressionType.Base64));
        }

#pragma warning disable 618
        [Fact]
        public void GzipCompressOldStartsWithTheLengthOfTheText()
        {
            byte[] data = Compression.GZIP_CompressOld(Texte);

            // The first four bytes are the UTF-8 byte count as BitConverter writes an int in the
            // machine's byte order, and the rest is an ordinary GZIP stream.
            Assert.Equal(BitConverter.GetBytes(Encoding.UTF8.GetByteCount(Texte)), data.Take(4).ToArray());
            Assert.Equal(Texte, Compression.Decompress(data.Skip(4).ToArray(), EnumCompressionType.GZIP));
        }
#pragma warning restore 618

        [Fact]
        public void CompressDirectoryLeavesOutIgnoredExtensions()
        {
            string source = TestFolder.Path + "zip.source" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(source + "sous");
            File.WriteAllText(source + "a.txt", "premier");
            File.WriteAllText(source + "sous" + Path.DirectorySeparatorChar + "b.txt", "second");
            File.WriteAllText(source + "c.tmp", "ignoré");
            // d.v2.tmp checks that a name with another dot before its extension is still ignored
            // when that extension is listed.
            File.WriteAllText(source + "d.v2.tmp", "ignoré");
            string zipPath = TestFolder.Path + "archive.zip";

            // ExtensionFileIgnored is a "|"-separated list of extensions without dots.
            Compression.SevenZip_CompressDirectory(source, zipPath, new SevenZipParameter
            {
                ExtensionFileIgnored = "tmp|log",
                Password = "secret",
                ParallelDeflateMaxBufferPairs = 4,
            });

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipPath))
            {
                string[] names = zip.Entries.Select(e => e.FileName).OrderBy(n => n).ToArray();
                Assert.Equal(2, names.Length);
                // Entry names use "/" and end with the source folder's own name, so that folder is
                // kept in each stored path.
                Assert.EndsWith("zip.source/a.txt", names[0]);
                Assert.EndsWith("zip.source/sous/b.txt", names[1]);
                Assert.All(zip.Entries, e => Assert.True(e.UsesEncryption));

                MemoryStream contenu = new MemoryStream();
                // Extracting with the same password proves that the encrypted content comes back
                // intact.
                zip.Entries.First(e => e.FileName.EndsWith("b.txt")).ExtractWithPassword(contenu, "secret");
                Assert.Equal("second", Encoding.UTF8.GetString(contenu.ToArray()));
            }

            // With default parameters nothing is ignored, so all four files are stored, the two
            // .tmp files included.
            Compression.SevenZip_CompressDirectory(source, zipPath, new SevenZipParameter());
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipPath))
                Assert.Equal(4, zip.Entries.Count);
        }
    }
}
