/*
 * A Windows Forms window fills two drop-down lists with the values of Logger's format and level
 * enums. When the Add button is clicked, it builds a Logger from the chosen format and the
 * directory and file text. It then writes one entry with the chosen level, title and description.
 * An ArgumentNullException from either step is shown in a message box instead of propagating. The
 * nested test sets the fields in code, clicks the button and checks the text file it produces.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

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
            // Binding the arrays from Enum.GetValues makes SelectedItem a boxed enum value, which
            // the click handler casts straight back to the enum type.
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
                // A new Logger is built on every click, so changing the directory or file between
                // clicks writes to a different place.
                Logger oLogger = new Logger((Logger.LOG_FORMAT)SAI_Format.SelectedItem, SAI_Repertoire.Text, SAI_Fichier.Text);
                oLogger.Ajouter((Logger.LOG_NIVEAU)SAI_Niveau.SelectedItem, SAI_Titre.Text, SAI_Description.Text);
            }
            catch (ArgumentNullException oException)
            {
                MessageBox.Show(oException.Message);
            }
        }

        [TestClass]
        public class Tests
        {
            [TestMethod]
            public void BTN_Ajouter_Click_AsExpected()
            {
                using (LoggerExemple oFenetre = new LoggerExemple())
                {
                    oFenetre.Show();
                    oFenetre.SAI_Format.SelectedItem = Logger.LOG_FORMAT.FICHIERTXT;
                    oFenetre.SAI_Niveau.SelectedItem = Logger.LOG_NIVEAU.WARNING;
                    oFenetre.SAI_Repertoire.Text = "exemple";
                    oFenetre.SAI_Fichier.Text = "journal.txt";
                    oFenetre.SAI_Titre.Text = "Titre saisi";
                    oFenetre.SAI_Description.Text = "Description saisie";
                    oFenetre.BTN_Ajouter.PerformClick();
                }
                // The path is relative, so the journal lands under the test's working directory;
                // it is read only after the form has been disposed.
                string sJournal = File.ReadAllText(Path.Combine("exemple", "journal.txt"));
                StringAssert.Contains(sJournal, "Niveau : WARNING");
                StringAssert.Contains(sJournal, "Titre : Titre saisi");
                StringAssert.Contains(sJournal, "Description : Description saisie");
                Directory.Delete("exemple", true);
            }
        }
    }
}
