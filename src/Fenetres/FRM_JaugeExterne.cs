using System;
using System.Drawing;
using System.Windows.Forms;

namespace BoiteOutils.Fenetres
{
    /// <summary>
    /// Fenetre proposant un affichage d'une jauge.
    /// 
    /// Date de création : 16/09/2014
    /// </summary>
    public partial class FRM_JaugeExterne : Form
    {
        // Type d'affichage actuellement sélectionné
        private JaugeExterne.TypeAffichage meTypeAffichage = JaugeExterne.TypeAffichage.POURCENTAGE;

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public FRM_JaugeExterne()
        {
            this.InitializeComponent();
            JAU_Progression.Style = ProgressBarStyle.Continuous;
        }

        #region Méthodes

        /// <summary>
        /// Méthode permettant de définir le titre à afficher pour la jauge d'avancement
        /// </summary>
        /// <param name="sTitle">Titre à afficher</param>
        public void TITRE_pg_Definir(string sTitle)
        {
            LIB_TITRE.Text = sTitle;
        }

        /// <summary>
        /// Méthode conservée pour compatibilité ; la description n'est pas affichée.
        /// </summary>
        /// <param name="sDescription">Description de l'action en cours</param>
        public void JAUGE_pg_Ecrire(string sDescription)
        {
        }

        /// <summary>
        /// Méthode permettant d'initialiser la jauge avec un texte et des valeurs min et max.
        /// </summary>
        /// <param name="sText">Titre de la jauge</param>
        /// <param name="iMin">Valeur minimum</param>
        /// <param name="iMax">Valeur maximum</param>
        /// <param name="oParentForm">Fenêtre sur laquelle centrer la jauge</param>
        /// <param name="eDisplayType">Type d'affichage de la progression</param>
        public void Initialiser(string sText, int iMin, int iMax, Form oParentForm = null, JaugeExterne.TypeAffichage eDisplayType = JaugeExterne.TypeAffichage.POURCENTAGE)
        {
            this.LIB_TITRE.Text = sText;
            this.JAU_Progression.Minimum = iMin;
            // The designer leaves Value at 15; resetting it to iMin makes each run start from an
            // empty bar.
            JAU_Progression.Value = iMin;
            this.JAU_Progression.Maximum = iMax;
            meTypeAffichage = eDisplayType;

            if (oParentForm != null)
            {
                this.StartPosition = FormStartPosition.Manual;
                // Centres on the parent: a parent at (100, 200) sized 800 x 600 and this 284 x 85
                // window give X = 100 + 258 = 358 and Y = 200 + 257 = 457.
                this.Location = new Point(oParentForm.Location.X + (oParentForm.Width - this.Width) / 2, oParentForm.Location.Y + (oParentForm.Height - this.Height) / 2);
            }

            this.Show();

            // Forcer les labels à se dessiner complètement
            LIB_TITRE.Update();
            // Update paints pending regions now instead of waiting for the message loop.
            LIB_Progression_Titre.Update();
        }
                
        /// <summary>
        /// Mise à jour du formulaire
        /// </summary>
        /// <param name="iValue">Valeur actuelle pour la jauge</param>
        public void Update(int iValue)
        {
            try
            {
                // From another thread the call is queued to the UI thread and returns at once, so
                // errors raised there fall outside this catch.
                if (this.InvokeRequired)
                    JAU_Progression.BeginInvoke(new UpdateCallback(this.UpdateJauge), new object[] { iValue });
                else
                    UpdateJauge(iValue);
            }
            catch { }
        }

        /// <summary>
        /// Mise à jour du formulaire
        /// </summary>
        /// <param name="iValue">Valeur actuelle pour la jauge</param>
        private void UpdateJauge(int iValue)
        {
            // Going one step past the target and back makes the bar draw the value at once rather
            // than easing towards it; at the maximum there is no step past it.
            JAU_Progression.Value = Math.Min(iValue + 1, JAU_Progression.Maximum);
            JAU_Progression.Value = iValue;

            switch (meTypeAffichage)
            {
                case JaugeExterne.TypeAffichage.AUCUN:
                    LIB_ProgressionValeur.Text = String.Empty;
                    break;
                case JaugeExterne.TypeAffichage.POURCENTAGE:
                    // Minimum 0, Maximum 200 and Value 5 give 2.5, truncated to 2 and shown as "02
                    // %". The "00" format only pads to two digits, so 100 shows "100 %".
                    int iPourcent = (int)(((double)(JAU_Progression.Value - JAU_Progression.Minimum) / (JAU_Progression.Maximum - JAU_Progression.Minimum)) * 100);
                    LIB_ProgressionValeur.Text = iPourcent.ToString("00") + " %";
                    break;
                case JaugeExterne.TypeAffichage.FRACTION:
                    LIB_ProgressionValeur.Text = JAU_Progression.Value + " / " + JAU_Progression.Maximum;
                    break;
            }

            LIB_ProgressionValeur.Refresh();
        }

        /// <summary>
        /// Déclaration du délégué.
        /// </summary>
        /// <param name="iValue">Valeur actuelle pour la jauge</param>
        public delegate void UpdateCallback(int iValue);

        #endregion
    }
}
