using System;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
	/// <summary>
	/// Description of InfosToXml.
	/// </summary>
	public static class ExtensionMemoryStream
	{
		public static string GetString( this MemoryStream _T_Memoire)
		{
			try
			{
				byte[] _Brut;
				_Brut = _T_Memoire.ToArray();
				// ToArray copies the whole buffer whatever the current Position; the bytes are
				// decoded with the encoding of their byte-order mark, else the system's ANSI code page.
				return new StreamReader(new MemoryStream(_Brut), Encoding.Default, true).ReadToEnd();
			}
			catch (Exception e)
			{
				throw new Exception("Erreur fonction GetString de ExtensionMemoryStream. | " + e.ToString());
			}
		}
	}
	
	public static class ExtensionXmlDocument
	{
		public static MemoryStream GetStream( this XmlDocument XmlDoc)
		{
			try
			{
				MemoryStream _Memoire;
				_Memoire = new MemoryStream();
				// After Save the stream is positioned at its end; reset Position before reading
				// from it.
				XmlDoc.Save(_Memoire);
				return _Memoire;
			}
			catch (Exception e)
			{
				throw new Exception("Erreur fonction GetStream de ExtensionXmlDocument. | " + e.ToString());
			}
		}

		public static string GetString( this XmlDocument XmlDoc)
		{
			try
			{
				MemoryStream _Memoire;
				_Memoire = XmlDoc.GetStream();
				// Same decoding as ExtensionMemoryStream.GetString.
				return _Memoire.GetString();
			}
			catch (Exception e)
			{
				throw new Exception("Erreur fonction GetString de ExtensionXmlDocument. | " + e.ToString());
			}
		}

		[TestClass]
		public class Tests
		{
			[TestMethod]
			public void GetString_AsExpected()
			{
				XmlDocument oDocument = new XmlDocument();
				oDocument.LoadXml("<racine><valeur>texte</valeur></racine>");
				StringAssert.Contains(oDocument.GetString(), "<valeur>texte</valeur>");
				Assert.AreEqual(oDocument.GetString(), oDocument.GetStream().GetString());
				// Save écrit l'encodage déclaré, avec sa marque d'ordre des octets
				oDocument.LoadXml("<?xml version=\"1.0\" encoding=\"utf-16\"?><valeur>été</valeur>");
				StringAssert.StartsWith(oDocument.GetString(), "<?xml");
				StringAssert.EndsWith(oDocument.GetString(), "<valeur>été</valeur>");
			}
		}
	}
}
