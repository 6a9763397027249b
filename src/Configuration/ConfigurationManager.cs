using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace BoiteOutils.Configuration
{
    /// <summary>
    /// Permet de gérer les valeurs d'un fichier de configuration XML.
    /// 
    /// Date de création : 03/09/2014
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Contenu XML standard pour une configuration.
        /// </summary>
        public const String CONST_BASIC_SETTING_FILE = "<?xml version='1.0' encoding='utf-8'?><settings></settings>";

        /// <summary>
        /// Nom du noeud pour sélectionner l'ensemble des éléments de configuration.
        /// </summary>
        private const String CONST_SETTING_MAIN_NODE_NAME = "settings";

        /// <summary>
        /// Nom du noeud pour une seule configuration.
        /// </summary>
        private const String CONST_SETTING_NODE_NAME = "setting";

        /// <summary>
        /// Nom de l'attribut pour un élément de configuration
        /// </summary>
        private const String CONST_SETTING_KEY_ATTRIBUTE_NAME = "key";

        /// <summary>
        /// Collection de toutes les valeurs de configuration.
        /// </summary>
        private ConcurrentDictionary<String, String> ConfigurationValues { get; set; }

        /// <summary>
        /// Chemin du fichier de configuration
        /// </summary>
        private String ConfigFilePath { get; set; }

        #region Méthodes Publiques - API

        /// <summary>
        /// Constructeur à partir d'un fichier de configuration
        /// </summary>
        /// <param name="sConfigFile">Chemin du fichier de configuration</param>
        public ConfigurationManager(String sConfigFile)
        {
            // Initialisations
            this.ConfigurationValues = new ConcurrentDictionary<String, String>();

            // Créer le fichier de configuration si celui-ci n'existe pas
            if (!File.Exists(sConfigFile))
                File.WriteAllText(sConfigFile, CONST_BASIC_SETTING_FILE);

            // Enregistrer le chemin du fichier de configuration
            this.ConfigFilePath = sConfigFile;

            // Charger le contenu du fichier de configuration.
            this.LoadConfiguration();
        }

        /// <summary>
        /// Renseigner une valeur de configuration (avec un nom de clé).
        /// Si la clé n'existe pas elle est créée pour par la suite.
        /// </summary>
        /// <param name="sKey">Nom de la clé</param>
        /// <param name="sValue">Nouvelle valeur de configuration</param>
        /// <returns>True si la configuration a été posée</returns>
        public bool SetParam(String sKey, String sValue)
        {
            bool bSuccess = false;

            // Null, empty or whitespace keys are refused and nothing is stored. Keys compare
            // ordinally and case-sensitively, so "Email" and "email" are two separate entries.
            if (String.IsNullOrWhiteSpace(sKey))
                bSuccess = false;
            else
                if (ConfigurationValues.ContainsKey(sKey))
                    try
                    {
                        // AddOrUpdate returns the value written by this call, here always sValue,
                        // so the comparison confirms the write, null included.
                        bSuccess = string.Equals(sValue, ConfigurationValues.AddOrUpdate(sKey, sValue, (key, oldValue) => sValue), StringComparison.OrdinalIgnoreCase);
                    }
                    catch { bSuccess = false; }
                else
                    bSuccess = ConfigurationValues.TryAdd(sKey, sValue);

            // If another thread adds the key between ContainsKey and TryAdd, TryAdd returns false
            // and this value is not stored. Changes stay in memory until Save.
            return bSuccess;
        }

        /// <summary>
        /// Renvoi la valeur d'une clé de configuration.
        /// </summary>
        /// <param name="sKey">Nom de la clé pour laquelle récupérer la configuration</param>
        /// <param name="sDefaultValue">Valeur par défaut à retourner si la clé n'a pas été trouvée</param>
        /// <returns>Valeur correspondante à la clé ou valeur par défaut si aucune correspondance trouvée.</returns>
        public String GetParam(String sKey, String sDefaultValue = "")
        {
            // Si la clé est vide, la valeur par défaut est retournée
            if (String.IsNullOrWhiteSpace(sKey))
                return sDefaultValue;

            // Initialisations
            String sVal = sDefaultValue;

            // Chercher la valeur de la clé
            if (ConfigurationValues.ContainsKey(sKey))
                if (!ConfigurationValues.TryGetValue(sKey, out sVal))
                    sVal = sDefaultValue;

            // A key stored with an empty value returns that empty value; sDefaultValue is used
            // only for a blank or unknown key.
            return sVal;
        }

        /// <summary>
        /// Sauvegarder les valeurs de configuration dans le fichier.
        /// Les valeurs en mémoires seront ainsi figées.
        /// </summary>
        public void Save()
        {
            // With no values the file is not touched at all. Save_EmptyCollection relies on its
            // exact text staying as written.
            if (ConfigurationValues.Count > 0)
            {
                // The file is rebuilt from the dictionary only. Comments, extra attributes and
                // elements other than setting entries are not kept, and entries follow dictionary
                // order rather than the previous file order.
                XDocument oNewDocument = new XDocument(new XElement(CONST_SETTING_MAIN_NODE_NAME));

                // Parcours de l'ensemble des éléments présents dans la collection ...
                foreach (KeyValuePair<String, String> oPair in ConfigurationValues)
                    try
                    {
                        // ... et création des éléments pour le fichier de sauvegarde
                        XElement oConfigurationLine = new XElement(CONST_SETTING_NODE_NAME, new XAttribute(CONST_SETTING_KEY_ATTRIBUTE_NAME, oPair.Key), oPair.Value);
                        // A pair whose element cannot be built is skipped; the other pairs are
                        // still saved.
                        oNewDocument.Root.Add(oConfigurationLine);
                    }
                    catch { }


                // Sauvegarder les configurations sur fichier disque.
                oNewDocument.Save(this.ConfigFilePath);

                // Recharger la configuration en mémoire
                this.LoadConfiguration();
            }
        }

        /// <summary>
        /// Permet de recharger la configuration depuis le fichier de configuration sur le disque.
        /// </summary>
        public void Reload()
        {
            // Merges the file into memory. File values overwrite unsaved changes for the same
            // keys, and keys held only in memory are kept because nothing is removed.
            this.LoadConfiguration();
        }

        #endregion Methodes Publiques - API

        #region Méthodes Privées


        /// <summary>
        /// Charge le contenu du fichier de configuration sur le disque.
        /// </summary>
        private void LoadConfiguration()
        {
            // Read and parse errors, such as a missing file or malformed XML, propagate to the
            // caller, including the constructor. A whitespace-only file loads nothing and raises
            // no error.
            try
            {
                // Lecture du fichier sur le disque
                String sFichierConfiguration = File.ReadAllText(this.ConfigFilePath);

                // Si le fichier contient quelque chose ...
                if (!String.IsNullOrWhiteSpace(sFichierConfiguration))
                {
                    // Création de l'instance Document XML
                    XDocument oDocumentConfiguration = XDocument.Parse(sFichierConfiguration);

                    // S'il y a des configurations dans le fichier ...
                    if (oDocumentConfiguration.Root != null)
                    {

                        // Parcours de l'ensemble des éléments présents dans le document ...
                        foreach (XElement oSetting in oDocumentConfiguration.Root.Elements(CONST_SETTING_NODE_NAME))
                        {
                            // Only direct setting children of the root are read, whatever the
                            // root's name. Entries with a missing or blank key are ignored. For
                            // duplicate keys the last one wins, so key 'a' given as 1 then 2 loads
                            // "2". Value joins all text inside the element.
                            String sKey = oSetting.Attribute(CONST_SETTING_KEY_ATTRIBUTE_NAME) != null ? oSetting.Attribute(CONST_SETTING_KEY_ATTRIBUTE_NAME).Value : String.Empty;

                            // ... est ajouter les valeurs en mémoire
                            if (!String.IsNullOrWhiteSpace(sKey))
                                this.ConfigurationValues.AddOrUpdate(sKey, oSetting.Value, (key, oldValue) => oSetting.Value);
                        }
                    }
                }
            }
            catch { throw; }
        }

        #endregion Méthodes Privées

        #region TDD

        /// <summary>
        /// Classe de TDD pour ConfigurationManager
        /// </summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass()]
        public class Tests
        {
            // Manager contenant une configuration standard
            private ConfigurationManager oTestManager;

            /// <summary>
            /// Méthode de configuration, inclant la création du fichier de TDD
            /// </summary>
            /// <param name="oContext">Contexte de la classe de TDD</param>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize()]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext)
            {
                // Fichier de configuration qui va être utilisé dans le cadre des TDD
                File.WriteAllText("TDD.xml", @"<?xml version='1.0' encoding='utf-8'?>
                    <settings>
                      <setting key='email'>utilisateur.test@messagerie.example</setting>
                      <setting key='cpsid'>00Z0000001</setting>
                      <setting key='idnat'>1000000001</setting>
                    </settings>
                ");
            }

            /// <summary>
            /// Méthode lancée avant chaque TDD
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize()]
            public void TestSetup()
            {
                // Création d'un manager possédant un état de départ bien connu
                this.oTestManager = new ConfigurationManager("TDD.xml");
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
                // Suppression du fichier de configuration de TDD
                File.Delete("TDD.xml");
            }

            #region Methodes TDD

            /// <summary>
            /// Constructeur - comportement avec fichier inexistant
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Constructor_InexistantFile()
            {
                // A missing file is created with the basic content, whatever its extension.
                ConfigurationManager oManager = new ConfigurationManager("undefined.css");
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(System.IO.File.Exists("undefined.css"));
                System.IO.File.Delete("undefined.css");
            }

            /// <summary>
            /// Constructeur - comportement attendu
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Constructor_AsExpected()
            {
                // Starts from a file holding an empty settings root, so nothing is loaded.
                System.IO.File.WriteAllText("test.xml", CONST_BASIC_SETTING_FILE);

                // Création du manager
                ConfigurationManager oManager = new ConfigurationManager("test.xml");

                // The nested test class can read the private members of ConfigurationManager. The
                // path is kept exactly as given, not made absolute.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test.xml", oManager.ConfigFilePath);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(oManager.ConfigurationValues);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oManager.ConfigurationValues.Count);

                System.IO.File.Delete("test.xml");
            }

            /// <summary>
            /// SetParam - Clé vide
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_EmptyKey()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(oTestManager.SetParam(String.Empty, "toto"));
            }

            /// <summary>
            /// SetParam - Valeur vide
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_EmptyValue()
            {
                // Action
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("toto", String.Empty));

                // Vérification
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(oTestManager.ConfigurationValues["toto"]));
            }

            /// <summary>
            /// SetParam - Clé existante
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_ExistantKey()
            {
                // Vérification du comportement standard de la fonction
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("utilisateur.test@messagerie.example", oTestManager.ConfigurationValues["email"]);

                // Action
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("email", "toto@toto.fr"));

                // Vérification des comportements attendus
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("toto@toto.fr", oTestManager.ConfigurationValues["email"]);
            }

            /// <summary>
            /// SetParam - Clé non existante
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_AddedKey()
            {
                // Vérification du comportement standard de la fonction
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(oTestManager.ConfigurationValues.ContainsKey("toto"));

                // Action
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("toto", "myTotoValue"));

                // Vérification des comportements attendus
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("myTotoValue", oTestManager.ConfigurationValues["toto"]);
            }

            /// <summary>
            /// GetParam - Clé vide
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_EmptyKey()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(oTestManager.GetParam(String.Empty, "")));
            }

            /// <summary>
            /// GetParam - Clé non existante
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_NotExistingKey()
            {
                // An unknown key returns the given default, here empty.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(oTestManager.GetParam("titi", "")));
            }

            /// <summary>
            /// GetParam - Comportement attendu
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_AsExpected()
            {
                // TDD.xml is written once per class, while TestSetup builds a fresh manager before
                // each test. SetParam calls never reach the file because no test here saves it.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("00Z0000001", oTestManager.GetParam("cpsid", ""));
            }

            /// <summary>
            /// Save - Collection de valeurs vide
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_EmptyCollection()
            {
                System.IO.File.WriteAllText("test2.xml", CONST_BASIC_SETTING_FILE);

                // Création du manager
                ConfigurationManager oManager = new ConfigurationManager("test2.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oManager.ConfigurationValues.Count);
                oManager.Save();
                // Exact text comparison; it holds only because Save writes nothing when the
                // collection is empty.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(CONST_BASIC_SETTING_FILE, System.IO.File.ReadAllText("test2.xml"));
                
                System.IO.File.Delete("test2.xml");
            }

            /// <summary>
            /// Save - Comportement attendu
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_AsExpected()
            {
                // Initialisations
                System.IO.File.WriteAllText("test3.xml", CONST_BASIC_SETTING_FILE);

                // Création du manager
                ConfigurationManager oManager = new ConfigurationManager("test3.xml");

                // Ajout d'une valeur de configuration
                oManager.SetParam("test", "test2");

                // Vérification
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oManager.ConfigurationValues.Count);
                // Save also reloads the file into the same manager.
                oManager.Save();

                // Vérifications
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(String.IsNullOrWhiteSpace(System.IO.File.ReadAllText("test3.xml")));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(System.IO.File.ReadAllText("test3.xml").Contains("test"));

                System.IO.File.Delete("test3.xml");
            }

            /// <summary>
            /// Save - Modification d'une valeur de configuration
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_NewValue()
            {
                // Création du manager
                System.IO.File.WriteAllText("test3.xml", "<?xml version='1.0' encoding='utf-8'?><settings><setting key='test'>test1</setting></settings>");
                // Rewrites test3.xml, so this test does not depend on whether Save_AsExpected ran
                // or deleted it first.
                ConfigurationManager oManager = new ConfigurationManager("test3.xml");

                // Modification d'une valeur de configuration
                oManager.SetParam("test", "test2");

                // Vérification
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oManager.ConfigurationValues.Count);
                oManager.Save();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(String.IsNullOrWhiteSpace(System.IO.File.ReadAllText("test3.xml")));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(System.IO.File.ReadAllText("test3.xml").Contains("test"));
                // Save reloaded the file, so "test2" comes from disk as well as memory. The count
                // stayed 1 because the existing key was updated, not added.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test2", oManager.ConfigurationValues["test"]);
                
                System.IO.File.Delete("test3.xml");

            }

            /// <summary>
            /// LoadConfiguration - Fichier de configuration vide.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void LoadConfiguration_NoContent()
            {
                System.IO.File.WriteAllText("vide.xml", "  ");
                ConfigurationManager oManager = new ConfigurationManager("vide.xml");
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oManager.ConfigurationValues.Count);
                System.IO.File.Delete("vide.xml");
            }

            /// <summary>
            /// LoadConfiguration - Comportement attendu.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void LoadConfiguration_AsExpected()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(3, oTestManager.ConfigurationValues.Count);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("1000000001", oTestManager.ConfigurationValues["idnat"]);
                // Reload : les valeurs du fichier remplacent celles en mémoire
                oTestManager.SetParam("idnat", "autre");
                oTestManager.Reload();
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("1000000001", oTestManager.GetParam("idnat"));
            }
            #endregion

        }


        #endregion
    }
}
