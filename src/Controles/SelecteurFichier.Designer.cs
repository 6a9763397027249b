namespace BoiteOutils.Controles
{
    partial class SelecteurFichier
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

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.BTN_Parcourir = new System.Windows.Forms.Button();
            this.SAI_CheminFichier = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // BTN_Parcourir
            // 
            this.BTN_Parcourir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Parcourir.Location = new System.Drawing.Point(269, 0);
            this.BTN_Parcourir.Name = "BTN_Parcourir";
            this.BTN_Parcourir.Size = new System.Drawing.Size(75, 23);
            this.BTN_Parcourir.TabIndex = 0;
            this.BTN_Parcourir.Text = "Parcourir";
            this.BTN_Parcourir.UseVisualStyleBackColor = true;
            this.BTN_Parcourir.Click += new System.EventHandler(this.BTN_Parcourir_Click);
            // 
            // SAI_CheminFichier
            // 
            this.SAI_CheminFichier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SAI_CheminFichier.Location = new System.Drawing.Point(-3, 1);
            this.SAI_CheminFichier.Name = "SAI_CheminFichier";
            this.SAI_CheminFichier.ReadOnly = true;
            this.SAI_CheminFichier.Size = new System.Drawing.Size(272, 20);
            this.SAI_CheminFichier.TabIndex = 1;
            // 
            // SelecteurFichier
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SAI_CheminFichier);
            this.Controls.Add(this.BTN_Parcourir);
            this.Name = "SelecteurFichier";
            this.Size = new System.Drawing.Size(343, 24);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BTN_Parcourir;
        private System.Windows.Forms.TextBox SAI_CheminFichier;
    }
}
