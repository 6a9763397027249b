namespace BoiteOutils
{
    partial class LoggerExemple
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.LIB_Format = new System.Windows.Forms.Label();
            this.SAI_Format = new System.Windows.Forms.ComboBox();
            this.LIB_Niveau = new System.Windows.Forms.Label();
            this.SAI_Niveau = new System.Windows.Forms.ComboBox();
            this.LIB_Repertoire = new System.Windows.Forms.Label();
            this.SAI_Repertoire = new System.Windows.Forms.TextBox();
            this.LIB_Fichier = new System.Windows.Forms.Label();
            this.SAI_Fichier = new System.Windows.Forms.TextBox();
            this.LIB_Titre = new System.Windows.Forms.Label();
            this.SAI_Titre = new System.Windows.Forms.TextBox();
            this.LIB_Description = new System.Windows.Forms.Label();
            this.SAI_Description = new System.Windows.Forms.TextBox();
            this.BTN_Ajouter = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LIB_Format
            // 
            this.LIB_Format.AutoSize = true;
            this.LIB_Format.Location = new System.Drawing.Point(12, 15);
            this.LIB_Format.Name = "LIB_Format";
            this.LIB_Format.Text = "Format :";
            // 
            // SAI_Format
            // 
            this.SAI_Format.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SAI_Format.Location = new System.Drawing.Point(100, 12);
            this.SAI_Format.Name = "SAI_Format";
            this.SAI_Format.Size = new System.Drawing.Size(260, 21);
            this.SAI_Format.TabIndex = 0;
            // 
            // LIB_Niveau
            // 
            this.LIB_Niveau.AutoSize = true;
            this.LIB_Niveau.Location = new System.Drawing.Point(12, 42);
            this.LIB_Niveau.Name = "LIB_Niveau";
            this.LIB_Niveau.Text = "Niveau :";
            // 
            // SAI_Niveau
            // 
            this.SAI_Niveau.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SAI_Niveau.Location = new System.Drawing.Point(100, 39);
            this.SAI_Niveau.Name = "SAI_Niveau";
            this.SAI_Niveau.Size = new System.Drawing.Size(260, 21);
            this.SAI_Niveau.TabIndex = 1;
            // 
            // LIB_Repertoire
            // 
            this.LIB_Repertoire.AutoSize = true;
            this.LIB_Repertoire.Location = new System.Drawing.Point(12, 69);
            this.LIB_Repertoire.Name = "LIB_Repertoire";
            this.LIB_Repertoire.Text = "Répertoire :";
            // 
            // SAI_Repertoire
            // 
            this.SAI_Repertoire.Location = new System.Drawing.Point(100, 66);
            this.SAI_Repertoire.Name = "SAI_Repertoire";
            this.SAI_Repertoire.Size = new System.Drawing.Size(260, 20);
            this.SAI_Repertoire.TabIndex = 2;
            // 
            // LIB_Fichier
            // 
            this.LIB_Fichier.AutoSize = true;
            this.LIB_Fichier.Location = new System.Drawing.Point(12, 95);
            this.LIB_Fichier.Name = "LIB_Fichier";
            this.LIB_Fichier.Text = "Fichier :";
            // 
            // SAI_Fichier
            // 
            this.SAI_Fichier.Location = new System.Drawing.Point(100, 92);
            this.SAI_Fichier.Name = "SAI_Fichier";
            this.SAI_Fichier.Size = new System.Drawing.Size(260, 20);
            this.SAI_Fichier.TabIndex = 3;
            // 
            // LIB_Titre
            // 
            this.LIB_Titre.AutoSize = true;
            this.LIB_Titre.Location = new System.Drawing.Point(12, 121);
            this.LIB_Titre.Name = "LIB_Titre";
            this.LIB_Titre.Text = "Titre :";
            // 
            // SAI_Titre
            // 
            this.SAI_Titre.Location = new System.Drawing.Point(100, 118);
            this.SAI_Titre.Name = "SAI_Titre";
            this.SAI_Titre.Size = new System.Drawing.Size(260, 20);
            this.SAI_Titre.TabIndex = 4;
            // 
            // LIB_Description
            // 
            this.LIB_Description.AutoSize = true;
            this.LIB_Description.Location = new System.Drawing.Point(12, 147);
            this.LIB_Description.Name = "LIB_Description";
            this.LIB_Description.Text = "Description :";
            // 
            // SAI_Description
            // 
            this.SAI_Description.Location = new System.Drawing.Point(100, 144);
            this.SAI_Description.Multiline = true;
            this.SAI_Description.Name = "SAI_Description";
            this.SAI_Description.Size = new System.Drawing.Size(260, 60);
            this.SAI_Description.TabIndex = 5;
            // 
            // BTN_Ajouter
            // 
            this.BTN_Ajouter.Location = new System.Drawing.Point(285, 213);
            this.BTN_Ajouter.Name = "BTN_Ajouter";
            this.BTN_Ajouter.Size = new System.Drawing.Size(75, 23);
            this.BTN_Ajouter.TabIndex = 6;
            this.BTN_Ajouter.Text = "Ajouter";
            this.BTN_Ajouter.UseVisualStyleBackColor = true;
            this.BTN_Ajouter.Click += new System.EventHandler(this.BTN_Ajouter_Click);
            // 
            // LoggerExemple
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 248);
            this.Controls.Add(this.LIB_Format);
            this.Controls.Add(this.SAI_Format);
            this.Controls.Add(this.LIB_Niveau);
            this.Controls.Add(this.SAI_Niveau);
            this.Controls.Add(this.LIB_Repertoire);
            this.Controls.Add(this.SAI_Repertoire);
            this.Controls.Add(this.LIB_Fichier);
            this.Controls.Add(this.SAI_Fichier);
            this.Controls.Add(this.LIB_Titre);
            this.Controls.Add(this.SAI_Titre);
            this.Controls.Add(this.LIB_Description);
            this.Controls.Add(this.SAI_Description);
            this.Controls.Add(this.BTN_Ajouter);
            this.Name = "LoggerExemple";
            this.Text = "Exemple du Logger";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LIB_Format;
        private System.Windows.Forms.ComboBox SAI_Format;
        private System.Windows.Forms.Label LIB_Niveau;
        private System.Windows.Forms.ComboBox SAI_Niveau;
        private System.Windows.Forms.Label LIB_Repertoire;
        private System.Windows.Forms.TextBox SAI_Repertoire;
        private System.Windows.Forms.Label LIB_Fichier;
        private System.Windows.Forms.TextBox SAI_Fichier;
        private System.Windows.Forms.Label LIB_Titre;
        private System.Windows.Forms.TextBox SAI_Titre;
        private System.Windows.Forms.Label LIB_Description;
        private System.Windows.Forms.TextBox SAI_Description;
        private System.Windows.Forms.Button BTN_Ajouter;
    }
}
