using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils.XML
{
    /// <summary>
    /// Set of useful tools for manipulating XML Fields
    /// </summary>
    public class XMLTools
    {
        /// <summary>
        /// Generate a XML field
        /// </summary>
        /// <param name="sElementName">Element name</param>
        /// <param name="sValue">Element value</param>
        /// <returns>XML Fields</returns>
        public static string GenerateXMLField(string sElementName, string sValue)
        {
            // Only the value is escaped: <, >, &, " and ' become entities. The element name is
            // inserted as given, so an empty name yields "<>valeur</>".
            return string.Format("<{0}>{1}</{0}>", sElementName, System.Security.SecurityElement.Escape(sValue));
        }

        #region Tests
        [TestClass]
        public class Tests
        {
            //
            // C'est obligatoire, comme ca, vous avez une console pour le debug
            // On sait quand les tests commencent/finissent!
            [ClassInitialize()]
            public static void Setup(TestContext oContext)
            {
            }

            //
            // Optionnel, indique les methodes appelees avant chaque test
            [TestInitialize()]
            public void TestSetup()
            {
            }

            //
            // Optionnel, indique les methodes appelees après chaque test
            [TestCleanup()]
            public void TestTearDown()
            {
            }

            //
            // Optionnel, indique les methodes appelees a la fin du test
            [ClassCleanup()]
            public static void TearDown()
            {
            }

            [TestMethod]
            public void GenerateXMLField_EmptyElementName()
            {
                Assert.AreEqual("<>valeur</>", GenerateXMLField(string.Empty, "valeur"));
            }

            [TestMethod]
            public void GenerateXMLField_EmptyValue()
            {
                Assert.AreEqual("<element></element>", GenerateXMLField("element", string.Empty));
            }

            [TestMethod]
            public void GenerateXMLField_AsExpected()
            {
                Assert.AreEqual("<element>valeur</element>", GenerateXMLField("element", "valeur"));
                // Shows the escaping: & becomes &amp;, and < and > become &lt; and &gt;.
                Assert.AreEqual("<element>a &amp; &lt;b&gt;</element>", GenerateXMLField("element", "a & <b>"));
            }
        }
        #endregion
    }

}
