/*
 * Converts messages between XML and JSON in two flavours using Newtonsoft.Json's XML support.
 * XMLToJson and JsonToXML form a plain round trip: XMLToJson drops the declaration before
 * serializing, and JsonToXML adds a UTF-8 declaration back and squeezes out whitespace between
 * tags. The Titan variants go further. XMLToJsonForTitan strips attributes through the recursive
 * RemoveAttribute, while JsonToXMLForTitan expects a SyncCom envelope, moves its header children
 * into attributes of the message element, then restores placeholder characters and URL-decodes the
 * text. The methods log failures through Log.Ecrire before rethrowing them.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SynTools.DataParsing
{
	public class XMLJson
	{
		/// <summary>
		/// This method convert a XML string to a JSON string
		/// </summary>
		/// <param name="XMLData">The data to serialize</param>
		/// <returns>The JSON representation</returns>
		public static string XMLToJson(string XMLData)
		{
			// Null and empty input both yield an empty string rather than an exception.
			if (string.IsNullOrEmpty(XMLData)) return string.Empty;

			try
			{
				XmlDocument doc = new XmlDocument();

				// The inner catch turns any load failure into a FormatException; the outer catch
				// then logs that same failure a second time as a global error and rethrows it.
				try
				{
					//Load XmlDocument
					doc.LoadXml(XMLData.Replace(Environment.NewLine, string.Empty));

					// The XML declaration is removed so the serialized JSON does not carry a
					// "?xml" property next to the root element.
					foreach (XmlNode node in doc)
					{
						if (node.NodeType == XmlNodeType.XmlDeclaration)
						{
							doc.RemoveChild(node);
						}
					}
				}
				catch (Exception exLoad)
				{
					Log.Ecrire("XMLJson.XMLToJson() : Cannot load XML data. Exception : " + exLoad.ToString(), Log.NIVEAULOG.EXCEPTION);
					throw new FormatException("XMLJson.XMLToJson() : XML seems to be in bad format. Exception : " + exLoad.ToString());
				}
				// Formatting.None keeps the whole JSON on a single line.
				string data = JsonConvert.SerializeXmlNode(doc, Newtonsoft.Json.Formatting.None);
				return data.Replace(Environment.NewLine, string.Empty);
			}
			catch (Exception ex)
			{
				Log.Ecrire("XMLJson.XMLToJson() : Global error. Exception : " + ex.ToString(), Log.NIVEAULOG.EXCEPTION);
				throw ex;
			}
		}

		/// <summary>
		/// Convert a Json to an XML for SynCom
		/// </summary>
		/// <param name="JsonData">Json Data</param>
		/// <returns>A XML for SynCom</returns>
		public static string JsonToXML(string JsonData)
		{
			if (string.IsNullOrEmpty(JsonData)) return string.Empty;
			
			try
			{
				// DeserializeXmlNode needs a JSON object with a single root property, which
				// becomes the document element.
				XmlDocument doc = JsonConvert.DeserializeXmlNode(JsonData.Replace(Environment.NewLine, string.Empty));
				// The pattern matches whitespace between a closing and the next opening bracket,
				// so "<a>\n  <b/>" becomes "<a><b/>"; text that is only whitespace between two
				// tags is dropped as well.
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@">\s*<");
				string xmlWithDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + doc.OuterXml;

				return regex.Replace(xmlWithDeclaration, @"><");
			}
			catch (Exception ex)
			{
				Log.Ecrire("XMLJson.JsonToXML() : Global error. Exception : " + ex.ToString(), Log.NIVEAULOG.EXCEPTION);
				throw ex;
			}
		}

		/// <summary>
		/// This method convert a XML string to a JSON string
		/// </summary>
		/// <param name="XMLData">The data to serialize</param>
		/// <returns>The JSON representation</returns>
		public static string XMLToJsonForTitan(string XMLData)
		{
			// Unlike XMLToJson there is no outer catch: load and cleanup failures become a logged
			// FormatException, but a failure while serializing propagates without being logged
			// here.
			if (string.IsNullOrEmpty(XMLData)) return string.Empty;
			
			XmlDocument doc = new XmlDocument();

			try
			{
				//Load XmlDocument
				doc.LoadXml(XMLData.Replace(Environment.NewLine, string.Empty));

				foreach (XmlNode node in doc)
				{
					if (node.NodeType == XmlNodeType.XmlDeclaration)
					{
						doc.RemoveChild(node);
					}
				}

				// Attributes are stripped before serializing so the JSON carries only element
				// names and text, with no "@" properties.
				RemoveAttribute(doc.DocumentElement);
			}
			catch (Exception exLoad)
			{
				Log.Ecrire("XMLJson.XMLToJson() : Cannot load XML data. Exception : " + exLoad.ToString(), Log.NIVEAULOG.EXCEPTION);
				throw new FormatException("XMLJson.XMLToJson() : XML seems to be in bad format. Exception : " + exLoad.ToString());
			}
			// Any line break left in the output is written as the two characters backslash and n.
			return Tools.HTMLdecode(JsonConvert.SerializeObject(doc)).Replace(Environment.NewLine, "\\n");
		}

		/// <summary>
		/// Convert a Json to an XML for Titan
		/// </summary>
		/// <param name="JsonData">Json Data</param>
		/// <param name="_str_signature">Signature of the message</param>
		/// <returns>A XML for Titan</returns>
		public static string JsonToXMLForTitan(string JsonData, string _str_signature = "")
		{
			string _str_return = "";
			if (string.IsNullOrEmpty(JsonData)) return string.Empty;
			try
			{
				// The input must describe a root SyncCom element holding message, idMessage,
				// emetteur, destinataire and dateMessage; if one is missing, SelectSingleNode
				// returns null and the resulting exception is logged and rethrown.
				XmlDocument doc = JsonConvert.DeserializeXmlNode(JsonData.Replace(Environment.NewLine, string.Empty));
				System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@">\s*<");
				string xmlWithDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + doc.OuterXml;
				_str_return = regex.Replace(xmlWithDeclaration, @"><");


				//recherche le noeud
				System.Xml.XmlNode _XMLnoeudMessage = doc.SelectSingleNode("/SyncCom/message");

				//Attribut GUID
				System.Xml.XmlAttribute _XMLguidattMessage = doc.CreateAttribute("guid_message");
				// Each header value is read before its element is removed, then attached to
				// message as an attribute, so these header children disappear from the output.
				_XMLguidattMessage.Value = doc.SelectSingleNode("/SyncCom/idMessage").InnerText;
				doc.SelectSingleNode("/SyncCom").RemoveChild(doc.SelectSingleNode("/SyncCom/idMessage"));
				_XMLnoeudMessage.Attributes.Append(_XMLguidattMessage);

				//Attribut sender
				System.Xml.XmlAttribute _XMLemetteurattMessage = doc.CreateAttribute("guid_sender");
				_XMLemetteurattMessage.Value = doc.SelectSingleNode("/SyncCom/emetteur").InnerText;
				doc.SelectSingleNode("/SyncCom").RemoveChild(doc.SelectSingleNode("/SyncCom/emetteur"));
				_XMLnoeudMessage.Attributes.Append(_XMLemetteurattMessage);

				//Attribut Receiver
				System.Xml.XmlAttribute _XMLdestattMessage = doc.CreateAttribute("guid_receiver");
				_XMLdestattMessage.Value = doc.SelectSingleNode("/SyncCom/destinataire").InnerText;
				doc.SelectSingleNode("/SyncCom").RemoveChild(doc.SelectSingleNode("/SyncCom/destinataire"));
				_XMLnoeudMessage.Attributes.Append(_XMLdestattMessage);


				//Attribut guid session
				System.Xml.XmlAttribute _XMLguidsessionattMessage = doc.CreateAttribute("guid_session");
				// guid_session is always empty, while version_sender, version_syncom and type are
				// fixed at 0.1, 1.0 and 1.
				_XMLguidsessionattMessage.Value = "";
				_XMLnoeudMessage.Attributes.Append(_XMLguidsessionattMessage);


				//Attribut date
				System.Xml.XmlAttribute _XMLdateattMessage = doc.CreateAttribute("date");
				_XMLdateattMessage.Value = doc.SelectSingleNode("/SyncCom/dateMessage").InnerText;
				doc.SelectSingleNode("/SyncCom").RemoveChild(doc.SelectSingleNode("/SyncCom/dateMessage"));
				_XMLnoeudMessage.Attributes.Append(_XMLdateattMessage);


				//Attribut Signature
				System.Xml.XmlAttribute _XMLsignatureattMessage = doc.CreateAttribute("signature");
				_XMLsignatureattMessage.Value = _str_signature;
				_XMLnoeudMessage.Attributes.Append(_XMLsignatureattMessage);


				//Attribut version sender
				System.Xml.XmlAttribute _XMLversionsenderattMessage = doc.CreateAttribute("version_sender");
				_XMLversionsenderattMessage.Value = "0.1";
				_XMLnoeudMessage.Attributes.Append(_XMLversionsenderattMessage);


				//Attribut version syncCom
				System.Xml.XmlAttribute _XMLversionsyncComattMessage = doc.CreateAttribute("version_syncom");
				_XMLversionsyncComattMessage.Value = "1.0";
				_XMLnoeudMessage.Attributes.Append(_XMLversionsyncComattMessage);

				//Attribut Type
				System.Xml.XmlAttribute _XMLtypeattMessage = doc.CreateAttribute("type");
				_XMLtypeattMessage.Value = "1";
				_XMLnoeudMessage.Attributes.Append(_XMLtypeattMessage);



				// The returned text is rebuilt from the modified document, with a fresh
				// declaration in front of it.
				_str_return = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + doc.InnerXml;
				_str_return = _str_return.Replace("[D]", "#");
				// [P] must become % before URL decoding so that a sequence such as "[P]41" ends up
				// as "A"; UrlDecode also turns each "+" into a space.
				_str_return = _str_return.Replace("[P]", "%");

				_str_return = _str_return.Replace("[AMP]", "&");

				_str_return = System.Web.HttpUtility.UrlDecode(_str_return, System.Text.Encoding.UTF8);

				// This runs last, so ampersands restored from [AMP] or produced by decoding are
				// written as &amp;; the entities that InnerXml already wrote are kept as they are.
				_str_return = System.Text.RegularExpressions.Regex.Replace(_str_return, "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;");

			}
			catch (Exception ex)
			{
				Log.Ecrire("JsonToXMLForTitan() : Global error. Exception : " + ex.ToString(), Log.NIVEAULOG.EXCEPTION);
				throw ex;
			}
			return _str_return;
		}

		/// <summary>
		/// Recursively clears every attribute in the subtree and rewrites the text of each
		/// childless node through Tools.HTMLdecode; for an element holding text, the recursion
		/// reaches its text-node child, and that is where the text gets rewritten.
		/// </summary>
		public static void RemoveAttribute(XmlNode node)
		{
			// Text and other non-element nodes have null Attributes, so this check lets the same
			// method run on every child.
			if (node.Attributes != null)
				node.Attributes.RemoveAll();
			if (!node.HasChildNodes)
				node.InnerText = Tools.HTMLdecode(node.InnerText).Replace("\"", "\"");
			if (node.HasChildNodes)
			{
				foreach (XmlNode item in node.ChildNodes)
				{
					RemoveAttribute(item);
				}
			}
		}

	}
}
