/*
 * Holds the shared settings of the sync tools: working and log directories, share paths, web
 * service and maintenance URLs, separator characters, and the keyword strings exchanged between
 * sync peers. The mutable static fields can be reassigned at runtime, and the path helpers read
 * them on every call, so a change applies to later calls. The readonly and const members cannot
 * change after type initialization. rep_binaire is the only helper with a side effect: it creates
 * the directory it returns.
 */
using System;
using System.Runtime.CompilerServices;


namespace SynTools
{
    public static class ClassConst
    {
        public static int nbMessagesMaxPourBase = 10000;
        public static string cch_SupportTel = "00.00.00.00.00";
        public static string adresseMailSynchro = "team.synchro@example.com";
       
        //////////////////////////////////////
        //    REP DE TRAVAIL & REP DE LOG   //
        //////////////////////////////////////
        public static string rep_travail = @"c:\Vega5\syncom\";
        public static string rep_log = @"c:\Vega5\syncom\";
        /// <summary>
        /// An empty value means no override: rep_binaire then falls back to the binaires folder
        /// under rep_travail. The same holds for rep_WsBinaireTest in test mode.
        /// </summary>
        public static string rep_WsBinaire = "";
        public static string rep_WsBinaireTest = "";
        public static string rep_WsExportVM3 = @"\\fileserver.example\binaires$\Export";
        public static string rep_WsBinaryMobile = @"\\fileserver.example\binaires$\Mobile";
        public static string rep_Vega = @"c:\Vega5\";
        public static string rep_VegaFiles = @"c:\Vega5\fichiers\";

        /// <summary>
        /// Evaluated once, when the type is first initialized. Unlike the helper methods, it does
        /// not follow later changes to other fields.
        /// </summary>
        public static string rep_travailOLD = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\syncom\";

        public static string Path_LicenceFile = @"c:\Vega5\fichiers\Licence";
        public static readonly string Path_Doc_Synchro = @"c:\Vega5\outils\synchro";

        public static string File_TestUpload = "PresentationServicesVega.pdf";
        public static string Path_ServerFTPSavedRepertories = @"C:\DORSATIX\Sauvegarde_Vega";

        public static string Path_IniVGSYNC = @"c:\Vega5\vgsync.ini";
        public static string rep_ExportDirectory = "Export\\";
        public static string rep_Ack = "Ack\\";

        public static bool ModeWebService = false;
        public static bool VerifieSignature = true;

        public static bool wstrace = false;//utilisé pour jouer ce n'est pas un readOnly (comme networktrace et resteConnecte)
        public static bool networktrace = false;
        public static bool resteConnecteFdb = false;

        public static int PortWebServerGare = 5050;

        /// <summary>
        /// Static field initializers run in textual order. SERVER_IP and SERVER_PORT must stay
        /// declared above the URLs built from them, otherwise those URLs would be concatenated from
        /// null and lose the host and port.
        /// </summary>
        public static readonly string SERVER_IP   = "203.0.113.10";
        public static readonly string SERVER_PORT = "8080";
        public static readonly string URLSERVERPROD = @"https://remote-sync.example/WS_Synchro/ServiceDonnees.asmx";
        public static readonly string URLSERVERPRODBASETEST = @"https://remote-sync.example/WS_SynchroTest/ServiceDonnees.asmx";
        
        public static readonly string URLTEST = "http://" + SERVER_IP + ":" + SERVER_PORT + "/WebServiceSynchroDonneesTest/ServiceDonnees.asmx";
        public static readonly string URLPROD = "http://" + SERVER_IP + ":" + SERVER_PORT + "/WebServiceDonnees_deploy/ServiceDonnees.asmx";
        
        public static readonly string URLMAINTENANCE = "http://" + SERVER_IP + ":" + SERVER_PORT + "/WcfMaintenance/WcfRemoteSynchoMaintenance.svc";
        public static readonly string URLMAINTENANCEPROD = @"https://remote-sync.example/WcfMaintenance/WcfRemoteSynchoMaintenance.svc";

        public static readonly string EXTENSIONBINARYFILEVM3 = ".vegam3";
        /// <summary>
        /// On a 64-bit system the PROGRAMFILES(X86) variable is set and gives the 32-bit program
        /// folder. When it is absent the ?? operator falls back to the standard Program Files
        /// folder. Computed once at type initialization.
        /// </summary>
        public static readonly string CONST_SYNSYNCSERVER_DIRECTORY = (System.Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") ?? System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)) + @"\Epsilog\SynSyncServer";


        //////////////////////////////////////
        /// SYNCHRONISATION                //
        //////////////////////////////////////
        public const string fichiertravail = "network";
        public const string eventFile = "event.txt";
        /// <summary>
        /// Given as character codes; SynList joins its entries with sep, so peers that split on it
        /// depend on this exact code.
        /// </summary>
        public const char sep = (char)94;
        public const char sepListe = (char)36;
        public const char sepInfosApplication = (char)163;
        public const string extensionMessages = ".xml";
        public const string nameDB = "database.fdb";

        // creation des constantes pour les string fixes
        public const string methode_AddAPP = "APPADD";
        public const string methode_RemoveAPP = "APPDEL";
        public const string methode_AddPartage = "PARTAGEADD";
        public const string methode_RemovePartage = "PARTAGEDEL";
        public const string methode_MessageRecu = "MESSAGERECU";

        public const string typedestWS = "WS";

        //////////////////////////////////////
        /// SYNCHRONISATION LAN            //
        //////////////////////////////////////
        public const string DestTitan = "TITAN";
        public const string DestMobile = "MOBILE";

        public const string RESEAULOCALMESSAGEOUI = "OUI";
        public const string RESEAULOCALMESSAGENON = "NON";
        public const string RESEAULOCALMESSAGEMPT = "montparnasse";
        public const string RESEAULOCALMESSAGEESTENBASE = "estenbase";
        public const string RESEAULOCALMESSAGEUNMESSAGE = "message";
        public const string RESEAULOCALMESSAGEUNGROSMESSAGE = "messagegros";
        public const string RESEAULOCALMESSAGEUNMESSAGEBINAIRE = "messagebinaire";
        public const string RESEAULOCALMESSAGEUNMESSAGEBINAIREOK = "messagebinaireok";
        public const string RESEAULOCALMESSAGEUNMESSAGEBINAIREENERREUR = "messagebinaireerreur";
        public const string RESEAULOCALMESSAGETRANSMIS = "transmis";
        public const string RESEAULOCALMESSAGEZIP = "ZIP";


        /////////////////////////////////////////
        ///         SynSyncServer              //
        ////////////////////////////////////////
        public const string PING = "ping";
        public const string PONG = "pong";
        public const string BROADCAST = "BROADCAST";
        public const string REPBROADCAST = "REPBROADCAST";

        public const string MESSAGEBINAIREADD = "BINAIRE_Add";
        public const string MESSAGEBINAIREDEL = "BINAIRE_Del";
        public const string MESSAGESTARTEXPORT = "EXPORT_Start";

        /////////////////////////////////////////
        // VERSION DLL SYNCHRO        ///////////
        ////////////////////////////////////////
        public const string VERSION1_1 = "1.1";
        public const string VERSION1_2 = "1.2";
        public const string VERSION1_3 = "1.3";
        public const string VERSION1_4 = "1.4";
        public const string VERSION1_5 = "1.5";
        public const string VERSION1_6 = "1.6";
        public const string VERSION1_7 = "1.7";
        /// <summary>
        /// Holds 0, separate from the VERSION1_x strings above.
        /// </summary>
        public const int VersionDLL = 0;

        public static string rep_histo()
        {
            // Rebuilt from rep_travail on each call, so it follows any runtime reassignment of
            // that field.
            return rep_travail + @"\histo\";
        }

        public static string rep_program()
        {
            return rep_Vega;
        }

        public static string rep_binaire(bool _test = false)
        {

            // Default location when no override applies: rep_travail followed by binaires\.
            string rep=rep_travail + @"binaires\";
            // The _test flag picks which override is consulted. For example, with _test true and
            // rep_WsBinaireTest empty, the result stays the default even when rep_WsBinaire is
            // set.
            if (!_test)
            {
                if (!String.IsNullOrEmpty(rep_WsBinaire))
                    rep = rep_WsBinaire;

            }
            else
            {
                if (!String.IsNullOrEmpty(rep_WsBinaireTest))
                    rep = rep_WsBinaireTest;
            }

            // Callers always get an existing directory. CreateDirectory also builds missing parent
            // folders, and throws if the location cannot be created, for example an unreachable
            // share.
            if (!System.IO.Directory.Exists(rep))
            {
                System.IO.Directory.CreateDirectory(rep);
            }
            return rep;
        }

    }
}
