/*
 * Holds a file path, an encoding and a text buffer, and moves the buffer to and from the file.
 * Contenu is filled either by assignment or by Lire, and both routes pass through its setter,
 * which replaces a fixed set of HTML entities by characters. Sauvegarder replaces the file with
 * the buffer and Ajouter appends the buffer to it. ChangerEncodage sets the encoding used by all
 * three operations, UTF-8 by default, so it must be called before them to take effect. Every I/O
 * failure is rethrown as a plain Exception carrying the path and the inner exception's full text.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    /// <summary>
    /// Description of Fichiers.
    /// </summary>
    public class Fichiers
    {
        // VARIABLES     

        private string _emplacement;

        /// <summary>
        /// Null until Contenu is assigned or Lire succeeds.
        /// </summary>
        private string _contenu;

        private Encoding _encodeur = Encoding.UTF8;

        // PROPRIETES     

        public string Emplacement
        {
            get { return _emplacement; }
            set { _emplacement = value; }
        }

        public void ChangerEncodage(Encoding cl_TypeEncoding)
        {
            _encodeur = cl_TypeEncoding;
        }

        public string Contenu
        {
            get { return _contenu; }
            // Every assignment, including the one in Lire, turns these HTML entities into
            // characters, so a file whose text literally contains "&lt;" is read back with "<".
            // Assigning null throws.
            set
            {
                string ch_V_Texte = value;

                // Each replacement is ordinal, case-sensitive and done in one pass, e.g.
                // "&Eacute;t&eacute; " becomes "Été ".
                ch_V_Texte = ch_V_Texte.Replace("&gt;", ">");
                ch_V_Texte = ch_V_Texte.Replace("&lt;", "<");
                ch_V_Texte = ch_V_Texte.Replace("&egrave;", "è");
                ch_V_Texte = ch_V_Texte.Replace("&eacute;", "é");
                ch_V_Texte = ch_V_Texte.Replace("&agrave;", "à");
                ch_V_Texte = ch_V_Texte.Replace("&ugrave;", "ù");
                ch_V_Texte = ch_V_Texte.Replace("&euml;", "ë");
                ch_V_Texte = ch_V_Texte.Replace("&ecirc;", "ê");
                ch_V_Texte = ch_V_Texte.Replace("&aacute;", "á");
                ch_V_Texte = ch_V_Texte.Replace("&acirc;", "â");
                ch_V_Texte = ch_V_Texte.Replace("&euro;", "€");

                ch_V_Texte = ch_V_Texte.Replace("&Aacute;", "Á");
                ch_V_Texte = ch_V_Texte.Replace("&Acirc;", "Â");
                ch_V_Texte = ch_V_Texte.Replace("&Ccedil;", "Ç");
                ch_V_Texte = ch_V_Texte.Replace("&Egrave;", "È");
                ch_V_Texte = ch_V_Texte.Replace("&Eacute;", "É");
                ch_V_Texte = ch_V_Texte.Replace("&Ecirc;", "Ê");
                ch_V_Texte = ch_V_Texte.Replace("&ccedil;", "ç");
                ch_V_Texte = ch_V_Texte.Replace("&icirc;", "î");
                ch_V_Texte = ch_V_Texte.Replace("&ocirc;", "ô");
                ch_V_Texte = ch_V_Texte.Replace("&ucirc;", "û");
                ch_V_Texte = ch_V_Texte.Replace("&Agrave;", "À");
                ch_V_Texte = ch_V_Texte.Replace("&auml;", "ä");
                ch_V_Texte = ch_V_Texte.Replace("&iuml;", "ï");
                ch_V_Texte = ch_V_Texte.Replace("&ouml;", "ö");
                ch_V_Texte = ch_V_Texte.Replace("&uuml;", "ü");

                _contenu = ch_V_Texte;
            }
        }

        // CONSTRUCTION               

        public Fichiers(string emplacement)
        {
            try
            {
                Emplacement = emplacement;
            }
            catch ( Exception e )
            {
                throw new Exception( "Erreur dans le constructeur de la classe Fichiers. | " + e.ToString()) ;
            }
        }


        // FONCTIONS						                             

        public void Sauvegarder()
        {
            try
            {
                // The old file is deleted because FileMode.OpenOrCreate does not truncate. Writing
                // a shorter text into an existing file would otherwise leave its old tail bytes
                // after the new content.
                if (File.Exists(Emplacement)) File.Delete(Emplacement);

                // With Encoding.UTF8, StreamWriter writes a byte-order mark at the start of the
                // new file. Both streams are closed even when the write fails.
                using (FileStream MonFlux = new FileStream(Emplacement, FileMode.OpenOrCreate))
                using (StreamWriter EcriveurDeFlux = new StreamWriter(MonFlux, _encodeur))
                    EcriveurDeFlux.Write(Contenu);
            }
            catch (Exception e)
            {
                throw new Exception("Erreur lors de la tentative de Sauvegarde du fichier : " + Emplacement + ". | " + e.ToString());
            }
        }

        public Boolean Lire()
        {
            try
            {
                // FileShare.ReadWrite lets the read succeed while another process holds the file
                // open for writing. This StreamReader constructor still honours a byte-order mark,
                // so a UTF-8 file with a BOM is decoded as UTF-8 whatever encoding was set.
                TextReader monLecteur = new StreamReader(new FileStream(Emplacement, FileMode.Open, FileAccess.Read, FileShare.ReadWrite), _encodeur);
                Contenu = monLecteur.ReadToEnd();
                monLecteur.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Erreur lors de la tentative de lecture d'un fichier : " + Emplacement + ". | " + e.ToString());
            }

            // Reaching this line means the read worked; any failure throws instead, so the method
            // never returns false.
            return true;
        }

        public void Ajouter()
        {
            try
            {
                // FileMode.Append creates a missing file and writes at its end. On a non-empty
                // file the stream position is past zero, so StreamWriter writes no byte-order mark
                // in the middle of the text.
                using (FileStream MonFlux = new FileStream(Emplacement, FileMode.Append))
                using (StreamWriter EcriveurDeFlux = new StreamWriter(MonFlux, _encodeur))
                    EcriveurDeFlux.Write(Contenu);
            }
            catch (Exception e)
            {
                throw new Exception("Erreur lors de la tentative d'ajout dans le fichier : " + Emplacement + ". | " + e.ToString());
            }
        }

        [TestClass]
        public class Tests
        {
            [TestMethod]
            public void Sauvegarder_Ajouter_Lire_AsExpected()
            {
                Encoding oLatin1 = Encoding.GetEncoding("ISO-8859-1");
                Fichiers oFichier = new Fichiers("fichiers.txt");
                // Latin-1 has no byte-order mark, so the file bytes are just the characters and
                // can be compared with File.ReadAllText.
                oFichier.ChangerEncodage(oLatin1);
                oFichier.Contenu = "&Eacute;t&eacute; ";
                Assert.AreEqual("Été ", oFichier.Contenu);
                oFichier.Sauvegarder();
                oFichier.Contenu = "&lt;x&gt;";
                oFichier.Ajouter();
                // Sauvegarder wrote "Été " and Ajouter added the decoded "<x>" after it.
                Assert.AreEqual("Été <x>", File.ReadAllText("fichiers.txt", oLatin1));

                Fichiers oLecture = new Fichiers("fichiers.txt");
                oLecture.ChangerEncodage(oLatin1);
                Assert.IsTrue(oLecture.Lire());
                Assert.AreEqual("Été <x>", oLecture.Contenu);
                // Sauvegarder remplace le contenu précédent
                oLecture.Contenu = "a";
                oLecture.Sauvegarder();
                Assert.AreEqual("a", File.ReadAllText("fichiers.txt", oLatin1));
                File.Delete("fichiers.txt");
            }

            [TestMethod, ExpectedException(typeof(Exception))]
            public void Lire_FichierAbsent()
            {
                new Fichiers("absent.txt").Lire();
            }
        }
    }
}
