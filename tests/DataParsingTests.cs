/*
 * Tests XML-JSON conversion in its plain and Titan forms, logging of malformed XML, the Fichiers
 * helper, SynList joining and Date.FixDate. The plain conversion keeps attributes as "@"-prefixed
 * keys and round-trips exactly. The Titan variants either drop attributes or build them from
 * header elements.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using SynTools;
using SynTools.DataParsing;
using Xunit;

namespace SynTools.Tests
{
    [Collection("SynTools")]
    public class DataParsingTests
    {
        /// <summary>
        /// The declaration and the version attribute must both be restored by the round trip;
        /// &amp;amp;eacute; is the entity text &amp;eacute; once the XML is parsed.
        /// </summary>
        const string Message = "<?xml version=\"1.0\" encoding=\"utf-8\"?><SyncCom><idMessage>42</idMessage><emetteur>A</emetteur>"
            + "<destinataire>B</destinataire><dateMessage>2020-03-05</dateMessage><message version=\"2\">caf&amp;eacute; noir</message></SyncCom>";

        [Fact]
        public void XmlToJsonThenJsonToXmlGivesTheMessage()
        {
            string json = XMLJson.XMLToJson(Message);

            Assert.Contains("\"@version\":\"2\"", json);
            // Comparing whole strings means the declaration, element order and escaping must all
            // survive the round trip.
            Assert.Equal(Message, XMLJson.JsonToXML(json));
        }

        [Fact]
        public void XmlToJsonForTitanDropsTheAttributes()
        {
            string json = XMLJson.XMLToJsonForTitan(Message);

            Assert.DoesNotContain("version", json);
            // The Titan output holds "café", so HTML entities in text are decoded there as well as
            // attributes being dropped.
            Assert.Contains("\"message\":\"café noir\"", json);
        }

        [Fact]
        public void JsonToXmlForTitanMovesTheHeaderOntoTheMessage()
        {
            // The "&" and "<" in nom check that text is escaped when the XML is written.
            string json = "{\"SyncCom\":{\"idMessage\":\"42\",\"emetteur\":\"A\",\"destinataire\":\"B\",\"dateMessage\":\"2020-03-05\",\"message\":{\"nom\":\"gare & quai <2>\"}}}";

            XElement syncCom = XDocument.Parse(XMLJson.JsonToXMLForTitan(json, "signé")).Root;

            // idMessage, emetteur, destinataire and dateMessage become attributes of the single
            // message element, and the second argument becomes its signature attribute.
            XElement message = Assert.Single(syncCom.Elements());
            Assert.Equal("42", (string)message.Attribute("guid_message"));
            Assert.Equal("A", (string)message.Attribute("guid_sender"));
            Assert.Equal("B", (string)message.Attribute("guid_receiver"));
            Assert.Equal("2020-03-05", (string)message.Attribute("date"));
            Assert.Equal("signé", (string)message.Attribute("signature"));
            Assert.Equal("gare & quai <2>", (string)message.Element("nom"));
        }

        [Fact]
        public void XmlToJsonOnMalformedXmlThrowsAndLogs()
        {
            // The message element is never closed, so a FormatException is expected, along with an
            // EXCEPTION line in today's log.
            Assert.Throws<FormatException>(() => XMLJson.XMLToJson("<SyncCom><message></SyncCom>"));

            Assert.Contains("EXCEPTION : ", TestFolder.TodayLog());
            Assert.Contains("XMLJson.XMLToJson() : Cannot load XML data", TestFolder.TodayLog());
        }

        [Fact]
        public void FichiersSavesReadsAndAppends()
        {
            string source = TestFolder.Path + "source.txt";
            // Lire decodes HTML entities, so the entity text in the file reads back as "café
            // <noir>".
            File.WriteAllText(source, "caf&eacute; &lt;noir&gt;");
            Fichiers fichier = new Fichiers(source);

            Assert.True(fichier.Lire());
            Assert.Equal("café <noir>", fichier.Contenu);

            fichier.Emplacement = TestFolder.Path + "copie.txt";
            // Sauvegarder writes Contenu to the new Emplacement and Ajouter appends it again,
            // which gives the doubled text.
            fichier.Sauvegarder();
            fichier.Ajouter();
            Fichiers copie = new Fichiers(fichier.Emplacement);
            Assert.True(copie.Lire());
            Assert.Equal("café <noir>café <noir>", copie.Contenu);

            // A missing file makes Lire return false instead of throwing.
            Assert.False(new Fichiers(TestFolder.Path + "absent.txt").Lire());
        }

        [Fact]
        public void SynListJoinsWithTheSeparatorAndSkipsEmptyValues()
        {
            SynList liste = new SynList();
            liste.Add("A");
            liste.Add(null);
            liste.Add("");
            liste.Add("B");

            // null and "" are skipped and the remaining values are joined with '^'.
            Assert.Equal("A^B", liste.ToString());
        }

        [Fact]
        public void FixDatePadsTheDayAndRejectsANonDate()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The expected day-first output assumes fr-FR, and the finally block restores the
            // thread's culture for later tests.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                // "5/03/2020" becomes "05/03/2020": the day is padded to two digits.
                Assert.Equal("05/03/2020", Date.FixDate("5/03/2020"));
                Assert.Throws<FormatException>(() => Date.FixDate("pas une date"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
