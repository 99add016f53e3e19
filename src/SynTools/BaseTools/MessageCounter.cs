/*
 * Appends one semicolon-separated line per message to a CSV counter file, choosing the file by the
 * channel the message travelled through, with one file per TuyauType value under
 * ClassConst.rep_log. Callers only use AddMessage, which maps the channel to its path through
 * GetNameFile and writes while holding a shared lock.
 */
using System;
using System.IO;

namespace SynTools.BaseTools
{
	public static class MessageCounter
	{


		/// <summary>
		/// These paths are built once, when the type is first used, so the log folder is read from
		/// ClassConst.rep_log at that moment.
		/// </summary>
		static string cst_pathFileSycomVersGare = Path.Combine(ClassConst.rep_log, "CompteurMessageDeSycomVersGare.csv");
		static string cst_pathFileGareVersSyncom = Path.Combine(ClassConst.rep_log, "CompteurMessageDeGareVersSyncom.csv");
		static string cst_pathFileVersGare = Path.Combine(ClassConst.rep_log, "CompteurMessageDeGareVersGare.csv");


		static string cst_pathFileDeGare = Path.Combine(ClassConst.rep_log, "CompteurMessageDepuisGare.csv");


		static string cst_pathFileVersServeur = Path.Combine(ClassConst.rep_log, "CompteurMessageVersServeur.csv");
		static string cst_pathFileDuServeur = Path.Combine(ClassConst.rep_log, "CompteurMessageDuServeur.csv");


		public enum TuyauType
		{
			SycomVersGare=1,
			GareVersSyncom=2,
			VersGare=3,
			DeGare=4,
			VersServeur=5,
			DuServeur=6

		}

		static object m_objlock = new object();
		public static void AddMessage(TuyauType _typedutuyau,string _application, string _fonctionmessage, DateTime _datemessage, string _idmessage)
		{


			// The single static lock stops concurrent callers in this process from interleaving
			// lines or colliding on the same file.
			lock (m_objlock)
			{
				
				// Append mode adds to an existing file and creates it when it is absent.
				using (StreamWriter strmw = new StreamWriter(GetNameFile(_typedutuyau), true))
				{

					// The layout is date;application;function;id, with the date to the second;
					// fields are not quoted, so a semicolon inside a value adds a column.
					strmw.WriteLine(_datemessage.ToString("yyyy-MM-dd HH:mm:ss") + ";" + _application + ";" + _fonctionmessage + ";" + _idmessage);
					strmw.Flush();
				}// fin using
			}//fin lock


		}//fin methode



		/// <summary>
		/// Each of the six enum members has its own file; any other value falls through to the
		/// empty string.
		/// </summary>
		static string GetNameFile(TuyauType _typedutuyau)
		{
			switch(_typedutuyau)
			{
				case TuyauType.DeGare: return cst_pathFileDeGare;
				case TuyauType.DuServeur: return cst_pathFileDuServeur;
				case TuyauType.GareVersSyncom: return cst_pathFileGareVersSyncom;
				case TuyauType.SycomVersGare: return cst_pathFileSycomVersGare;
				case TuyauType.VersGare: return cst_pathFileVersGare;
				case TuyauType.VersServeur: return cst_pathFileVersServeur;
				default: return "";
			}
		}
	}
}
