using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    /// <summary>
    /// Working-day helpers: Sundays and French public holidays are never working days, and
    /// Saturdays are working days only while bo_SamediOuvre is set.
    /// </summary>
    public static class ExtensionDateTime
    {
        // true = considère le samedi comme un jour ouvré
        private static bool bo_SamediOuvre = false;

        public static string GetTimeStamp( this DateTime da_T_Date )
        {
        	try
        	{
        		// Day-month-year, then a 24-hour clock, with dashes between the date parts.
        		return string.Format("{0:dd-MM-yyyy HH:mm:ss}", da_T_Date);
        	}
        	catch(Exception e)
        	{
        		throw new Exception( "Erreur durant la fonction GetTimeStamp. | " + e.ToString()) ;
        	}
        }

        public static DateTime Min( this DateTime da_T_Date, DateTime da_V_Comparaison )
		{
			// Rebuilt from ticks, so the result's Kind is always Unspecified.
			return new DateTime( Math.Min( da_T_Date.Ticks, da_V_Comparaison.Ticks ));
		}

		public static DateTime Max( this DateTime da_T_Date, DateTime da_V_Comparaison )
		{
			return new DateTime( Math.Max( da_T_Date.Ticks, da_V_Comparaison.Ticks ));
		}

        // Prise en compte du samedi dans les jours ouvrés
        public static void DoitConsidererSamediCommeJourOuvre( this DateTime da_T_Date )
		{
			// The flag is static: calling this on any date changes the rule for every later call
			// everywhere; the date itself is ignored.
			bo_SamediOuvre = true;
		}
		
		// Pas de prise en compte du samedi dans les jours ouvrés
		public static void DoitPasConsidererSamediCommeJourOuvre( this DateTime da_T_Date )
		{
			bo_SamediOuvre = false;
		}

        // Est-ce que c'est un jour ouvré ?
        public static bool EstJourOuvre( this DateTime da_T_Date )
        {
            if( da_T_Date.DayOfWeek == DayOfWeek.Sunday )
                return false;

            if( !bo_SamediOuvre && da_T_Date.DayOfWeek == DayOfWeek.Saturday )
                return false;

            return ( EstFerie( da_T_Date ) == false );
        }

        // Obtenir le jour ouvré suivant
        public static DateTime ProchainJourOuvre( this DateTime da_T_Date )
        {
            // Starts the day after, so the result is strictly later even when the input is itself
            // a working day.
            DateTime da_DateRetour = da_T_Date.AddDays( 1 );

            while( !EstJourOuvre( da_DateRetour ))
            {
                da_DateRetour = da_DateRetour.AddDays( 1 );
            }

            return da_DateRetour;
        }

        // Obtenir le jour ouvré précédent
        public static DateTime PrecedentJourOuvre( this DateTime da_T_Date )
        {
            // Starts the day before, so the result is strictly earlier even when the input is
            // itself a working day.
            DateTime da_DateRetour = da_T_Date.AddDays( -1 );

            while( !EstJourOuvre( da_DateRetour ))
            {
                da_DateRetour = da_DateRetour.AddDays( -1 );
            }

            return da_DateRetour;
        }

        // Obtenir le premier jour ouvré du mois
        public static DateTime PremierJourOuvre( this DateTime da_T_Date )
        {
            DateTime da_DateRetour = new DateTime( da_T_Date.Year, da_T_Date.Month, 1 );

            while( !EstJourOuvre( da_DateRetour ))
            {
                da_DateRetour = da_DateRetour.AddDays( 1 );
            }

            return da_DateRetour;
        }

        // Obtenir le dernier jour ouvré du mois
        public static DateTime DernierJourOuvre( this DateTime da_T_Date )
        {
            // Starts on the last calendar day of the month and walks back to the closest working
            // day.
            DateTime da_DateRetour = new DateTime( da_T_Date.Year, da_T_Date.Month, DateTime.DaysInMonth( da_T_Date.Year, da_T_Date.Month ));

            while( !EstJourOuvre( da_DateRetour ))
            {
                da_DateRetour = da_DateRetour.AddDays( -1 );
            }

            return da_DateRetour;
        }

        // Est-ce une fête chômée ?
        public static bool EstFerie( this DateTime da_T_Date )
        {
            List<DateTime> tada_LesJoursFeries = LesJoursFeries( da_T_Date );
            // Compares against the date part only, so the time of day is ignored.
            return tada_LesJoursFeries.Exists( da_DateCherchee => da_DateCherchee == da_T_Date.Date );
        }

        // Variable de classe permettant de conserver les derniers résultats de LesJoursFeries
        // et d'éviter des recalculs
        private static List<DateTime> tada_LesJoursFeries = new List<DateTime>(); // Conservation des jours fériés
        private static DateTime da_DateReferenceJourFerie = DateTime.MinValue;          // Date de demande initiale des jours fériés
        
        // Liste des fêtes légales
        public static List<DateTime> LesJoursFeries( this DateTime da_T_DateReference )
        {
            // The cache is keyed on the year only: any date in the same year reuses the list. The
            // returned list is the cached instance itself, so callers must not modify it.
            if( tada_LesJoursFeries.Count > 0 && da_DateReferenceJourFerie.Year == da_T_DateReference.Year )
                return tada_LesJoursFeries;

            // A new list is created rather than cleared, so a list returned earlier keeps the
            // previous year's dates.
            tada_LesJoursFeries = new List<DateTime>();
            // Only the year of the stored reference date is used.
            da_DateReferenceJourFerie = da_T_DateReference;

            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 1, 1 )); // Jour de l'an
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 5, 1 )); // Fête du travail
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 5, 8 )); // Armistice 1945
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 7, 14 )); // Fête nationale
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 8, 15 )); // Assomption
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 11, 1 )); // Toussaint
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 11, 11 )); // Armistice 1918
            tada_LesJoursFeries.Add( new DateTime( da_T_DateReference.Year, 12, 25 )); // Noël

            // Dates de Pâques (lundi)
            int intA = da_T_DateReference.Year % 19;
            // Integer division by 100, the century count used by the Gregorian correction terms
            // below.
            int intB = da_T_DateReference.Year / 100;

            int M = ((intB - intB / 4 - (8 *  intB + 13) / 25)
                     + (19 * intA) + 15) % 30;
            
            int intEx = M - (M/28) * (1 - ((M/28) * (29 / (M + 1)) * ((21 - intA) / 11)));

            int intWD = (da_T_DateReference.Year + (da_T_DateReference.Year / 4) + intEx + 2 - intB + (intB / 4)) % 7;

            int intFP = intEx - intWD;

            // intFP counts days from 28 March. Worked numbers: intFP 3 gives month 3 + 43/44 = 3
            // and day 3 + 28 = 31; intFP 13 gives month 4 and day 13 + 28 - 31 = 10.
            int intMois = 3 + ((intFP + 40) / 44);
            int intJour = intFP + 28 - (31 * (intMois / 4));

            // This is Easter Sunday; the next line moves it to Easter Monday.
            DateTime jourPaques = new DateTime( da_T_DateReference.Year, intMois, intJour );

            jourPaques = jourPaques.AddDays( 1 );

            // Counted from the Monday: +38 is the Thursday 39 days after Easter Sunday, and +49 is
            // Whit Monday.
            DateTime jourAscension = jourPaques.AddDays( 38 );
            DateTime jourPentecote = jourPaques.AddDays( 49 );

            tada_LesJoursFeries.Add( jourPaques );        // Lundi de Pâques
            tada_LesJoursFeries.Add( jourAscension ); // Ascension
            tada_LesJoursFeries.Add( jourPentecote ); // Pentecôte

            // Sorted so the list is in calendar order.
            tada_LesJoursFeries.Sort();

            return tada_LesJoursFeries;
        }

        /// <summary>
        /// Mets à jour la chaine de caractère fournis en paramètres avec un zero avant. (01/12/2013 à la place de 1/12/2013)
        /// </summary>
        /// <param name="date">La date.</param>
        /// <returns>string.</returns>
        public static string AddLeadingZero(
              string date)
        {
            DateTime oDate;
            if (!DateTime.TryParse(date, out oDate))
                throw new FormatException("DateHelper.FixDate : Input string is not a correct date");

            // Only a one-digit first field is padded: "5/12/2013" becomes "05/12/2013", but the
            // month in "05/1/2013" stays one digit. TryParse uses the current culture, so which
            // strings count as valid depends on it.
            return date.IndexOf('/') == 1 ? "0" + date : date;
        }

        [TestClass]
        public class Tests
        {
            
            [ClassInitialize]
            /// <summary>
            /// Initialisation à faire avant le début de tous les tests (méthode statique)
            /// </summary>
            /// <param name="oContext"></param>
            public static void Setup( TestContext oContext )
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
            [ExpectedException(typeof(FormatException))]
            public void FixDate_EmptyInput()
            {
                // An empty string fails to parse, so the FormatException is the expected outcome.
                Assert.IsTrue(string.IsNullOrWhiteSpace(AddLeadingZero(string.Empty)));
            }


            [TestMethod]
            public void FixDate_WithLeadingZero()
            {
                Assert.AreEqual("05/12/2013", AddLeadingZero("05/12/2013"));
            }


            [TestMethod]
            public void FixDate_WithoutLeadingZero()
            {
                Assert.AreEqual("05/12/2013", AddLeadingZero("5/12/2013"));
            }


            [TestMethod]
            [ExpectedException(typeof(FormatException))]
            public void FixDate_NoDateInput()
            {
                AddLeadingZero("THIS IS NOT A CORRECT DATE");
            }

            [TestMethod]
            public void LesJoursFeries_Paques2024()
            {
                List<DateTime> tada_Feries = new DateTime(2024, 6, 1).LesJoursFeries();
                Assert.AreEqual(11, tada_Feries.Count);
                CollectionAssert.IsSubsetOf(new[] { new DateTime(2024, 4, 1), new DateTime(2024, 5, 9), new DateTime(2024, 5, 20) }, tada_Feries);
                Assert.IsTrue(new DateTime(2024, 4, 1, 10, 30, 0).EstFerie());
            }

            [TestMethod]
            public void JoursOuvres_AutourDePaques2024()
            {
                // Vendredi 29 mars, week-end, lundi de Pâques 1er avril, mardi 2 avril
                Assert.AreEqual(new DateTime(2024, 4, 2), new DateTime(2024, 3, 29).ProchainJourOuvre());
                Assert.AreEqual(new DateTime(2024, 3, 29), new DateTime(2024, 4, 2).PrecedentJourOuvre());
                Assert.AreEqual(new DateTime(2024, 5, 2), new DateTime(2024, 5, 20).PremierJourOuvre());
                Assert.AreEqual(new DateTime(2024, 3, 29), new DateTime(2024, 3, 5).DernierJourOuvre());
            }

            [TestMethod]
            public void DoitConsidererSamediCommeJourOuvre_AsExpected()
            {
                DateTime da_Vendredi = new DateTime(2024, 3, 29);
                da_Vendredi.DoitConsidererSamediCommeJourOuvre();
                try { Assert.AreEqual(new DateTime(2024, 3, 30), da_Vendredi.ProchainJourOuvre()); }
                finally { da_Vendredi.DoitPasConsidererSamediCommeJourOuvre(); }
                Assert.IsFalse(new DateTime(2024, 3, 30).EstJourOuvre());
            }

            [TestMethod]
            public void GetTimeStamp_AsExpected()
            {
                Assert.AreEqual("02-01-2024 13:04:05", new DateTime(2024, 1, 2, 13, 4, 5).GetTimeStamp());
            }
        }
    }
}
