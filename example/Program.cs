/*
 * Checks for two arguments, points the library's working and log folders at the given folder, then
 * passes the text through each compression type, an INI file, an XML-to-JSON-and-back conversion
 * and a log line, printing each result. Returns 1 on bad usage and 0 otherwise.
 */
using System;
using System.IO;
using System.Security;
using SynTools;
using SynTools.DataParsing;

namespace SynToolsExemple
{
    /// <summary>
    /// Runs some of the library's jobs, as a caller would, on a folder and a text given as
    /// arguments.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The empty-text check matters because Compress returns null for empty text, as the
            // tests show, and the loop below reads the Length of its result.
            if (args.Length != 2 || string.IsNullOrEmpty(args[1]))
            {
                Console.WriteLine("Usage : SynToolsExemple.exe <dossier> <texte>");
                return 1;
            }
            // The trailing separator is needed because the library's folders are joined by plain
            // string concatenation, as "config.ini" and the log name below show; "out" becomes the
            // full path of out followed by the separator.
            string dossier = Path.GetFullPath(args[0]) + Path.DirectorySeparatorChar;
            string texte = args[1];
            Directory.CreateDirectory(dossier);
            // Both folders must be set before any library call that writes a file or a log line.
            ClassConst.rep_travail = dossier;
            ClassConst.rep_log = dossier;

            // Enum.GetValues yields GZIP, Base64 and SevenZIP, and each is decompressed with the
            // same type it was compressed with.
            foreach (EnumCompressionType type in Enum.GetValues(typeof(EnumCompressionType)))
            {
                byte[] donnees = Compression.Compress(texte, type);
                Console.WriteLine("{0} : {1} octets, {2}", type, donnees.Length, Compression.Decompress(donnees, type));
            }

            IniFile ini = new IniFile(dossier + "config.ini");
            ini.IniWriteValue("EXEMPLE", "TEXTE", texte);
            Console.WriteLine("config.ini : " + ini.IniReadValue("EXEMPLE", "TEXTE"));

            // Escape turns &, <, > and quotes into entities, so any text stays well-formed inside
            // the message element.
            string json = XMLJson.XMLToJson("<SyncCom><message>" + SecurityElement.Escape(texte) + "</message></SyncCom>");
            Console.WriteLine("JSON : " + json);
            Console.WriteLine("XML : " + XMLJson.JsonToXML(json));

            Log.Ecrire("Exemple : " + texte, Log.NIVEAULOG.MESSAGE);
            // Prints the expected log path: rep_log, then today's date as yyyyMMdd, then
            // "-log.txt".
            Console.WriteLine("Log : " + ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-log.txt");
            return 0;
        }
    }
}
