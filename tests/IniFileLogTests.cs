/*
 * Tests IniFile writing, reading, defaults and deletion, the level tags Log.Ecrire writes, and the
 * line MessageCounter appends to each channel's CSV file.
 */
using System;
using System.IO;
using SynTools;
using SynTools.BaseTools;
using Xunit;

namespace SynTools.Tests
{
    [Collection("SynTools")]
    public class IniFileLogTests
    {
        [Fact]
        public void IniFileWritesAndReadsBack()
        {
            string path = TestFolder.Path + "lecture.ini";
            IniFile ini = new IniFile(path);
            ini.IniWriteValue("Gare", "Nom", "Nord");
            ini.IniWriteValue("Gare", "Quais", "12");
            ini.IniWriteValue("Gare", "Ouverte", "0");
            // Writing Nom again replaces its value in place, and ReadSection below still lists it
            // first.
            ini.IniWriteValue("Gare", "Nom", "Lyon");

            IniFile relue = new IniFile(path);
            // Section and key lookups ignore case.
            Assert.Equal("Lyon", relue.IniReadValue("GARE", "nom"));
            Assert.Equal(12, relue.IniReadInt("Gare", "Quais"));
            // A missing key returns the given default, here 7.
            Assert.Equal(7, relue.IniReadInt("Gare", "Voies", 7));
            Assert.False(relue.IniReadBool("Gare", "Ouverte"));
            // "0" reads as false, while a missing key reads as true.
            Assert.True(relue.IniReadBool("Gare", "Fermee"));
            Assert.Equal(new[] { "Nom=Lyon", "Quais=12", "Ouverte=0" }, relue.ReadSection("Gare"));
        }

        [Fact]
        public void IniFileDeletesANullValueAndRejectsAnEmptyKey()
        {
            IniFile ini = new IniFile(TestFolder.Path + "suppression.ini");
            ini.IniWriteValue("Gare", "Nom", "Nord");
            ini.IniWriteValue("Gare", "Ville", "Paris");

            // A null value removes the key, so reading it afterwards gives "".
            ini.IniWriteValue("Gare", "Nom", null);

            Assert.Equal("", ini.IniReadValue("Gare", "Nom"));
            Assert.Equal(new[] { "Ville=Paris" }, ini.ReadSection("Gare"));
            // An empty key name throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ini.IniWriteValue("Gare", "", "x"));
        }

        [Fact]
        public void EcrireTagsErrorsAndExceptionsAndKeepsInfo()
        {
            Log.Ecrire("texte erreur", Log.NIVEAULOG.ERREUR);
            Log.Ecrire("texte exception", Log.NIVEAULOG.EXCEPTION);
            Log.Ecrire("texte info", Log.NIVEAULOG.INFO);

            string log = TestFolder.TodayLog();
            // ERREUR and EXCEPTION lines carry their level name and one more field before the
            // text, while the INFO line only has to end with " : " and the text.
            Assert.Matches(" : ERREUR : .* : texte erreur", log);
            Assert.Matches(" : EXCEPTION : .* : texte exception", log);
            Assert.Contains(" : texte info", log);
        }

        [Fact]
        public void AddMessageAppendsALineToTheChannelFile()
        {
            MessageCounter.AddMessage(MessageCounter.TuyauType.VersServeur, "appli", "fonction", new DateTime(2020, 3, 5, 8, 9, 10), "id1");

            // The file is named after the channel, and its last line holds the date as yyyy-MM-dd
            // HH:mm:ss, then the application, the function and the id, separated by ";".
            string[] lignes = File.ReadAllLines(TestFolder.Path + "CompteurMessageVersServeur.csv");
            Assert.Equal("2020-03-05 08:09:10;appli;fonction;id1", lignes[lignes.Length - 1]);
        }
    }
}
