using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using Ionic;
using Ionic.Zip;
using Ionic.Zlib;
using System.Windows.Forms;
using NLog.Internal;

namespace SynTools
{
    #region Compression
    #region Struct SevenZipParameter
    /// <summary>
    /// Struct Set all parameter to use by 7zip to compress data
    /// </summary>
    public struct SevenZipParameter
    {

        /// <summary>
        /// Level of compression to add into cache cabsyn
        /// </summary>
        public Ionic.Zlib.CompressionLevel CompressionLevel { get; set; }

        /// <summary>
        /// Determine to use ZIP64 or not
        /// </summary>
        public Ionic.Zip.Zip64Option UseZip64WhenSaving { get; set; }

        /// <summary>
        /// MaxOutputSegmentSize
        /// </summary>
        public int MaxOutputSegmentSize { get; set; }
        /// <summary>
        /// AlternateEncoding Usage, Always or not
        /// </summary>
        public Ionic.Zip.ZipOption AlternateEncodingUsage { get; set; }
        /// <summary>
        /// Type of encoding Unicode by exemple
        /// </summary>
        public System.Text.Encoding AlternateEncoding { get; set; }
        /// <summary>
        /// Event to follow progress
        /// </summary>
        public EventHandler<SaveProgressEventArgs> SaveProgress { get; set; }
        /// <summary>
        /// Event to catch Zip error
        /// </summary>
        public EventHandler<ZipErrorEventArgs> ZipError { get; set; }

        /// <summary>
        /// Comment to add into zip file compressed
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// Methode of compression, deflate by exemple
        /// </summary>
        public Ionic.Zip.CompressionMethod CompressionMethod { get; set; }
        /// <summary>
        /// Encryption Algorithm, AES256 by exemple
        /// </summary>
        public Ionic.Zip.EncryptionAlgorithm Encryption { get; set; }
        /// <summary>
        /// Password used to crypt data
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// List of extenssion file to ignore when compressing
        /// </summary>
        public string ExtensionFileIgnored { get; set; }
        /// <summary>
        /// Number max of file compressed at same time
        /// </summary>
        public int ParallelDeflateMaxBufferPairs { get; set; }
        /// <summary>
        /// Like every member here but ParallelDeflateMaxBufferPairs, this is copied unchanged onto
        /// the ZipFile by LoadSevenZipParameter. A default-constructed struct leaves it at zero or
        /// null, and that value is still assigned.
        /// </summary>
        public long ParallelDeflateThreshold { get; set; }
        public Boolean SortEntriesBeforeSaving { get; set; }
        public Ionic.Zlib.CompressionStrategy Strategy { get; set; }
        public Delegate SaveProgressMethode { get; set; }

    }
    #endregion Struct SevenZipParameter

    /// <summary>
    /// Class to compress and uncompress data stream, 
    /// with different method (GZIP,SevenZIP or Base64)
    /// </summary>
    public static class Compression
    {
        #region public Functions
        #region Compress / Decompress
        /// <summary>
        /// Compress Data using the type of compression selected
        /// </summary>
        /// <param name="StringToCompress">Data to compress as String</param>
        /// <param name="type">Type of Compression</param>
        /// <returns>Byte contains compressed data</returns>
        public static byte[] Compress(string StringToCompress, EnumCompressionType type)
        {
            // A null or empty string returns null, not an empty array, and so does an unknown
            // type. Callers must check for null.
            if (! String.IsNullOrEmpty(StringToCompress))
            {
                // The three formats are not interchangeable: Decompress must be given the same
                // type that was used here.
                switch (type)
                {
                    case EnumCompressionType.GZIP:
                        return GZIP_Compress(StringToCompress);
                    case EnumCompressionType.Base64:
                        return base64_encode(StringToCompress);
                    case EnumCompressionType.SevenZIP:
                        return SevenZIP_Compress(StringToCompress);
                    default:
                        return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Decompress data using the type of compression selected
        /// </summary>
        /// <param name="DataToDecompress"> Data to decompress as byte</param>
        /// <param name="type">Type of Compression</param>
        /// <returns>Return datas uncomprssed as string</returns>
        public static string Decompress(byte[] DataToDecompress, EnumCompressionType type)
        {
            // Only null is short-circuited. Because Compress returns null for "", an empty string
            // round-trips as null and then as string.Empty.
            if (DataToDecompress != null)
            {
                switch (type)
                {
                    case EnumCompressionType.GZIP:
                        return GZIP_Decompress(DataToDecompress);
                    case EnumCompressionType.Base64:
                        return base64_decode(DataToDecompress);
                    case EnumCompressionType.SevenZIP:
                        return SevenZIP_Decompress(DataToDecompress);
                    default:
                        return string.Empty;
                }
            }
            else
                return string.Empty;

        }
        #endregion Compress / Decompress

        #region Compress GZIP

        /// <summary>
        /// Gzip Compression
        /// </summary>
        /// <param name="StringToCompress">String to compress as Byte</param>
        /// <returns>Data in GZIp format</returns>
        [Obsolete("Use GZIP_Compress instead")]
        public static byte[] GZIP_CompressOld(string StringToCompress)
        {
            var uncompressedData = Encoding.UTF8.GetBytes(StringToCompress);
            var compressedStream = new MemoryStream();
            // leaveOpen is true so compressedStream is still readable after the gzip stream is
            // disposed, which is when the gzip trailer is written.
            using (var stream = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Compress, true))
            {
                stream.Write(uncompressedData, 0, uncompressedData.Length);
            }
            var buffer = new byte[compressedStream.Length];
            compressedStream.Position = 0;
            compressedStream.Read(buffer, 0, buffer.Length);

            // The output is a 4-byte length prefix followed by the gzip data. The prefix uses
            // BitConverter's machine byte order, so "Hello" (5 UTF-8 bytes) starts with 05 00 00
            // 00 on x86/x64. GZIP_Decompress does not expect this prefix.
            var destinationArray = new byte[buffer.Length + 4];
            Buffer.BlockCopy(buffer, 0, destinationArray, 4, buffer.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(uncompressedData.Length), 0, destinationArray, 0, 4);

            return destinationArray;
        }


        /// <summary>
        /// Copy Strem from input to output
        /// </summary>
        /// <param name="input">Original Iput stream</param>
        /// <param name="output">Result output Stream </param>
        public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            // Copies in 32 KB chunks from the input's current position until Read returns 0.
            // Neither stream is rewound or flushed here.
            byte[] buffer = new byte[32768];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        #endregion Compress GZIP

        #region Compress base64

        /// <summary>
        /// base64 encoding
        /// </summary>
        /// <param name="StringToCompress">String to compress as Byte</param>
        /// <returns>Data in base64 format</returns>
        private static byte[] base64_encode(string StringToCompress)
        {
            if (!String.IsNullOrEmpty(StringToCompress))
            {
                byte[] encData_byte = System.Text.Encoding.UTF8.GetBytes(StringToCompress);
                if (encData_byte != null)
                    return System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(encData_byte));
            }
            return null;
        }

        /// <summary>
        /// base64 decoding
        /// </summary>
        /// <param name="data">Data to decompress as byte</param>
        /// <returns>Data decompressed as string</returns>
        private static string base64_decode(byte[] data)
        {
            if (data != null)
            {
                // Throws FormatException if the bytes are not valid Base64 text.
                byte[] decData_byte = Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(data));
                return System.Text.Encoding.UTF8.GetString(decData_byte);
            }
            else
                return String.Empty;
        }

        #endregion Compress base64

        #region Compress GZIP

        /// <summary>
        /// Compress data in GZIP format
        /// </summary>
        /// <param name="StringToCompress">String to compress as Byte</param>
        /// <returns>Data in GZIp format</returns>
        private static byte[] GZIP_Compress(string StringToCompress)
        {
            byte[] compressedData = null;
            if (!String.IsNullOrEmpty(StringToCompress))
            {
                byte[] encData_byte = Encoding.UTF8.GetBytes(StringToCompress);
                using (MemoryStream msDataStream = new MemoryStream())
                {
                    // The gzip stream must be disposed before ToArray, because the trailer is only
                    // written on dispose. ToArray still works after the MemoryStream has been
                    // closed by that dispose.
                    using (System.IO.Compression.GZipStream gzOut = new System.IO.Compression.GZipStream(msDataStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        gzOut.Write(encData_byte, 0, encData_byte.Length);
                    }
                    compressedData = msDataStream.ToArray();
                }
            }
            return compressedData;
        }

        /// <summary>
        /// Decompress datas in GZIP format
        /// </summary>
        /// <param name="data">Data to decompress as Byte</param>
        /// <returns>Data in String format</returns>
        private static string GZIP_Decompress(byte[] data)
        {
            string ret = string.Empty;
            // Data without a valid gzip header throws InvalidDataException, which is not caught
            // here.
            if (data != null)
            {
                using (MemoryStream msInt = new MemoryStream(data))
                {
                    using (System.IO.Compression.GZipStream gzIn = new System.IO.Compression.GZipStream(msInt, System.IO.Compression.CompressionMode.Decompress))
                    {
                        using (MemoryStream msOut = new MemoryStream())
                        {
                            byte[] bufferOut = new byte[4096];
                            int sizeRead = 0;
                            // déziper
                            while ((sizeRead = gzIn.Read(bufferOut, 0, bufferOut.Length)) > 0)
                            {
                                msOut.Write(bufferOut, 0, sizeRead);
                            }
                            // restitution du fichier initial
                            ret = Encoding.UTF8.GetString(msOut.ToArray());
                        }
                    }
                }
            }
            return ret;
        }

        #endregion Compress GZIP

        #region Compress 7zip

        /// <summary>
        /// Compress string to  7zip
        /// </summary>
        /// <param name="value"></param>
        /// <Returns>Byte array containing compressed data.</Returns>
        private static byte[] SevenZIP_Compress(string value, Ionic.Zlib.CompressionLevel eCompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression)
        {
            byte[] retVal = null;
            if (!String.IsNullOrEmpty(value))
            {
                byte[] uncompressedData = Encoding.UTF8.GetBytes(value);

                // Compress the data, Serializes it and write/store it onto a byte array


                using (MemoryStream serializationStream = new MemoryStream())
                {
                    // This writes raw deflate data with no zlib or gzip header.
                    // SevenZIP_Decompress reads it with System.IO.Compression.DeflateStream, and
                    // the two interoperate only because both use raw deflate. Compress always uses
                    // the default level, BestCompression.
                    using (Stream dataCompressedStream = new Ionic.Zlib.DeflateStream(serializationStream, Ionic.Zlib.CompressionMode.Compress, eCompressionLevel))
                    {
                        dataCompressedStream.Write(uncompressedData, 0, uncompressedData.Length);
                    }
                    // As with gzip, the deflate stream must be closed before ToArray so the final
                    // block is flushed.
                    retVal = serializationStream.ToArray();
                }
            }
            return retVal;
        }


        /// <summary>
        /// Uncompress data from 7ZIP
        /// </summary>
        /// <param name="data"> data to uncompress as byte</param>
        /// <returns>Data in String format</returns>
        private static string SevenZIP_Decompress(byte[] data)
        {
            string sDecompress = string.Empty;

            if (data != null)
            {
                using (MemoryStream dataCompressed = new MemoryStream())
                {
                    using (MemoryStream serializationStream = new MemoryStream(data))
                    {
                        using (Stream dataCompressStream = new System.IO.Compression.DeflateStream(serializationStream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            CopyStream(dataCompressStream, dataCompressed);
                        }
                    }
                    // Decoded as UTF-8, matching the encoding used in SevenZIP_Compress.
                    sDecompress = Encoding.UTF8.GetString(dataCompressed.ToArray());
                }
            }

            return sDecompress;
        }
        #endregion Compress 7zip

        #region Compress Directory 7zip

        /// <summary>
        /// Compress a directory into a zip file
        /// </summary>
        /// <param name="_path">Distination path</param>
        /// <param name="_OutZipFilePath">Output file compressed</param>
        /// <param name="_parameter">Object parameter uses for compression</param>
        public static void SevenZip_CompressDirectory(string _path, string _OutZipFilePath, SevenZipParameter _parameter)
        {
            string[] sListFile;                            // Liste the file to compress
            string[] sExtensionFileIgnored = { };           // List of extension file that need to be ignored by compressor

            try
            {
                using (ZipFile zip = new ZipFile())         // Compressor object
                {
                    // Settings are applied before any file is added.
                    LoadSevenZipParameter(zip, _parameter); // Load all parameters

                    // The ignore list is '|'-separated extensions without the dot, e.g. "tmp|log".
                    // Matching is exact and case-sensitive.
                    if (!String.IsNullOrEmpty(_parameter.ExtensionFileIgnored))
                        sExtensionFileIgnored = _parameter.ExtensionFileIgnored.Split('|');

                    sListFile = System.IO.Directory.GetFiles(_path, "*", System.IO.SearchOption.AllDirectories);

                    string sExtensionFile = "";

                    foreach (string sFile in sListFile)
                    {
                        sExtensionFile = "";

                        // The extension is the file's own, without its dot: "C:\v1.2\a.b.txt"
                        // gives "txt". A file with no extension gives "", which is skipped only
                        // when the list has an empty entry, e.g. "tmp|".
                        if (sFile.Split('.').Length > 1)
                            sExtensionFile = System.IO.Path.GetExtension(sFile).TrimStart('.');

                        if (!sExtensionFileIgnored.Contains(sExtensionFile))
                            zip.AddFile(sFile);
                        else
                            Console.WriteLine("On prend pas se fichier " + sFile);
                    }

                    zip.Save(_OutZipFilePath);
                }
            }
            catch (Exception e)
            {
                // Only the message is kept; the inner exception and its stack trace are not passed
                // on.
                throw new Exception("Erreur SevenZip_CompressDirectory :" + e.Message);
            }
        }

        /// <summary>
        /// Method to load 7zip parameter
        /// </summary>
        /// <param name="_zip">The ref to zip object used to add parameters</param>
        /// <param name="_parameter"> The ref to sevenzipparameter object to load all parameters</param>
        private static void LoadSevenZipParameter(ZipFile _zip, SevenZipParameter _parameter)
        {
            _zip.AlternateEncoding = _parameter.AlternateEncoding;
            _zip.AlternateEncodingUsage = _parameter.AlternateEncodingUsage;
            _zip.Comment = _parameter.Comment;
            _zip.CompressionLevel = _parameter.CompressionLevel;
            _zip.CompressionMethod = _parameter.CompressionMethod;
            _zip.Encryption = _parameter.Encryption;
            _zip.MaxOutputSegmentSize = _parameter.MaxOutputSegmentSize;
            // Zero, a default-constructed struct's value, keeps the library's own: it takes no value
            // below four.
            if (_parameter.ParallelDeflateMaxBufferPairs != 0)
                _zip.ParallelDeflateMaxBufferPairs = _parameter.ParallelDeflateMaxBufferPairs;
            _zip.ParallelDeflateThreshold = _parameter.ParallelDeflateThreshold;
            _zip.Password = _parameter.Password;
            _zip.SortEntriesBeforeSaving = _parameter.SortEntriesBeforeSaving;
            _zip.Strategy = _parameter.Strategy;
            _zip.UseZip64WhenSaving = _parameter.UseZip64WhenSaving;
            // Adding a null handler has no effect, so unset events are fine. The ZipFile is new on
            // each call, so handlers do not accumulate.
            _zip.SaveProgress += _parameter.SaveProgress;
            _zip.ZipError += _parameter.ZipError;

        }
        #endregion Compress Directory 7zip
        #endregion Public Functions
    }
    #endregion Compression

}
