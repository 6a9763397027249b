namespace BoiteOutils.Fenetres
{
    partial class FRM_JaugeExterne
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
            this.JAU_Progression = new System.Windows.Forms.ProgressBar();
            this.LIB_TITRE = new System.Windows.Forms.Label();
            this.LIB_Progression_Titre = new System.Windows.Forms.Label();
            this.LIB_ProgressionValeur = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // JAU_Progression
            // 
            this.JAU_Progression.Location = new System.Drawing.Point(12, 35);
            this.JAU_Progression.Name = "JAU_Progression";
            this.JAU_Progression.Size = new System.Drawing.Size(260, 23);
            this.JAU_Progression.Step = 1;
            this.JAU_Progression.TabIndex = 0;
            this.JAU_Progression.Value = 15;
            // 
            // LIB_TITRE
            // 
            this.LIB_TITRE.Location = new System.Drawing.Point(12, 9);
            this.LIB_TITRE.Name = "LIB_TITRE";
            this.LIB_TITRE.Size = new System.Drawing.Size(260, 23);
            this.LIB_TITRE.TabIndex = 1;
            this.LIB_TITRE.Text = "TEST DE PROGRESSION ....";
            this.LIB_TITRE.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LIB_Progression_Titre
            // 
            this.LIB_Progression_Titre.AutoSize = true;
            this.LIB_Progression_Titre.Location = new System.Drawing.Point(12, 65);
            this.LIB_Progression_Titre.Name = "LIB_Progression_Titre";
            this.LIB_Progression_Titre.Size = new System.Drawing.Size(71, 13);
            this.LIB_Progression_Titre.TabIndex = 2;
            this.LIB_Progression_Titre.Text = "Progression : ";
            // 
            // LIB_ProgressionValeur
            // 
            this.LIB_ProgressionValeur.AutoSize = true;
            this.LIB_ProgressionValeur.Location = new System.Drawing.Point(84, 65);
            this.LIB_ProgressionValeur.Name = "LIB_ProgressionValeur";
            this.LIB_ProgressionValeur.Size = new System.Drawing.Size(16, 13);
            this.LIB_ProgressionValeur.TabIndex = 3;
            this.LIB_ProgressionValeur.Text = "...";
            // 
            // FRM_JaugeExterne
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 85);
            this.Controls.Add(this.LIB_ProgressionValeur);
            this.Controls.Add(this.LIB_Progression_Titre);
            this.Controls.Add(this.LIB_TITRE);
            this.Controls.Add(this.JAU_Progression);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRM_JaugeExterne";
            this.Opacity = 0.9D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FRM_JaugeExterne";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ProgressBar JAU_Progression;
        public System.Windows.Forms.Label LIB_TITRE;
        private System.Windows.Forms.Label LIB_Progression_Titre;
        private System.Windows.Forms.Label LIB_ProgressionValeur;
    }
}
