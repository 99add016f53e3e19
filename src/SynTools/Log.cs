/*
 * Appends timestamped lines to text log files, one file per subject and, for most subjects, one
 * per day. Every public method builds a path under ClassConst.rep_log, mostly the yyyyMMdd date
 * followed by a fixed suffix, and hands it to _ecrire, which does all formatting and writing. Two
 * switches, NIVEAU1 and BENCH in the LOG section of config.ini under ClassConst.rep_travail, are
 * read once when the class is first used, so a change to the file takes effect only in a new
 * process. _ecrire discards every exception, so a failed write loses the line without notice.
 */
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;

namespace SynTools
{
    /// <summary>
    /// Class to manage log print
    /// </summary>
    public static class Log
    {
        #region Enumerate
        /// <summary>
        /// Only ERREUR and EXCEPTION get a tag in the line. INFO lines are dropped unless NIVEAU1
        /// is "1", while MESSAGE and DEBUG pass no filter and are written untagged.
        /// </summary>
        public enum NIVEAULOG
        {
            INFO,
            EXCEPTION,
            ERREUR,
            MESSAGE,
            DEBUG
        }
        #endregion Enumerate

        #region Var
        static IniFile myIni = new IniFile(ClassConst.rep_travail + "config.ini");
        /// <summary>
        /// This is an exact string match: only the value "1" enables INFO lines, and any other
        /// value leaves them off.
        /// </summary>
        static bool EcrireInfo = myIni.IniReadValue("LOG", "NIVEAU1") == "1";
        static bool bo_Bench = myIni.IniReadValue("LOG", "BENCH") == "1";
        /// <summary>
        /// The process name is read once and prefixed to every line, so lines from different
        /// executables that share a file can be told apart.
        /// </summary>
        static string nomApp = Process.GetCurrentProcess().ProcessName;
        /// <summary>
        /// When true, EcrireSyncServ also echoes its lines to the console; no other method here
        /// reads this field.
        /// </summary>
        public static bool DebugMode = false;
        #endregion Var

        #region Function
        public static void bench(string quoi)
        {
            // Bench lines are written at MESSAGE level, so once BENCH is "1" they are not affected
            // by the NIVEAU1 filter.
            if (!bo_Bench) return;
            _ecrire(quoi, NIVEAULOG.MESSAGE, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-bench.txt");
        }

        /// <summary>
        /// write log for web service
        /// </summary>
        /// <param name="texte">log texte</param>
        /// <param name="niveau">leve du log</param>
        public static void wsEcrire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-ws_log.txt");
        }

        /// <summary>
        /// write log for network msg
        /// </summary>
        /// <param name="texte">log texte</param>
        /// <param name="niveau">leve du log</param>
        public static void MessageReseauEcrire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-network_log.txt");
        }


        /// <summary>
        /// write log for Root
        /// </summary>
        /// <param name="texte">log texte</param>
        /// <param name="niveau">leve du log</param>
        public static void EcrireRoot(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-root_log.txt");
        }

        /// <summary>
        /// Write log
        /// </summary>
        public static void Ecrire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-log.txt");
        }

        /// <summary>
        /// Write log
        /// </summary>
        public static void EcrireSyncClient(string texte, NIVEAULOG niveau, string ch_V_Guid)
        {
            // The caller's identifier becomes part of the file name, giving one file per
            // identifier per day, for example SyncClientLog-yyyyMMdd-<id>.txt.
            _ecrire(texte, niveau, ClassConst.rep_log + "SyncClientLog-" + DateTime.Now.ToString("yyyyMMdd") + "-" + ch_V_Guid + ".txt");
        }

        public static void EcrireSQL(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-SQLERRORlog.txt");
        }
        /// <summary>
        /// Write SyncServ log
        /// </summary>
        public static void EcrireSyncServ(string texte, NIVEAULOG niveau)
        {
            if (DebugMode)
                Console.WriteLine("{0} : {1}", niveau.ToString(), texte);
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-syncServer.txt");
        }

        /// <summary>
        /// Write Syn FTP log
        /// </summary>
        public static void EcrireSynFTP(string sData, NIVEAULOG eLevel)
        {
            _ecrire(sData, eLevel, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-synFTP.txt");
        }

        public static void EcrireSynchroLocalReception(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-SynchroLocalReception.txt");
        }

        public static void EcrireSynchroPrioritaire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-SynchroPrioritaire.txt");
        }

        public static void EcrireSynchroLocalEmission(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-SynchroLocalEmission.txt");
        }

        public static void EcrireSynchroDistante(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-SynchroDistante.txt");
        }

        public static void EcrireLogConnexionServeurDistant(string texte)
        {
            // This path has no date, so every call shares one file that keeps growing, and the
            // level is fixed to MESSAGE.
            _ecrire(texte, NIVEAULOG.MESSAGE, ClassConst.rep_log + "LogConnexionServeurDistant.log");
        }

        /// <summary>
        /// Write Syn WS_Mobile log
        /// </summary>
        public static void wsMobileEcrire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-wsmobile_log.txt");
        }

        /// <summary>
        /// Write HTTP log
        /// </summary>
        public static void HttpEcrire(string texte, NIVEAULOG niveau)
        {
            _ecrire(texte, niveau, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-Loghttp.txt");
        }



        /// <summary>
        /// Ecrit le debug pour logpath
        /// </summary>
        /// <param name="texte">texte à écrire</param>
        public static void DebugEcrire(string texte)
        {
            _ecrire(texte, NIVEAULOG.MESSAGE, ClassConst.rep_log + DateTime.Now.ToString("yyyyMMdd") + "-Debug.log");
        }


        private static void _ecrire(string texte, NIVEAULOG niveau, string fichier)
        {
            try
            {
                // Null or empty text writes nothing and leaves no trace in any file.
                if (!String.IsNullOrEmpty(texte) && !String.IsNullOrEmpty(fichier))
                {
                    texte = nomApp + " : " + texte;
                    if (niveau == NIVEAULOG.INFO)
                    {
                        if (!EcrireInfo)
                            return;
                    }
                    try
                    {
                        // The file is opened in append mode for each line, created if missing, and
                        // closed again by the using block. If it cannot be opened, for example
                        // because another writer holds it, the inner catch drops the line.
                        using (StreamWriter writer = new StreamWriter(fichier, true))
                        {
                            //horodater avec heure date+ms
                            string horodate = DateTime.Now.ToShortDateString();
                            horodate += " " + DateTime.Now.ToShortTimeString();
                            // Seconds and milliseconds are appended without zero padding after the
                            // culture-dependent short date and time. At 14:05 with 7 s and 42 ms,
                            // an ERREUR line reads "<date> 14:05:7:42:  : ERREUR : <process> :
                            // <text>".
                            horodate += ":" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ": ";
                            switch (niveau)
                            {
                                case NIVEAULOG.ERREUR:
                                    texte = horodate + " : ERREUR : " + texte;
                                    break;
                                case NIVEAULOG.EXCEPTION:
                                    texte = horodate + " : EXCEPTION : " + texte;
                                    break;
                                default:
                                    texte = horodate + " : " + texte;
                                    break;
                            }
                            writer.WriteLine(texte);
                            writer.Close();
                        }

                    }
                    catch { }

                }
            }
            catch { }
        }

        #endregion Function
    }
}
