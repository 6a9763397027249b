using System;
using System.Windows.Forms;

namespace BoiteOutils
{
    /// <summary>
    /// Fenêtre d'exemple du Logger : ajoute une entrée dans le format, le répertoire et le fichier choisis.
    /// </summary>
    public partial class LoggerExemple : Form
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public LoggerExemple()
        {
            this.InitializeComponent();
            SAI_Format.DataSource = Enum.GetValues(typeof(Logger.LOG_FORMAT));
            SAI_Niveau.DataSource = Enum.GetValues(typeof(Logger.LOG_NIVEAU));
        }

        /// <summary>
        /// Crée un Logger avec le format, le répertoire et le fichier saisis, puis y ajoute l'entrée.
        /// </summary>
        private void BTN_Ajouter_Click(object sender, EventArgs e)
        {
            try
            {
                Logger oLogger = new Logger((Logger.LOG_FORMAT)SAI_Format.SelectedItem, SAI_Repertoire.Text, SAI_Fichier.Text);
                oLogger.Ajouter((Logger.LOG_NIVEAU)SAI_Niveau.SelectedItem, SAI_Titre.Text, SAI_Description.Text);
            }
            catch (ArgumentNullException oException)
            {
                MessageBox.Show(oException.Message);
            }
        }
    }
}
