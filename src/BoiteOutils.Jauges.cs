/*
 * Tracks a progress count between a minimum and a maximum and shows it in a FRM_JaugeExterne
 * window. JAUGE_pg_Afficher must come first: it stores the title, bounds and display mode, resets
 * the count to the minimum and builds the window. JAUGE_pg_Ajouter then adds one and passes the
 * new count to the window, and JAUGE_pg_Fermer closes it. The nested tests run a 0-to-3 gauge to
 * its end and check the bar value and the progress text.
 */
using BoiteOutils.Fenetres;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    public class JaugeExterne
    {
        private FRM_JaugeExterne cl_Fenetre = null;

        private int JAU_Maximum = 0;
        private int JAU_Minimum = 0;
        private int JAU_Valeur = 0;
        private TypeAffichage JAU_TypeAffichage = TypeAffichage.POURCENTAGE;
        private string JAU_Titre = "";

        /// <summary>
        /// Chooses the progress text: in the tests, a 0-to-3 gauge at 3 shows "3 / 3" for FRACTION
        /// and "100 %" for POURCENTAGE.
        /// </summary>
        public enum TypeAffichage
        {
            POURCENTAGE,
            FRACTION,
            AUCUN
        }

        /// <summary>
        /// Appel la constructeur de la fenêtre de jauge
        /// </summary>
        /// <param name="ch_V_TitreDeBase"></param>
        /// <param name="en_V_JaugeMinimum"></param>
        /// <param name="en_V_JaugeMaximum"></param>
        /// <param name="cl_V_TypeAffichage"></param>
        /// <param name="cl_V_FormParent"></param>
        public void JAUGE_pg_Afficher(string ch_V_TitreDeBase, int en_V_JaugeMinimum = 0, int en_V_JaugeMaximum = 100, JaugeExterne.TypeAffichage cl_V_TypeAffichage = TypeAffichage.POURCENTAGE, Form cl_V_FormParent = null)
        {
            JAU_Titre = ch_V_TitreDeBase;
            // The count restarts at the minimum, so with bounds 5 to 10 the first JAUGE_pg_Ajouter
            // call sends 6.
            JAU_Valeur = en_V_JaugeMinimum;
            JAU_Minimum = en_V_JaugeMinimum;
            JAU_Maximum = en_V_JaugeMaximum;
            JAU_TypeAffichage = cl_V_TypeAffichage;

            // A new window is made on every call; a window opened before is closed first.
            if (cl_Fenetre != null && !cl_Fenetre.IsDisposed) cl_Fenetre.Close();
            cl_Fenetre = new FRM_JaugeExterne();
            cl_Fenetre.Initialiser(JAU_Titre, JAU_Minimum, JAU_Maximum, cl_V_FormParent, cl_V_TypeAffichage);
        }

        public void JAUGE_pg_Ajouter()
        {
            // Requires JAUGE_pg_Afficher first, as cl_Fenetre is null until then; the count is not
            // checked against JAU_Maximum here.
            JAU_Valeur++;
            cl_Fenetre.Update(JAU_Valeur);
        }

        public void JAUGE_pg_Fermer()
        {
            cl_Fenetre.Close();
        }

        [TestClass]
        public class Tests
        {
            /// <summary>
            /// Affiche une jauge de 0 à 3, l'avance jusqu'au maximum et rend le texte de progression.
            /// </summary>
            private static string AvancerJusquauMaximum(TypeAffichage eTypeAffichage)
            {
                JaugeExterne oJauge = new JaugeExterne();
                oJauge.JAUGE_pg_Afficher("Jauge", 0, 3, eTypeAffichage);
                for (int i = 0; i < 3; i++) oJauge.JAUGE_pg_Ajouter();
                // Three calls from a minimum of 0 bring the bar to its maximum of 3.
                Assert.AreEqual(3, oJauge.cl_Fenetre.JAU_Progression.Value);
                string sTexte = oJauge.cl_Fenetre.Controls["LIB_ProgressionValeur"].Text;
                oJauge.JAUGE_pg_Fermer();
                return sTexte;
            }

            [TestMethod]
            public void JAUGE_pg_Ajouter_Fraction()
            {
                Assert.AreEqual("3 / 3", AvancerJusquauMaximum(TypeAffichage.FRACTION));
            }

            [TestMethod]
            public void JAUGE_pg_Ajouter_Pourcentage()
            {
                Assert.AreEqual("100 %", AvancerJusquauMaximum(TypeAffichage.POURCENTAGE));
            }
        }
    }
}
