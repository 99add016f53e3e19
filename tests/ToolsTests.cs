/*
 * Tests CompileDynamique, ClassConst.rep_binaire and Firewall. The compile test writes a reference
 * list and two scripts, one valid and one not. rep_binaire is checked with and without override
 * folders. Firewall is checked with its four ports listening on loopback, then again once they are
 * closed.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using SynTools;
using Xunit;

namespace SynTools.Tests
{
    [Collection("SynTools")]
    public class ToolsTests
    {
        [Fact]
        public void CompileStringRunsTheScriptOrReturnsItsErrors()
        {
            string references = TestFolder.Path + "references.txt";
            // The reference file lists the assemblies the script is compiled against, here only
            // System.dll.
            File.WriteAllText(references, "System.dll");
            string script = TestFolder.Path + "script.cs";
            File.WriteAllText(script, "public class Script { public static string Lancer() { return \"gare \" + (40 + 2); } }");
            string erreur = TestFolder.Path + "erreur.cs";
            File.WriteAllText(erreur, "public class Script { public static string Lancer() { return inconnu; } }");

            // The script is compiled and Script.Lancer is called, so its returned string, "gare "
            // followed by 40 + 2, comes back as "gare 42".
            Assert.Equal("gare 42", CompileDynamique.CompileString(script, references, "Script", "Lancer"));
            string resultat = CompileDynamique.CompileString(erreur, references, "Script", "Lancer");
            // A compile error comes back as a French message that includes the compiler's text
            // naming the unknown identifier, not as an exception.
            Assert.StartsWith("Il y a eu des erreurs", resultat);
            Assert.Contains("inconnu", resultat);
        }

        [Fact]
        public void RepBinaireCreatesTheDefaultFolderOrTakesTheOverride()
        {
            // With no override, rep_binaire returns rep_travail followed by "binaires\" and
            // creates that folder.
            Assert.Equal(TestFolder.Path + @"binaires\", ClassConst.rep_binaire());
            Assert.True(Directory.Exists(TestFolder.Path + "binaires"));

            // Override folders are returned as given, and passing true picks the test folder and
            // creates it.
            ClassConst.rep_WsBinaire = TestFolder.Path + "live/";
            ClassConst.rep_WsBinaireTest = TestFolder.Path + "test/";
            try
            {
                Assert.Equal(TestFolder.Path + "live/", ClassConst.rep_binaire());
                Assert.Equal(TestFolder.Path + "test/", ClassConst.rep_binaire(true));
                Assert.True(Directory.Exists(TestFolder.Path + "test/"));
            }
            finally
            {
                // Both overrides are reset in finally, so later tests in the shared collection do
                // not see them.
                ClassConst.rep_WsBinaire = "";
                ClassConst.rep_WsBinaireTest = "";
            }
        }

        [Fact]
        public void FirewallIsOkOnlyWhenItsPortsAnswer()
        {
            // Opens TCP PortWebServerGare and 5959 and UDP 9999 and 9998 on loopback, the four
            // ports named in Firewall's messages.
            TcpListener gare = new TcpListener(IPAddress.Loopback, ClassConst.PortWebServerGare);
            TcpListener synchro = new TcpListener(IPAddress.Loopback, 5959);
            UdpClient udp9999 = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9999));
            UdpClient udp9998 = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9998));
            gare.Start();
            synchro.Start();
            try
            {
                // With all four ports open, EtatOk is true.
                Assert.True(new Firewall("127.0.0.1").EtatOk);
            }
            finally
            {
                gare.Stop();
                synchro.Stop();
                udp9999.Close();
                udp9998.Close();
            }

            // Once the ports are closed, each of the four has its own "ne répond pas" line in
            // etat.
            Firewall ferme = new Firewall("127.0.0.1");
            Assert.False(ferme.EtatOk);
            Assert.Contains("Le port TCP " + ClassConst.PortWebServerGare + " ne répond pas", ferme.etat.ToString());
            Assert.Contains("Le port TCP 5959 ne répond pas", ferme.etat.ToString());
            Assert.Contains("Le port UDP 9999 ne répond pas", ferme.etat.ToString());
            Assert.Contains("Le port UDP 9998 ne répond pas", ferme.etat.ToString());
        }
    }
}
