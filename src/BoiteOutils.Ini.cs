using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BoiteOutils;

namespace BoiteOutils
{
    /// <summary>
    /// Contient les fonctions associées aux fichier INI
    /// </summary>
    public static class Ini
    {
        /// <summary>
        /// Fonction d'écriture du fichier Ini
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sValue"></param>
        /// <param name="sIniPath"></param>
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        static extern bool WritePrivateProfileString(string sSection, string sKey, string sValue, string sIniPath);

        /// <summary>
        /// Fonction de lecture du fichier Ini
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sDefaultValue"></param>
        /// <param name="oValue"></param>
        /// <param name="iSize"></param>
        /// <param name="sInitPath"></param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string sSection, string sKey, string sDefaultValue, StringBuilder oValue, int iSize, string sInitPath);

        /// <summary>
        /// Fonction retournant le contenu du fichier ini à partir de sa section
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="Result"></param>
        /// <param name="Size"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

        /// <summary>
        /// Retourne le contenu de l'ini dont la section correspond à la valeur de Key
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="Result"></param>
        /// <param name="Size"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        static extern int GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

        /// <summary>
        /// Écrit la valeur sValue dans le fichier INI (sInitPath), dans la section sSection, avec la clef sKey
        /// </summary>
        /// <param name="sSection">Section à écrire</param>
        /// <param name="sKey">Clef INI à écrire</param>
        /// <param name="sValue">Valeur à écrire</param>
        /// <param name="sInitPath">Chemin du fichier INI</param>
        public static void Ecrit(string sSection, string sKey, string sValue, string sInitPath)
        {
            // Test d'erreur 1
            if (string.IsNullOrWhiteSpace(sInitPath)) { throw new ArgumentNullException("Ini.Ecrit() : Le chemin vers le fichier INI n'est pas précisé dans la fonction d'écriture"); }
            // Écriture de la data INI
            try
            {
                // A write refused by the API (read-only file, missing folder) raises an error; a
                // null key deletes the key and a null value deletes the entry, as the API defines.
                if (!WritePrivateProfileString(sSection, sKey, sValue, sInitPath))
                    throw new IOException("Écriture impossible dans le fichier INI : " + sInitPath);
            }
            catch (Exception e)
            {
                // The first exception survives only as text inside the message.
                throw new Exception("Erreur de la fonction d'écriture dans un fichier INI. | " + e.ToString());
            }
        }

        /// <summary>
        /// Retourne la valeur d'une clé donnée ou une valeur par défaut
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <param name="sInitPath"></param>
        /// <param name="sDefaultValue"></param>
        /// <param name="iMaxSize"></param>
        /// <returns></returns>
        public static string Lit(string sSection, string sKey, string sInitPath, string sDefaultValue = "", int iMaxSize = 255)
        {
            // The capacity must be at least iMaxSize, because the API may write that many
            // characters into the builder.
            StringBuilder oResult = new StringBuilder(iMaxSize);

            try
            {
                // An empty or whitespace section returns the section names, one per line, and the
                // key and default value are ignored; an empty key returns the key names of the
                // section the same way.
                if (string.IsNullOrWhiteSpace(sSection))
                {
                    // Récupération de toutes les sections contenues dans le fichier INI
                    oResult.Append(Ini.LitSections(sInitPath));
                }
                else if (string.IsNullOrWhiteSpace(sKey))
                {
                    // Récupération de tous les mots clefs contenues dans la section
                    oResult.Append(Ini.LitMotsClefsDuneSection(sSection, sInitPath));
                }
                else
                {
                    // Récupération du contenu de la section + clef du fichier INI
                    GetPrivateProfileString(sSection, sKey, sDefaultValue, oResult, iMaxSize, sInitPath);
                }
            }
            catch (Exception e)
            {
                // Any failure comes out as a plain Exception holding the text of the first one, so
                // callers cannot catch a more specific type.
                throw new Exception("Erreur de la fonction de lecture dans un fichier INI. | " + e.ToString());
            }

            return oResult.ToString();
        }

        /// <summary>
        /// Lit les différents noms de sections du fichier ini
        /// </summary>
        /// <param name="sInitPath"></param>
        /// <returns></returns>
        public static string LitSections(string sInitPath)
        {
            // An empty section selects the section list in _litMotsClefsOuSection.
            return _litMotsClefsOuSection(sInitPath, string.Empty, "Erreur de la fonction de lecture des sections dans un fichier INI.");
        }

        /// <summary>
        /// Lit les  différents mots clefs d'une section du fichier ini
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sInitPath"></param>
        /// <returns></returns>
        public static string LitMotsClefsDuneSection(string sSection, string sInitPath)
        {
            // An empty or whitespace section here is passed on unchanged, so it does not select
            // the section list.
            return _litMotsClefsOuSection(sInitPath, sSection, "Erreur de la fonction de lecture des mots clefs d'une section dans un fichier INI.");
        }

        /// <summary>
        /// Permet de lire soit les sections d'un fichier ini ou bien les mot clefs d'une section donnée
        /// Pour lire les sections, spécifier "" dans sSection
        /// Pour lire les mots clefs d'une section, spécifier la section dans sSection
        /// </summary>
        /// <param name="sInitPath"></param>
        /// <param name="sSection"></param>
        /// <param name="sExceptionMessage"></param>
        /// <returns></returns>
        private static string _litMotsClefsOuSection(string sInitPath, string sSection, string sExceptionMessage)
        {
            // Test d'erreur
            if (string.IsNullOrWhiteSpace(sInitPath)) { throw new ArgumentNullException("Init._litMotsClefsOuSection() : Le chemin vers le fichier ini n'est pas précisé."); }

            // The buffer is rebuilt on every pass because the API writes into a fixed length given
            // by iMaxSize.
            int iReturn = 0;
            int iMaxSize;
            byte[] tTabByteFlux;
            string sLineStream;
            string sInitFileContent;

            try
            {
                iMaxSize = 500;
                do
                {
                    tTabByteFlux = new byte[iMaxSize];
                    // Only an exact empty string selects the section list; any other value,
                    // whitespace included, is sent as a section name.
                    if (sSection == "")
                    {
                        // A null section (passed as 0) asks the API for the names of all sections
                        // in the file.
                        iReturn = GetPrivateProfileString(0, string.Empty, string.Empty, tTabByteFlux, iMaxSize, sInitPath);
                    }
                    else
                    {
                        // A null key (passed as 0) asks the API for the names of all keys in the
                        // given section.
                        iReturn = GetPrivateProfileString(sSection, 0, string.Empty, tTabByteFlux, iMaxSize, sInitPath);
                    }

                    // GetPrivateProfileString returns at most size minus 2 when the names fit, so
                    // a return that close to the buffer size is treated as truncation; the buffer
                    // is then doubled, 500, 1000, 2000, and the loop tries again until the list
                    // fits.
                    if (iReturn < iMaxSize - 2)
                    {
                        // The list ends with an extra NUL, so one byte is dropped when something
                        // was read; with 0 bytes read nothing is dropped and the result is an
                        // empty string.
                        sLineStream = Encoding.Default.GetString(tTabByteFlux, 0, iReturn - (iReturn > 0 ? 1 : 0));
                        // Each name comes back ending with its own NUL, so every name becomes one
                        // line; the bytes are decoded with the system's ANSI code page, as the API
                        // wrote them.
                        sInitFileContent = sLineStream.Replace("\0", System.Environment.NewLine);
                        break;
                    }

                    iMaxSize *= 2;
                } while (true);
            }
            catch (Exception e)
            {
                // A period is added after the message given by the caller.
                throw new Exception(sExceptionMessage + ". " + e.ToString());
            }

            return sInitFileContent;
        }

        [TestClass]
        public class Tests
        {
            /// <summary>
            /// This fixed absolute path means the tests need write access to C:\ and share one
            /// file, so they cannot run in parallel.
            /// </summary>
            const string CONST_INI_PATH = "C:\\TDD_Files\\Test.ini";

            [ClassInitialize]
            public static void Setup(TestContext oContext)
            {
                if (!Directory.Exists(@"C:\TDD_Files\")) { Directory.CreateDirectory(@"C:\TDD_Files\"); }
            }

            [TestInitialize]
            public void TestSetup() { }

            /// <summary>
            /// The file is deleted after each test, so each test writes its own data first.
            /// </summary>
            [TestCleanup]
            public void TestTearDown() { if (File.Exists(CONST_INI_PATH)) File.Delete(CONST_INI_PATH); }

            [ClassCleanup]
            public static void TearDown()
            {
                // Directory.Delete without recursion fails if the folder still holds files.
                if (Directory.Exists(@"C:\TDD_Files\")) { Directory.Delete(@"C:\TDD_Files\"); }
            }

            [TestMethod]
            public void Ecrit_AsExpected()
            {
                Ini.Ecrit("TestSection", "TestKey", "TestValue", CONST_INI_PATH);
                Assert.IsTrue(File.Exists(CONST_INI_PATH));
                string contenu = File.ReadAllText(CONST_INI_PATH);
                Assert.IsTrue(contenu.Contains("[TestSection]"));
                Assert.IsTrue(contenu.Contains("TestKey=TestValue"));
            }

            [TestMethod, ExpectedException(typeof(ArgumentNullException))]
            public void Ecrit_NullPath()
            {
                Ini.Ecrit("TestSection", "TestKey", "TestValue", string.Empty);
            }

            [TestMethod, ExpectedException(typeof(Exception))]
            public void Ecrit_DossierAbsent()
            {
                Ini.Ecrit("TestSection", "TestKey", "TestValue", Path.GetFullPath(Path.Combine("absent", "Test.ini")));
            }

            [TestMethod]
            public void Lit_EmptySection()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                Ini.Ecrit("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                // The key is set, but the empty section alone picks the section list.
                string sDonnees = Ini.Lit(string.Empty, "MyKey", CONST_INI_PATH);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("TestSection3"));
                Assert.IsTrue(sDonnees.Contains("TestSection2"));
                Assert.IsTrue(sDonnees.Contains("TestSection"));
            }

            [TestMethod]
            public void Lit_EmptyKey()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);

                string sDonnees = Ini.Lit("TestSection3", string.Empty, CONST_INI_PATH);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("TestKey3"));
                Assert.IsTrue(sDonnees.Contains("TestKey31"));
                Assert.IsTrue(sDonnees.Contains("TestKey32"));
            }

            [TestMethod]
            public void Lit_AsExpected()
            {
                Ini.Ecrit("TestSection", "TestKey", "TestValue", CONST_INI_PATH);
                string sContent = Ini.Lit("TestSection", "TestKey", CONST_INI_PATH);
                Assert.AreEqual("TestValue", sContent);
            }

            [TestMethod]
            public void LitSection_AsExpected()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                Ini.Ecrit("TestSection", "TestKey", "TestValue", CONST_INI_PATH);
                Ini.Ecrit("Été", "Clé", "Valeur", CONST_INI_PATH);

                string sDonnees = Ini.LitSections(CONST_INI_PATH);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("Été"));
                Assert.IsTrue(sDonnees.Contains("TestSection3"));
                Assert.IsTrue(sDonnees.Contains("TestSection2"));
                Assert.IsTrue(sDonnees.Contains("TestSection"));
            }

            [TestMethod]
            public void LitMotsClefsDuneSection_AsExpected()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);

                string sDonnees = Ini.LitMotsClefsDuneSection("TestSection3", CONST_INI_PATH);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("TestKey3"));
                Assert.IsTrue(sDonnees.Contains("TestKey31"));
                Assert.IsTrue(sDonnees.Contains("TestKey32"));
            }

            [TestMethod, ExpectedException(typeof(ArgumentNullException))]
            public void _litMotsClefsOuSection_EmptyIniPath()
            {
                // The path is checked before anything else, so the message text given does not
                // matter.
                string sDonnees = Ini._litMotsClefsOuSection(string.Empty, string.Empty, string.Empty);
            }

            [TestMethod]
            public void _litMotsClefsOuSection_EmptySection()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                Ini.Ecrit("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                string sDonnees = Ini._litMotsClefsOuSection(CONST_INI_PATH, string.Empty, string.Empty);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("TestSection3"));
                Assert.IsTrue(sDonnees.Contains("TestSection2"));
                Assert.IsTrue(sDonnees.Contains("TestSection"));
            }

            [TestMethod]
            public void _litMotsClefsOuSection_WithSection()
            {
                Ini.Ecrit("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                Ini.Ecrit("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);

                string sDonnees = Ini._litMotsClefsOuSection(CONST_INI_PATH, "TestSection3", string.Empty);

                Assert.IsFalse(string.IsNullOrWhiteSpace(sDonnees));
                Assert.IsTrue(sDonnees.Contains("TestKey3"));
                Assert.IsTrue(sDonnees.Contains("TestKey31"));
                Assert.IsTrue(sDonnees.Contains("TestKey32"));
            }
        }
    }
}
