/*
 * Converts objects to dates without throwing, and formats today's date as year-month-day text.
 * ToDateTime falls back to the default DateTime, 0001-01-01 at midnight, both for null and for any
 * conversion failure. The result therefore cannot tell a null input from a failed one. The nested
 * tests check both methods, including under a culture whose calendar is not Gregorian.
 */
using System;
using System.Globalization;
using System.Threading;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    [Obsolete("Préferer l'usage de la classe Convert")]
    public static class Conversion
    {
        [Obsolete("Préferer l'usage Convert.ToDateTime")]
        public static DateTime ToDateTime(object oConvertObject)
        {
            try
            {
                DateTime oResultat;
                
                if (oConvertObject != null)
                {
                    // A string is parsed with the current culture, so "10/10/2014" reads the same
                    // whichever of day or month comes first, while "01/02/2014" would not.
                    oResultat = Convert.ToDateTime(oConvertObject);
                }
                else
                {
                    oResultat = new DateTime();
                }

                return oResultat;
            }
            catch
            {
                // Every exception lands here, e.g. InvalidCastException for a type without
                // IConvertible such as Tuple<int>, or FormatException for text that is not a date.
                return new DateTime();
            }
        }

        [Obsolete("Préferer l'usage de ToString(yyyy-MM-dd)")]
        public static string DateDuJourFormatBDD()
        {
            string strDate = string.Empty;
            // The invariant culture fixes the Gregorian calendar and '/' as separator, e.g.
            // "05/03/2024". The substrings then take year (6,4), month (3,2) and day (0,2), giving
            // "2024-03-05".
            strDate = DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            strDate = strDate.Substring(6, 4) + '-' + strDate.Substring(3, 2) + '-' + strDate.Substring(0, 2);
			
            return strDate;
        }
		
        [TestClass]
    	public class Tests
        {
            
    		/// <summary>
    		/// MSTest runs these four hooks around the tests; all are empty, so the tests share no
    		/// prepared state.
    		/// </summary>
    		[ClassInitialize]
			/// <summary>
			/// Initialisation à faire avant le début de tous les tests (méthode statique)
			/// </summary>
			/// <param name="oContext"></param>
			public static void Setup(TestContext oContext)
			{
				
			}
			
			[TestInitialize]
			/// <summary>
			/// Initialisation à faire avant chaque test
			/// </summary>
			public void TestSetup()
			{
				
			}

            [TestCleanup]
			/// <summary>
			/// Méthode de nettoyage à appeler après chaque test
			/// </summary>
			public void TestTearDown()
			{
				
			}

            [ClassCleanup]
			/// <summary>
			/// Méthode de nettoyage à appeler après tous les tests (méthode statique)
			/// </summary>
			public static void TearDown()
			{
				
			}

            [TestMethod]
            public void DateDuJourFormatBDD_AsExpected()
            {
                Assert.AreEqual(DateTime.Now.ToString("yyyy-MM-dd"), DateDuJourFormatBDD());
                // Le calendrier bouddhiste thaï ne change pas l'année pour la base
                CultureInfo oCulture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
                // th-TH counts years 543 ahead by default (2024 shows as 2567), so this checks
                // that the result stays Gregorian.
                try { Assert.AreEqual(DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), DateDuJourFormatBDD()); }
                finally { Thread.CurrentThread.CurrentCulture = oCulture; }
            }

            [TestMethod]
            public void ToDateTime_ValidObjectString()
            {
                Assert.AreEqual("2014-10-10", ToDateTime("10/10/2014").ToString("yyyy-MM-dd"));
            }

            [TestMethod]
            public void ToDateTime_InvalidObject()
            {
                Assert.AreEqual("0001-01-01", ToDateTime(new Tuple<int>(1)).ToString("yyyy-MM-dd"));
            }

            [TestMethod]
            public void ToDateTime_NullObject()
            {
                Assert.AreEqual("0001-01-01", ToDateTime(null).ToString("yyyy-MM-dd"));
            }
        }
    }
}
