using System;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Reflection;

namespace SynTools
{
    /// <summary>
    /// Compiles the C# source held in a file and runs one static, parameterless method of the
    /// in-memory assembly, returning the method's result as a string.
    /// </summary>
    public static class CompileDynamique
    {
        /// <summary>
        /// Permet de compiler dynamiquement un fichier ou un bout de code
        /// </summary>
        /// <param name="ch_V_EmplacementClasse"> Emplacement de la classe si un fichier, ou bout de code à compiler </param>
        /// <param name="ch_V_EmplacementReferences"> Emplacement du fichier contenant toutes les references des classes necessaires aux scripts</param>
        /// <param name="ch_V_NomClasse"> Nom de la Classe</param>
        /// <param name="ch_V_NomFonction"> Nom de la fonction</param>
        /// <returns>Object du resultat de la compilation</returns>
        public static string CompileString(string ch_V_EmplacementClasse, string ch_V_EmplacementReferences, string ch_V_NomClasse, string ch_V_NomFonction)
        {
            try
            {
                // Compile errors come back from Compile as a string, so they pass this cast and
                // reach the caller like a normal script result. Any other failure, including a
                // non-string return value, is rethrown as a plain Exception.
                return (string)Compile(ch_V_EmplacementClasse, ch_V_EmplacementReferences, ch_V_NomClasse, ch_V_NomFonction);
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Erreur durant le cast en string de la compilation dynamique. | {0} ", e.ToString()));
            }
        }

        /// <summary>
        /// Permet de compiler dynamiquement un fichier ou un bout de code
        /// </summary>
        /// <param name="ch_V_EmplacementClasse"> Emplacement de la classe si un fichier, ou bout de code à compiler </param>
        /// <param name="ch_V_EmplacementReferences"> Emplacement du fichier contenant toutes les references des classes necessaires aux scripts</param>
        /// <param name="ch_V_NomClasse"> Nom de la Classe</param>
        /// <param name="ch_V_NomFonction"> Nom de la fonction</param>
        /// <returns>Object du resultat de la compilation</returns>
        private static object Compile(string ch_V_EmplacementClasse, string ch_V_EmplacementReferences, string ch_V_NomClasse, string ch_V_NomFonction)
        {
            #region Verification
            // Si l'emplacement de la classe est null ou vide
            if (string.IsNullOrEmpty(ch_V_EmplacementClasse))
            {
                throw new ArgumentNullException("ch_V_EmplacementClasse", "Compile.Compile : Class place must be filled (ch_V_EmplacementReferences parameter)");
            }

            // Si le nom de la classe est null ou vide
            if (string.IsNullOrEmpty(ch_V_NomClasse))
            {
                throw new ArgumentNullException("ch_V_NomClasse", "Compile.Compile : ClassName place must be filled (ch_V_NomClasse parameter)");
            }

            // Si le nom de la fonction est null ou vide
            if (string.IsNullOrEmpty(ch_V_NomFonction))
            {
                throw new ArgumentNullException("ch_V_NomFonction", "Compile.Compile : FunctionName place must be filled (ch_V_NomFonction parameter)");
            }
            #endregion Verification

            try
            {

                // Instanciation d'un CodeDomProvider fournissant le compilateur C#
                CSharpCodeProvider cCompilateur = new CSharpCodeProvider();

                // Instanciation de CompilerParameters par défaut
                // c-a-d qu'on utilise les references systemes par default
                CompilerParameters parameters = new CompilerParameters();

                // The references file holds assembly names or paths separated by '|', and each
                // piece is added as-is. A trailing '|' or a line break becomes part of a reference
                // name. If the file is missing, Lire returns false and Contenu stays null, so
                // Split throws and the failure surfaces as the wrapped exception below.
                Fichiers fReferences = new Fichiers(ch_V_EmplacementReferences);
                fReferences.Lire();
                string[] references = fReferences.Contenu.Split('|');
                foreach (string sItem in references)
                {
                    parameters.ReferencedAssemblies.Add(sItem);
                }

                // Récupère le script à compiler
                Fichiers fScriptSource = new Fichiers(ch_V_EmplacementClasse);
                // Contenu goes through Fichiers.FormatText, so HTML entities such as &lt; in the
                // script become characters before compilation.
                fScriptSource.Lire();
                // Compile le scripte
                CompilerResults cResult = cCompilateur.CompileAssemblyFromSource(parameters,
                                             new string[] { fScriptSource.Contenu }); // le code c# à compiler

                // Y'a t'il des erreurs ?
                if (cResult.Errors.HasErrors)
                {
                    // On ramene les erreurs
                    System.Text.StringBuilder strResult = new System.Text.StringBuilder("Il y a eu des erreurs dans la compilation d'un script :\n");
                    foreach (CompilerError CompErr in cResult.Errors)
                    {
                        strResult.AppendFormat("{0}\n", CompErr);
                    }
                    return strResult.ToString();
                }

                // On Execute:
                //    _Class  = the class we want to instanciate
                //    _Method = the method we want to excute
                //    null    = the parameters to pass if needed (we don't here)
                object oResult = cResult.CompiledAssembly.GetType(ch_V_NomClasse).GetMethod(ch_V_NomFonction).Invoke(null, null);

                return oResult;
            }
            catch (Exception ee)
            {
                // ToString keeps the stack trace and any inner exceptions in the message.
                throw new Exception("Erreur durant la compilation dynamique. | " + ee.ToString());
            }

        }
    }
}
