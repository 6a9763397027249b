using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils.Controles
{
    /// <summary>
    /// Utilitaire pour sélectionner un fichier dans une arborescence.
    /// 
    /// Date de création : 01/10/2014
    /// </summary>
    public partial class SelecteurFichier : UserControl
    {
        /// <summary>
        /// Delegate
        /// </summary>
        /// <param name="sFilePath">Chemin du fichier sélectionné</param>
        public delegate void FileSelected(string sFilePath);

        /// <summary>
        /// Titre de la boite de navigation affichée.
        /// </summary>
        public String Titre { get; set; }

        /// <summary>
        /// Chemin vers le fichier sélectionné.
        /// </summary>
        public String CheminFichier { get; set; }

        /// <summary>
        /// Répertoire par défaut pour la navigation.
        /// </summary>
        public String RepertoireDefaut { get; set; }

        /// <summary>
        /// Titre par défaut pour la boite de dialogue.
        /// </summary>
        public const String CONST_DIALOG_TITLE = "Sélectionnez un fichier";

        /// <summary>
        /// Méthode appelée lorsque le fichier a été sélectionné.
        /// </summary>
        public event FileSelected OnFileSelected;

        /// <summary>
        /// Selectionneur de fichier.
        /// </summary>
        private OpenFileDialog moFilePicker;

        /// <summary>
        /// Constructeur
        /// </summary>
        public SelecteurFichier()
        {
            this.InitializeComponent();
            this.Titre = CONST_DIALOG_TITLE;
            this.CheminFichier = String.Empty;
            // Default starting folder; the two-argument constructor or the property replaces it
            // before the dialog opens.
            this.RepertoireDefaut = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            moFilePicker = new OpenFileDialog();
            // FilterIndex is 1-based, so the first extension added with AjouterExtension is
            // preselected.
            moFilePicker.FilterIndex = 1;
            // The process's current directory is put back after the dialog closes, so relative
            // paths used elsewhere keep their meaning.
            moFilePicker.RestoreDirectory = true;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="sTitle">Titre de la boite de navigation</param>
        public SelecteurFichier(String sTitle) : this()
        {
            this.Titre = sTitle;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="sTitle">Titre de la boite de navigation</param>
        /// <param name="sDefaultDirectory">Répertoire par défaut pour la navigation</param>
        public SelecteurFichier(String sTitle, String sDefaultDirectory) : this(sTitle)
        {
            this.RepertoireDefaut = sDefaultDirectory;
        }

        /// <summary>
        /// Méthode permettant d'ajouter une extension dans la liste des types de fichiers à afficher au moment du choix du fichier.
        /// </summary>
        /// <param name="sExtension">Nom de l'extension à ajouter (sans le ".")</param>
        /// <param name="sDescription">Description de l'extension à ajouter</param>
        public void AjouterExtension(String sExtension, String sDescription)
        {
            String sLibelleExtension = String.Empty;

            if (!String.IsNullOrWhiteSpace(moFilePicker.Filter))
                sLibelleExtension += "|";

            // AjouterExtension("xml", "Fichiers XML") then ("txt", "Texte") builds "Fichiers XML
            // (*.xml)|*.xml|Texte (*.txt)|*.txt". A "|" inside sDescription would break the
            // label/pattern pairs.
            sLibelleExtension += sDescription + " (*." + sExtension + ")|*." + sExtension;
            moFilePicker.Filter += sLibelleExtension;
        }

        #region Evenements

        /// <summary>
        /// Méthode appelée lorsque l'utilisateur clique sur le bouton pour sélectionner le fichier.
        /// Afficher une fenetre de choix de fichier pour l'utilisateur.
        /// </summary>
        private void BTN_Parcourir_Click(object sender, EventArgs e)
        {
            // Read at every click, so changes to Titre or RepertoireDefaut after construction are
            // taken into account.
            this.moFilePicker.Title = this.Titre;
            this.moFilePicker.InitialDirectory = this.RepertoireDefaut;

            if (moFilePicker.ShowDialog() == DialogResult.OK)
            {
                this.CheminFichier = moFilePicker.FileName;
                this.SAI_CheminFichier.Text = this.CheminFichier;

                // Raised only on OK; a cancel leaves CheminFichier and the text box unchanged.
                if (OnFileSelected != null)
                    this.OnFileSelected(this.CheminFichier);
            }
        }

        #endregion 

        [TestClass]
        public class Tests
        {
            [TestMethod]
            public void AjouterExtension_AsExpected()
            {
                SelecteurFichier oSelecteur = new SelecteurFichier();
                oSelecteur.AjouterExtension("xml", "Fichiers XML");
                oSelecteur.AjouterExtension("txt", "Texte");
                Assert.AreEqual("Fichiers XML (*.xml)|*.xml|Texte (*.txt)|*.txt", oSelecteur.moFilePicker.Filter);
            }
        }
    }
}
