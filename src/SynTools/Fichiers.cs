/*
 * Holds one file path and the text read from it, and writes that text back by overwriting or
 * appending. Lire loads the whole file into Contenu, whose private setter passes it through
 * FormatText, so the text kept is the file's text with the listed HTML entity names turned into
 * characters. Contenu is set nowhere else, so Sauvegarder and Ajouter write the last text read.
 * Before any Lire it is null: Sauvegarder then leaves an empty file and Ajouter writes nothing.
 */
using System;
using System.IO;
using System.Text;

namespace SynTools
{
	public class Fichiers
	{
        /// <summary>
        /// Récupère ou défini l'emplacement dufichier
        /// </summary>
		public string Emplacement { get; set; }

        private string _contenu;
        /// <summary>
        /// Récupère ou défini le contenu du fichier
        /// </summary>
        public string Contenu {
            get { return _contenu; }
            private set
            {
                // Every assignment is decoded here, so a file holding "x &gt; 0" is kept as "x >
                // 0"; the raw text is not kept anywhere.
                _contenu = FormatText(value);
            } 
        }


        #region Constructeur

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="emplacement">Emplacement du fichier</param>
		public Fichiers(string emplacement)
		{
            // A null or empty path is refused here, but the public Emplacement setter can still
            // clear it afterwards, which is why Lire and Ajouter check it again.
            if (string.IsNullOrEmpty(emplacement))
            {
                throw new ArgumentNullException("emplacement", "Fichiers.ctor : Emplacement doit être renseigné (actuellement NULL ou vide)");
            }

            try
            {
                Emplacement = emplacement;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur dans le constructeur de la classe Fichiers. | " + ex.ToString());
            }
		}

        #endregion


        #region Méthodes

        /// <summary>
        /// Méthode permettant d'écrire dans un fichier ( écrase les données si le fichier existe déjà )
        /// </summary>
        public void Sauvegarder()
        {
            try
            {
                if (!string.IsNullOrEmpty(Contenu))
                {
                    // The file is deleted first because FileMode.OpenOrCreate does not truncate:
                    // without this, writing shorter text over a longer file would leave the old
                    // file's tail after the new text.
                    if (File.Exists(Emplacement))
                        File.Delete(Emplacement);

                    using (FileStream fs = new FileStream(Emplacement, FileMode.OpenOrCreate))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.Write(Contenu);
                        }
                    }
                }
                else
                {
                    // Null or empty Contenu still produces a file, truncated to zero bytes by
                    // File.Create; the returned stream is disposed at once so the file is not left
                    // open.
                    File.Create(Emplacement).Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erreur lors de la tentative de Sauvegarde du fichier : {0} . | Exception = {1}", Emplacement, ex.ToString()));
            }
        }


        /// <summary>
        /// Méthode permettant de lire un fichier
        /// </summary>
        public bool Lire()
        {
            try
            {
                // A missing file is reported by returning false and leaves Contenu as it was; only
                // errors while opening or reading an existing file throw.
                if (!string.IsNullOrEmpty(Emplacement) && File.Exists(Emplacement))
                {
                    using (TextReader sr = new StreamReader(Emplacement))
                    {
                        Contenu = sr.ReadToEnd();
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            { 
                throw new Exception(string.Format("Erreur lors de la tentative de lecture du fichier : {0} . | Exception = {1}", Emplacement, ex.ToString())); 
            }
            return true;
        }

        /// <summary>
        /// Méthode permettant d'ajouter du texte à un fichier
        /// </summary>
        public void Ajouter()
        {
            try
            {
                // Nothing is written when Contenu is null or empty; FileMode.Append creates the
                // file if it does not exist and writes after its current end.
                if (!string.IsNullOrEmpty(Emplacement) && !string.IsNullOrEmpty(Contenu))
                {
                    using (FileStream fs = new FileStream(Emplacement, FileMode.Append))
                    {
                        using (StreamWriter sw = new StreamWriter(fs))
                        {
                            sw.Write(Contenu);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erreur lors de la tentative d'ajout dans le fichier : {0} . | Exception = {1}", Emplacement, ex.ToString()));
            }
        }

        /// <summary>
        /// Formate le texte à insérer dans un string à sauvegarder
        /// </summary>
        /// <param name="sTextToFormat">Texte à formater</param>
        /// <returns>Texte formaté</returns>
        private string FormatText(string sTextToFormat)
        {
            StringBuilder sFormat = new StringBuilder(sTextToFormat);
            // Replacements are ordinal and case-sensitive, so "&Eacute;" gives "É" and "&eacute;"
            // gives "é"; entities not in this list, including numeric ones and "&amp;", are left
            // as they are.
            sFormat = sFormat.Replace("&gt;", ">").Replace("&lt;", "<").Replace("&egrave;", "è").Replace("&eacute;", "é").Replace("&agrave;", "à")
                .Replace("&ugrave;", "ù").Replace("&euml;", "ë").Replace("&ecirc;", "ê").Replace("&aacute;", "á").Replace("&acirc;", "â")
                .Replace("&euro;", "€").Replace("&Aacute;", "Á").Replace("&Acirc;", "Â").Replace("&Ccedil;", "Ç").Replace("&Egrave;", "È")
                .Replace("&Eacute;", "É").Replace("&Ecirc;", "Ê").Replace("&ccedil;", "ç").Replace("&icirc;", "î").Replace("&ocirc;", "ô")
                .Replace("&ucirc;", "û").Replace("&Agrave;", "À").Replace("&auml;", "ä").Replace("&iuml;", "ï").Replace("&ouml;", "ö").Replace("&uuml;", "ü");

            return sFormat.ToString();
        }

        #endregion

    }
}
