using System;
using System.IO;
using System.Linq;

using IWshRuntimeLibrary;

namespace BoiteOutils.Tools
{
    /// <summary>
    /// Boite à outils contenant des méthodes pour effectuer différents outils systèmes.
    ///  
    /// Date de création : 09/04/2015
    /// </summary>
    public class SystemTools
    {
        #region TDD

        /// <summary>
        /// Classe de TDD
        /// </summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests
        {
            /// <summary>
            /// Méthode de configuration de la classe de TDD
            /// </summary>
            /// <param name="oContext">Contexte de la classe de TDD</param>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize()]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext)
            {
                // Cible des raccourcis, créée ici pour ne dépendre d'aucun fichier du système
                File.WriteAllText("calc.exe", "");
            }

            /// <summary>
            /// Méthode lancée avant chaque TDD
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize()]
            public void TestSetup()
            {
            }

            /// <summary>
            /// Méthode lancée après chaque TDD
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup()]
            public void TestTearDown()
            {
            }

            /// <summary>
            /// Méthode lancée en fin de TDD
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup()]
            public static void TearDown()
            {
                File.Delete("calc.exe");
            }

            #region Methodes TDD

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod(), Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentNullException))]
            public void CreateShortcut_EmptyShortcutLocation()
            {
                SystemTools.CreateShortcut(String.Empty, @"C:\Windows\System32\calc.exe", "", "");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod(), Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentNullException))]
            public void CreateShortcut_EmptyFileNameLocation()
            {
                SystemTools.CreateShortcut("./", String.Empty, "", "");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod(), Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentException))]
            public void CreateShortcut_NotExistingFileName()
            {
                SystemTools.CreateShortcut("./", @"C:\Windows\System32\NOTEXISTINGcalc.exe", "", "");
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void CreateShortcut_NotExistingDestinationDirectory()
            {
                // Needs ./test to be absent before the run; a folder left by an interrupted run
                // makes this assertion fail.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(Directory.Exists("./test"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(SystemTools.CreateShortcut("./test", "calc.exe", "", ""));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(Directory.Exists("./test"));


                Directory.EnumerateFiles("./test").ToList().ForEach((m) => File.Delete(m));
                Directory.Delete("./test", true);
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void CreateShortcut_AsExpected()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(SystemTools.CreateShortcut("./", "calc.exe", "", ""));
                // The link lands in the current directory and is named from the target: calc.exe
                // gives calc.lnk.
                File.Delete("calc.lnk");
            }
            

            #endregion

        }

        #endregion

        /// <summary>
        /// Méthode permettant de créer un raccourci (".lnk") sur un fichier cible.
        /// </summary>
        /// <param name="sLinkPath">Chemin du répertoire où doit être crée le raccourci.</param>
        /// <param name="sFilename">Chemin du fichier cible du raccourci</param>
        /// <param name="sDescription">Description du raccourci</param>
        /// <param name="sIconLocation">Emplacement de l'icône à utiliser pour le raccourci</param>
        public static bool CreateShortcut(string sLinkPath, string sFilename, string sDescription = "", string sIconLocation = "")
        {
            // Vérification des paramètres
            if (String.IsNullOrWhiteSpace(sLinkPath))
                throw new ArgumentNullException("sLinkPath", "SystemTools.CreateShortcut() : Le chemin du raccourci doit être précisé.");

            // Whitespace-only paths count as missing. Like null or empty ones, they raise
            // ArgumentNullException rather than ArgumentException.
            if (String.IsNullOrWhiteSpace(sFilename))
                throw new ArgumentNullException("sFilename", "SystemTools.CreateShortcut() : Le chemin vers le fichier doit être précisé.");

            // A relative target is resolved against the current directory. Only an existing file
            // can be linked, so a directory path fails here.
            if (!File.Exists(sFilename))
                throw new ArgumentException("SystemTools.CreateShortcut() : Impossible de créer un raccourci sur un fichier non existant : " + sFilename);


            // Création du répertoire du raccourci si nécessaire
            if (!Directory.Exists(sLinkPath))
                Directory.CreateDirectory(sLinkPath);


            // Création du raccourci
            String oPath = Path.Combine(Path.GetFullPath(sLinkPath), Path.ChangeExtension(Path.GetFileName(sFilename), ".lnk"));


            WshShell shell = new WshShell();

            // The link takes the target's file name with ".lnk": target
            // C:\Windows\System32\calc.exe and folder "./test" give the full path of ./test
            // followed by calc.lnk. Targets sharing a file name map to the same link path in a
            // given folder.
            IWshShortcut link = (IWshShortcut)shell.CreateShortcut(oPath);
            if (!String.IsNullOrWhiteSpace(sDescription))
                link.Description = sDescription;

            if (!String.IsNullOrWhiteSpace(sIconLocation))
                link.IconLocation = sIconLocation; // like C:\\myIcon.ico, 0

            // The target is stored as an absolute path, so the link does not depend on the current
            // directory when it is opened.
            link.TargetPath = Path.GetFullPath(sFilename);
            link.Save();


            // oPath is absolute, so Path.Combine returns it unchanged, and the result reports
            // whether the .lnk file now exists.
            return File.Exists(Path.Combine(link.TargetPath, oPath));
        }
    }
}
