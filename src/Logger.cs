/*
 * Writes log entries (time, level, category, actor, title, description, program) to one of six
 * destinations chosen by Format: a CSV file, an HTML page with one table and running total per
 * level, the console, the Windows event log, a plain text file, or a MySQL LOGS table. Every entry
 * goes through Ajouter, which copies it into the instance's properties under a per-instance lock
 * and then dispatches on Format. The writers read the entry back from those properties rather than
 * taking it as arguments. CSV and HTML output goes through Ecrire, which holds a named system
 * mutex and keeps the text of failed writes in _sMissingText so the next write puts it first. File
 * paths come from FichierChemin, which creates the directory as it goes, and a nested MSTest class
 * exercises each format in a relative logs folder.
 */
#region using

using System;
using System.Linq;
using System.Diagnostics;

using System.Text;
using System.IO;
using System.Threading;

using Microsoft.VisualStudio.TestTools.UnitTesting;
using MySqlConnector;

#endregion


namespace BoiteOutils
{
    /// <summary>
    /// One instance holds a fixed destination (Format, directory, file name) plus the fields of the
    /// entry being written. Ajouter refreshes those entry fields on every call, so between calls
    /// they hold the last entry's values.
    /// </summary>
    public class Logger
    {

        #region Enum

        /// <summary>
        /// Selects the writer in Ajouter's switch. FichierChemin adds .csv for CSV and .htm for
        /// HTML, keeps the file name unchanged for FICHIERTXT, and returns null for CONSOLE and
        /// WINDOWS_JOURNAL, which write no file.
        /// </summary>
        public enum LOG_FORMAT : int { CSV, WINDOWS_JOURNAL, CONSOLE, HTML, FICHIERTXT, DATABASE };
        /// <summary>
        /// Levels are written by name through ToString. Enum.GetValues returns them in value order,
        /// so the HTML page lists its sections as ERREUR, EXCEPTION, WARNING, INFORMATION.
        /// </summary>
        public enum LOG_NIVEAU : int { ERREUR, EXCEPTION, WARNING, INFORMATION };

        /// <summary>
        /// Column headings shared by the CSV header line and the HTML header rows. Their order must
        /// match the order of values built in CSV_pg_Ajouter and HTML_pg_Ajouter, or columns no
        /// longer line up with their titles.
        /// </summary>
        private const string CONST_DATE_HEURE = "Date Heure";
        private const string CONST_LEVEL = "Niveau";
        private const string CONST_CATEGORY = "Catégorie";
        private const string CONST_ACTOR = "Acteur";
        private const string CONST_TITLE = "Titre";
        private const string CONST_DESCRIPTION = "Description";
        private const string CONST_SOFTWARE = "Programme";

        #endregion

        #region Attributs

        /// <summary>
        /// Checked at the start of Ajouter; when false no writer runs, so no file or directory is
        /// created. The constructor sets it true and Activer changes it.
        /// </summary>
        private bool _bActive;
        /// <summary>
        /// Level of the entry being written, not a threshold: nothing filters entries by it, and
        /// Ajouter overwrites it before dispatch. The HTML writer also uses it to choose which
        /// table and which total to update.
        /// </summary>
        public LOG_NIVEAU Niveau { get; set; }
        /// <summary>
        /// Only the DATABASE format reads this. While it is false, DATABASE entries are dropped
        /// without error.
        /// </summary>
        public bool IsDatabaseConfigured { get; set; }
        public string DatabaseConnectionString { get; set; }
        /// <summary>
        /// Read by FichierChemin for every file entry, so toggling it with ModeJournalier moves the
        /// next entry into or out of the dated subfolder.
        /// </summary>
        private bool _bDailyMode;
        public LOG_FORMAT Format { get; set; }
        /// <summary>
        /// Default actor. An sActor passed to Ajouter that ExtensionString.EstVide does not treat
        /// as empty replaces it for that entry only.
        /// </summary>
        public string Acteur { get; set; }
        public string Programme { get; set; }
        public string Categorie { get; set; }
        public string Titre { get; set; }
        public string Description { get; set; }
        public string FichierRepertoire { get; set; }
        public string FichierNom { get; set; }
        /// <summary>
        /// Text of lines that Ecrire failed to write. It goes in front of the next line Ecrire
        /// writes and is cleared once a write succeeds. It is one buffer per instance, not per
        /// file.
        /// </summary>
        private string _sMissingText;
        /// <summary>
        /// Per-instance lock taken by Ajouter; two Logger objects each have their own and do not
        /// block each other here.
        /// </summary>
        private readonly object _oVerrou = new object();

        /// <summary>
        /// Last Logger built with bCreateInstance true; it stays null until such a constructor
        /// runs.
        /// </summary>
        public static Logger Instance { get; private set; }

        #endregion


        #region Constructeurs

        /// <summary>
        /// Throws ArgumentNullException for a null, empty or whitespace directory or file name.
        /// Defaults: logging on, daily mode off, level INFORMATION, empty category, title and
        /// description, and program and actor taken from SystemInfos.
        /// </summary>
        public Logger(LOG_FORMAT enum_V_Type, string ch_V_FichierRepertoire, string ch_V_FichierNom, bool bCreateInstance = false)
        {
            if (string.IsNullOrWhiteSpace(ch_V_FichierRepertoire))
                throw new ArgumentNullException(nameof(ch_V_FichierRepertoire), "Le répertoire du fichier est vide");

            if (string.IsNullOrWhiteSpace(ch_V_FichierNom))
                throw new ArgumentNullException(nameof(ch_V_FichierNom), "Le nom du fichier est vide");

            _bActive = true;

            _sMissingText = "";

            this.Format = enum_V_Type;
            this.FichierRepertoire = ch_V_FichierRepertoire;
            this.FichierNom = ch_V_FichierNom;
            this.Niveau = LOG_NIVEAU.INFORMATION;

            this.Programme = SystemInfos.CurrentApp();
            this.Acteur = SystemInfos.CurrentUser();

            this.Categorie = "";
            this.Titre = "";
            this.Description = "";

            // A later constructor call with bCreateInstance true replaces the static Instance.
            if (bCreateInstance) Instance = this;
        }


        /// <summary>
        /// Runs the base constructor first, so its checks and defaults apply. Only an empty string
        /// keeps the SystemInfos program name; any other value, including null, replaces it.
        /// </summary>
        public Logger(LOG_FORMAT enum_V_Type, string ch_V_FichierRepertoire, string ch_V_FichierNom, string ch_V_Programme, bool bCreateInstance = false)
            : this(enum_V_Type, ch_V_FichierRepertoire, ch_V_FichierNom, bCreateInstance)
        {
            if (ch_V_Programme != "")
                Programme = ch_V_Programme;
        }

        /// <summary>
        /// Chains through the program overload, then applies the same empty-string rule to the
        /// actor.
        /// </summary>
        public Logger(LOG_FORMAT enum_V_Type, string ch_V_FichierRepertoire, string ch_V_FichierNom, string ch_V_Programme, string ch_V_Acteur, bool bCreateInstance = false)
            : this(enum_V_Type, ch_V_FichierRepertoire, ch_V_FichierNom, ch_V_Programme, bCreateInstance)
        {
            if (ch_V_Acteur != "")
                Acteur = ch_V_Acteur;
        }

        /// <summary>
        /// Takes effect on the next Ajouter call; the default argument turns logging on.
        /// </summary>
        public void Activer(bool bActivate = true)
        {
            _bActive = bActivate;
        }

        /// <summary>
        /// Takes effect on the next file entry, since FichierChemin reads the flag each time.
        /// </summary>
        public void ModeJournalier(bool bActivate = true)
        {
            _bDailyMode = bActivate;
        }


        #endregion

        #region Ajouter

        /// <summary>
        /// Le format d'une ligne log est : <br />
        /// Date heure; Niveau; Catégorie; Acteur; Titre; Description; Programme
        /// </summary>
        /// <param name="eLevel"></param>
        /// <param name="sTitle"></param>
        /// <param name="sDescription"></param>
        /// <param name="sCategory"></param>
        /// <param name="sActor"></param>
        public void Ajouter(LOG_NIVEAU eLevel, string sTitle, string sDescription, string sCategory = "", string sActor = null)
        {
            try
            {
                // Checked before the lock, so a disabled logger returns without waiting on other
                // threads.
                if (!_bActive) return;

                // The entry is passed to the writers through instance properties, so calls on one
                // Logger take its lock in turn and each entry keeps its own fields.
                lock (_oVerrou)
                {
                    // The writers read these four values back as properties, so they must be set
                    // before the switch and inside the lock, or a second thread could change them
                    // mid-write.
                    Niveau = eLevel;
                    Titre = sTitle;
                    Description = sDescription;
                    Categorie = sCategory;

                    // Each writer also receives sActor as a parameter, because the actor falls
                    // back to Acteur per entry rather than being stored.
                    switch (Format)
                    {
                        case LOG_FORMAT.CONSOLE:
                            CONSOLE_pg_Ajouter(sActor);
                            break;

                        case LOG_FORMAT.CSV:
                            CSV_pg_Ajouter(sActor);
                            break;

                        case LOG_FORMAT.HTML:
                            HTML_pg_Ajouter(sActor);
                            break;

                        case LOG_FORMAT.WINDOWS_JOURNAL:
                            JOURNALWINDOWS_pg_Ajouter(sActor);
                            break;

                        case LOG_FORMAT.FICHIERTXT:
                            LogFichier(sActor);
                            break;

                        // With IsDatabaseConfigured false the entry is dropped;
                        // Ajouter_BaseDeDonnees checks that such an entry never reaches the table.
                        case LOG_FORMAT.DATABASE:
                            if (IsDatabaseConfigured)
                                LogDatabase(sActor);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                //-------------------------------------------------------------------------//
                // L'ajout de logs ne doit si possible pas perturber le reste du programme //
                //-------------------------------------------------------------------------//
            }
        }

        /// <summary>
        /// The four wrappers only fix the level; all other arguments pass through unchanged,
        /// including the null actor default.
        /// </summary>
        public void AjouterInformation(string sTitle, string sDescription, string sCategory = "", string sActor = null)
        {
            Ajouter(LOG_NIVEAU.INFORMATION, sTitle, sDescription, sCategory, sActor);
        }

        public void AjouterErreur(string sTitle, string sDescription, string sCategory = "", string sActor = null)
        {
            Ajouter(LOG_NIVEAU.ERREUR, sTitle, sDescription, sCategory, sActor);
        }

        public void AjouterException(string sTitle, string sDescription, string sCategory = "", string sActor = null)
        {
            Ajouter(LOG_NIVEAU.EXCEPTION, sTitle, sDescription, sCategory, sActor);
        }

        public void AjouterWarning(string sTitle, string sDescription, string sCategory = "", string sActor = null)
        {
            Ajouter(LOG_NIVEAU.WARNING, sTitle, sDescription, sCategory, sActor);
        }

        /// <summary>
        /// CSV
        /// </summary>
        /// <param name="sActor"></param>
        private void CSV_pg_Ajouter(string sActor)
        {
            // FichierChemin has already created the directory, so the existence check below
            // concerns only the file itself.
            string ch_lo_FichierChemin = FichierChemin();
            string ch_l_Ligne = "";

            // The header is written only when the file is missing; an existing file keeps whatever
            // first line it already has.
            if (!System.IO.File.Exists(ch_lo_FichierChemin))
            {
                System.IO.File.Create(ch_lo_FichierChemin).Close();
                //-----------------------------------------------// 
                // le titre des colonnes est toujours en premier //

                ch_l_Ligne = CSV_fgch_Compose(new[] {
                    CONST_DATE_HEURE,
                    CONST_LEVEL,
                    CONST_CATEGORY,
                    CONST_ACTOR,
                    CONST_TITLE,
                    CONST_DESCRIPTION,
                    CONST_SOFTWARE
                });
            }

            // Each row is preceded, not followed, by a line break, so after rows are written the
            // file does not end with one. Example: header plus three rows split on NewLine gives
            // exactly 4 parts, as Ajouter_Csv checks.
            ch_l_Ligne += Environment.NewLine;

            // Values in header order: time, level, category, actor (sActor unless EstVide,
            // otherwise Acteur), title, description, program.
            ch_l_Ligne += CSV_fgch_Compose(new[] {
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                Niveau.ToString(),
                Categorie,
                !ExtensionString.EstVide(sActor) ? sActor : Acteur,
                Titre,
                Description,
                Programme
            });

            // Appends in non-HTML mode. Any text pending from an earlier failed write goes first.
            Ecrire(ch_lo_FichierChemin, ch_l_Ligne);
        }


        /// <summary>
        /// Example: {"a", "b;c"} gives a;"b;c". The first value lands with no separator since sLine
        /// is still empty, and the second value is quoted because it holds ';'.
        /// </summary>
        private string CSV_fgch_Compose(params string[] asValues)
        {
            string sLine = "";

            foreach (string sValueToAdd in asValues)
                CSV_pg_Concatene(ref sLine, sValueToAdd);

            return sLine;
        }

        private void CSV_pg_Concatene(ref string sLine, string sValueToAdd)
        {
            // A null value is written as an empty column. Values holding a line break, ';' or '"'
            // are quoted, with each '"' doubled.
            sValueToAdd = sValueToAdd ?? "";
            if (sValueToAdd.Contains(Environment.NewLine) || sValueToAdd.Contains(";") || sValueToAdd.Contains("\""))
                sValueToAdd = "\"" + sValueToAdd.Replace("\"", "\"\"") + "\"";

            if (sLine != "") sLine = sLine + ";";

            sLine = sLine + sValueToAdd;
        }

        /// <summary>
        /// HTML
        /// </summary>
        private void HTML_pg_Ajouter(string sActor)
        {
            // A missing file first gets the full page skeleton, so the insert done by Ecrire finds
            // a closing marker for every level.
            string ch_lo_FichierChemin = FichierChemin();
            string ch_l_Ligne = "";

            if (!System.IO.File.Exists(ch_lo_FichierChemin))
            {
                HTML_pg_CreerFichier(ch_lo_FichierChemin);
            }

            // The row is a single <tr> with seven cells in header order. Unlike CSV, no line break
            // is added.
            ch_l_Ligne += HTML_fgch_Compose(new[] {
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    Niveau.ToString(),
                    Categorie,
                    !ExtensionString.EstVide(sActor) ? sActor : Acteur,
                    Titre,
                    Description,
                    Programme
                });

            // HTML mode makes Ecrire read the whole page, insert the row before the closing marker
            // of the current Niveau's table, and increment that level's total.
            Ecrire(ch_lo_FichierChemin, ch_l_Ligne, true);
        }

        /// <summary>
        /// Example: {"x", "y"} gives
        /// &lt;tr&gt;&lt;td&gt;x&lt;/td&gt;&lt;td&gt;y&lt;/td&gt;&lt;/tr&gt;, with each value
        /// encoded by HTML_pg_Concatene.
        /// </summary>
        private string HTML_fgch_Compose(params string[] asValues)
        {
            string sLine = "<tr>";

            foreach (string sValueToAdd in asValues)
                HTML_pg_Concatene(ref sLine, sValueToAdd);

            sLine += "</tr>";

            return sLine;
        }

        private void HTML_pg_Concatene(ref string ch_A_Ligne, string ch_V_ValeurAjout)
        {
            // '&', '<' and '>' are encoded so markup in a value is shown as text; '<' and '>' take
            // numeric entities, which Fichiers.Contenu does not turn back into characters when
            // Ecrire reads the page again.
            ch_A_Ligne = ch_A_Ligne + "<td>" + (ch_V_ValeurAjout ?? "").Replace("&", "&amp;").Replace("<", "&#60;").Replace(">", "&#62;") + "</td>";
        }

        /// <summary>
        /// Créer le fichier, avec une table de logs pour chaque valeur de Niveau dans l'enum
        /// </summary>
        /// <param name="ch_V_Chemin"></param>
        private void HTML_pg_CreerFichier(string ch_V_Chemin)
        {
            // File.Create only leaves an empty file; Ecrire then appends the whole page in
            // non-HTML mode.
            string ch_l_Ligne = "<html><body>";
            System.IO.File.Create(ch_V_Chemin).Close();

            // For each level the page gets a heading, a total set to 0 between its AVANT and APRES
            // markers, and a table holding the header row. The table ends with that level's
            // closing marker, and later rows are inserted just before it.
            foreach (LOG_NIVEAU enum_l_Niveau in (LOG_NIVEAU[])Enum.GetValues(typeof(LOG_NIVEAU)))
            {
                ch_l_Ligne += "<b>LOGS DE NIVEAU " + enum_l_Niveau.ToString().ToUpper() + " : </b><br><br>";
                ch_l_Ligne += "TOTAL : " + HTML_fgch_TotalParNiveauEcrit(enum_l_Niveau, 0);
                ch_l_Ligne += "<table border=1 width=100%>";
                ch_l_Ligne += HTML_fgch_Compose(new[] { CONST_DATE_HEURE, CONST_LEVEL, CONST_CATEGORY, CONST_ACTOR, CONST_TITLE, CONST_DESCRIPTION, CONST_SOFTWARE });
                ch_l_Ligne += HTML_fgch_ValeurClotureTablePourNiveau(enum_l_Niveau);
                ch_l_Ligne += "<br><hr><br>";
            }
            ch_l_Ligne += "</body></html>";

            Ecrire(ch_V_Chemin, ch_l_Ligne);
        }

        /// <summary>
        /// Renvoie la valeur qui ferme la table correspondant au niveau
        /// </summary>
        /// <param name="enum_V_Niveau"></param>
        /// <returns></returns>
        private string HTML_fgch_ValeurClotureTablePourNiveau(LOG_NIVEAU enum_V_Niveau)
        {
            // Example: ERREUR gives </table><!--ERREUR-->. Ecrire's String.Replace inserts before
            // every occurrence of this marker, so it must appear once in the page.
            return "</table><!--" + enum_V_Niveau.ToString() + "-->";
        }

        /// <summary>
        /// Renvoi la balise <!-- AVANT-TOTALERREUR--> ou <!-- APRES-TOTALERREUR-->
        /// </summary>
        /// <param name="enum_V_Niveau"></param>
        /// <param name="bo_Avant"></param>
        /// <returns></returns>
        private string HTML_fgch_TotalParNiveauBalise(LOG_NIVEAU enum_V_Niveau, bool bo_Avant)
        {
            // Example: ERREUR with true gives <!-- AVANT-TOTALERREUR-->, and with false gives <!--
            // APRES-TOTALERREUR-->; each is 25 characters.
            return "<!-- " + (bo_Avant ? "AVANT" : "APRES") + "-TOTAL" + enum_V_Niveau.ToString() + "-->";
        }

        /// <summary>
        /// Renvoi la balise <!-- AVANT-TOTALERREUR-->0<!--APRES-TOTALERREUR-->
        /// </summary>
        /// <param name="enum_V_Niveau"></param>
        /// <param name="en_V_Total"></param>
        /// <returns></returns>
        private string HTML_fgch_TotalParNiveauEcrit(LOG_NIVEAU enum_V_Niveau, int en_V_Total)
        {
            // Example: INFORMATION with 0 gives <!-- AVANT-TOTALINFORMATION-->0<!--
            // APRES-TOTALINFORMATION-->, the form Ajouter_Html searches for.
            return HTML_fgch_TotalParNiveauBalise(enum_V_Niveau, true) + en_V_Total.ToString() + HTML_fgch_TotalParNiveauBalise(enum_V_Niveau, false);
        }

        /// <summary>
        /// Incremente la valeur du total entre les balises AVANT et APRES le total
        /// </summary>
        /// <param name="ch_V_Contenu"></param>
        private void HTML_fgch_TotalParNiveauRemplace(ref string ch_V_Contenu)
        {
            // Works on the current Niveau. Worked example for ERREUR: both markers are 25
            // characters. With AVANT, 2, APRES in the page, the range is 51 characters and the
            // number is the substring from 25 of length 51-25-25 = 1, which is "2". The range is
            // then replaced by the markers around 3. If the text between the markers does not
            // parse, TryParse leaves 0 and the total becomes 1.
            int en_l_Pos, en_l_PosBis;
            string ch_l_BaliseAvant = HTML_fgch_TotalParNiveauBalise(Niveau, true);
            string ch_l_BaliseApres = HTML_fgch_TotalParNiveauBalise(Niveau, false);
            string ch_l_Plage = "";
            string ch_l_TotalNiveau = "";
            int en_l_TotalNiveau = 0;

            en_l_Pos = ch_V_Contenu.IndexOf(ch_l_BaliseAvant);
            en_l_PosBis = ch_V_Contenu.IndexOf(ch_l_BaliseApres);

            // Leaves the content unchanged when the AVANT marker is missing or the first APRES
            // marker is not after it; IndexOf finds only the first occurrence of each.
            if ((en_l_Pos < 0) || !(en_l_PosBis > en_l_Pos)) return;

            // Moves the end past the APRES marker, so the range covers both markers and the number
            // between them.
            en_l_PosBis += ch_l_BaliseApres.Length;

            //-----------------------------------//
            // Balise AVANT-TOTAL + chiffre + BALISE APRES-TOTAL //

            ch_l_Plage = ch_V_Contenu.Substring(en_l_Pos, en_l_PosBis - en_l_Pos);

            //-------------------------------//
            // Chiffre seul //

            ch_l_TotalNiveau = ch_l_Plage.Substring(ch_l_BaliseAvant.Length, ch_l_Plage.Length - ch_l_BaliseApres.Length - ch_l_BaliseAvant.Length);

            //-----------------------//
            // String vers number //

            int.TryParse(ch_l_TotalNiveau, out en_l_TotalNiveau);

            //----------------------//
            // Remplacement du contenu //

            ch_V_Contenu = ch_V_Contenu.Replace(ch_l_Plage, ch_l_BaliseAvant + (en_l_TotalNiveau + 1) + ch_l_BaliseApres);

        }

        /// <summary>
        /// CONSOLE
        /// </summary>
        /// <param name="sActor"></param>
        private void CONSOLE_pg_Ajouter(string sActor)
        {
            // Uses Write, not WriteLine: the block already ends with a line break.
            string ch_l_Ligne = TEXTE_fgch_LogCompletEnChaine(sActor);
            Console.Write(ch_l_Ligne);
        }

        /// <summary>
        /// WINDOWS_JOURNAL
        /// </summary>
        /// <param name="sActor"></param>
        private void JOURNALWINDOWS_pg_Ajouter(string sActor)
        {
            // Programme is used as the event source name and is registered under the Application
            // log when it is missing. Registering a source usually needs administrator rights; a
            // failure throws, and Ajouter swallows it.
            if (!EventLog.SourceExists(Programme))
                EventLog.CreateEventSource(Programme, "Application");

            EventLogEntryType oEventLogEntry = EventLogEntryType.Information;

            // ERREUR and EXCEPTION both map to Error, WARNING maps to Warning, and INFORMATION and
            // any other value map to Information.
            switch (this.Niveau)
            {
                case LOG_NIVEAU.ERREUR:
                    oEventLogEntry = EventLogEntryType.Error;
                    break;
                case LOG_NIVEAU.EXCEPTION:
                    oEventLogEntry = EventLogEntryType.Error;
                    break;
                case LOG_NIVEAU.INFORMATION:
                    oEventLogEntry = EventLogEntryType.Information;
                    break;
                case LOG_NIVEAU.WARNING:
                    oEventLogEntry = EventLogEntryType.Warning;
                    break;
                default:
                    oEventLogEntry = EventLogEntryType.Information;
                    break;
            }

            EventLog.WriteEntry(
                Programme,
                TEXTE_fgch_LogCompletEnChaine(sActor),
                oEventLogEntry);
        }

        private void LogFichier(string sActor)
        {
            // Text files bypass Ecrire: they use neither the named mutex nor the pending text in
            // _sMissingText.
            string sFullPath = FichierChemin();

            // LockObject is static, so all Logger instances in the process take turns here, on top
            // of Ajouter's per-instance lock.
            lock (LockObject)
            {
                if (!System.IO.File.Exists(sFullPath))
                {
                    System.IO.File.Create(sFullPath).Close();
                }
                // Appends the multi-line block; its leading dashed line separates it from the
                // previous entry.
                System.IO.File.AppendAllText(sFullPath, TEXTE_fgch_LogCompletEnChaine(sActor));
            }
        }

        /// <summary>
        /// Named system mutex with the Global\ prefix, so every process that opens the same name
        /// waits on it in Ecrire. It is created unowned when the Logger type is initialized.
        /// </summary>
        public static System.Threading.Mutex m_Mutex = new System.Threading.Mutex(false, "Global\\LogMutex");
        /// <summary>
        /// DATABASE : une ligne de la table LOGS (src/Logger.sql) par entrée, avec les valeurs d'une ligne CSV
        /// </summary>
        /// <param name="sActor"></param>
        private void LogDatabase(string sActor)
        {
            // Opens a new connection for each entry, and the using blocks dispose it and the
            // command. Values are sent as parameters, so quotes or semicolons in titles need no
            // escaping. DATE_HEURE receives a DateTime rather than the formatted string used by
            // the file formats.
            using (MySqlConnection oConnexion = new MySqlConnection(DatabaseConnectionString))
            using (MySqlCommand oCommande = new MySqlCommand("INSERT INTO LOGS (DATE_HEURE, NIVEAU, CATEGORIE, ACTEUR, TITRE, DESCRIPTION, PROGRAMME) VALUES (@DateHeure, @Niveau, @Categorie, @Acteur, @Titre, @Description, @Programme)", oConnexion))
            {
                oCommande.Parameters.AddWithValue("@DateHeure", DateTime.Now);
                oCommande.Parameters.AddWithValue("@Niveau", Niveau.ToString());
                oCommande.Parameters.AddWithValue("@Categorie", Categorie);
                oCommande.Parameters.AddWithValue("@Acteur", !ExtensionString.EstVide(sActor) ? sActor : Acteur);
                oCommande.Parameters.AddWithValue("@Titre", Titre);
                oCommande.Parameters.AddWithValue("@Description", Description);
                oCommande.Parameters.AddWithValue("@Programme", Programme);

                // A connection or SQL error propagates to Ajouter and is swallowed there; this
                // format keeps no pending text for a retry.
                oConnexion.Open();
                oCommande.ExecuteNonQuery();
            }
        }

        private string TEXTE_fgch_LogCompletEnChaine(string sActor)
        {
            // Builds eight lines, each ending in a line break: a dashed separator, then one "Label
            // : value" line per field. The console, event log and text-file writers all use it,
            // and the tests search for these labels.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("//-----------------------------------------//");
            sb.AppendLine("Date Heure : " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine("Niveau : " + Niveau.ToString());
            sb.AppendLine("Catégorie : " + Categorie);
            sb.AppendLine("Acteur : " + (!ExtensionString.EstVide(sActor) ? sActor : Acteur));
            sb.AppendLine("Titre : " + Titre);
            sb.AppendLine("Description : " + Description);
            sb.AppendLine("Programme : " + Programme);
            return sb.ToString();
        }

        /// <summary>
        /// Static, so it is shared by every Logger in the process; only LogFichier uses it.
        /// </summary>
        private static object LockObject = new object();

        private void Ecrire(string sFilePath, string sLine, bool bHTMLMode = false)
        {
            try
            {
                // Text left by earlier failed writes goes in front of this line, so it is retried
                // now in its original order.
                string sLineComplete = _sMissingText + sLine;

                // Blocks until the named mutex is free; the outer finally releases it.
                m_Mutex.WaitOne();

                Fichiers oFichier = new Fichiers(sFilePath);

                // Encoding.Default is set before content is read or written; the tests read the
                // files back with Encoding.Default to match.
                oFichier.ChangerEncodage(Encoding.Default);

                try
                {
                    if (!bHTMLMode)
                    {
                        // Non-HTML mode appends the text as given; both CSV rows and the initial
                        // HTML page take this path.
                        oFichier.Contenu = sLineComplete;
                        oFichier.Ajouter();
                    }
                    else
                    {
                        // Lire throws rather than return false when the file cannot be read, so the
                        // catch below keeps the pending text.
                        if (oFichier.Lire())
                        {
                            //----------------------------------------------------------//
                            // On ajoute au fond de la table correspondant à son niveau //

                            oFichier.Contenu = oFichier.Contenu.Replace(
                                HTML_fgch_ValeurClotureTablePourNiveau(this.Niveau),
                                sLineComplete + HTML_fgch_ValeurClotureTablePourNiveau(this.Niveau));

                            //-------------------------------------------------------//
                            // Mise à jour du total de ligne dans le niveau donné    //

                            string ch_l_Contenu = oFichier.Contenu;
                            // Increments the total of this.Niveau, the same level whose table just
                            // received the row.
                            HTML_fgch_TotalParNiveauRemplace(ref ch_l_Contenu);
                            oFichier.Contenu = ch_l_Contenu;

                            oFichier.Sauvegarder();
                        }
                    }

                    // Reached when the write above did not throw; the pending text has been
                    // included in this write.
                    _sMissingText = "";
                }
                catch (Exception)
                {
                    // Adds this line to the pending text, which still holds any earlier failures,
                    // so the next call retries all of them in order.
                    _sMissingText += sLine;
                }
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        private string FichierChemin()
        {
            string ch_l_Chemin = this.FichierRepertoire;

            // Returns null for the two formats that write no file, before any directory is
            // created.
            if (Format == LOG_FORMAT.WINDOWS_JOURNAL || Format == LOG_FORMAT.CONSOLE) return null;

            // Daily mode puts the file in a subfolder named yyyy-MM-dd under FichierRepertoire,
            // for example logs, then the current date, then journal.log, as the daily-mode test
            // reads it.
            if (_bDailyMode)
            {
                //-------- on ajoute la date du jour en plus //----------
                ch_l_Chemin = FichierRepertoire.CompleteRep(Path.DirectorySeparatorChar) + DateTime.Now.ToString("yyyy-MM-dd").CompleteRep(Path.DirectorySeparatorChar);
            }

            // Directory.CreateDirectory creates every missing level, so a new day's folder appears
            // with its first entry.
            if (!Directory.Exists(ch_l_Chemin))
                Directory.CreateDirectory(ch_l_Chemin);

            ch_l_Chemin = Path.Combine(ch_l_Chemin, FichierNom);

            // Only CSV and HTML get an extension; FICHIERTXT uses FichierNom as given.
            switch (this.Format)
            {
                case LOG_FORMAT.CSV:
                    ch_l_Chemin = ch_l_Chemin + ".csv";
                    break;
                case LOG_FORMAT.HTML:
                    ch_l_Chemin = ch_l_Chemin + ".htm";
                    break;
            }

            return ch_l_Chemin;
        }

        #endregion

        #region Outils

        public static void Exemple()
        {
            LoggerExemple oLoggerExemple = new LoggerExemple();
            oLoggerExemple.Show();
        }

        #endregion

        /// <summary>
        /// The tests write under the relative folder logs in the working directory.
        /// </summary>
        [TestClass]
        public class Tests
        {
            [ClassInitialize]
            public static void Setup(TestContext oContext)
            {
            }

            [TestInitialize]
            public void TestSetup()
            {
            }

            [TestCleanup]
            public void TestTearDown()
            {
                // Removes the folder after each test, so every test starts with no files and the
                // CSV header and HTML skeleton are written afresh.
                if (Directory.Exists("logs")) Directory.Delete("logs", true);
            }

            [ClassCleanup]
            public static void TearDown()
            {
            }

            #region Constructeur
            [TestMethod]
            public void Constructeur_AsExpected()
            {
                Logger oLogInstancie = new Logger(Logger.LOG_FORMAT.CSV, "toto", "titi");
                Assert.AreEqual("toto", oLogInstancie.FichierRepertoire);
                Assert.AreEqual("titi", oLogInstancie.FichierNom);
                Assert.AreEqual(LOG_FORMAT.CSV, oLogInstancie.Format);
                // The nested class can read the private fields _bActive and _sMissingText
                // directly.
                Assert.IsTrue(oLogInstancie._bActive);
                Assert.IsTrue(string.IsNullOrWhiteSpace(oLogInstancie._sMissingText));
            }

            [TestMethod]
            [ExpectedException(typeof(ArgumentNullException))]
            public void Constructeur_CheminVide()
            {
                // string.Empty fails the IsNullOrWhiteSpace check on the directory before anything
                // is assigned.
                Logger oLogInstancie = new Logger(Logger.LOG_FORMAT.CSV, string.Empty, "titi");
            }

            [TestMethod]
            [ExpectedException(typeof(ArgumentNullException))]
            public void Constructeur_FichierVide()
            {
                Logger oLogInstancie = new Logger(Logger.LOG_FORMAT.CSV, "titi", string.Empty);
            }
            #endregion

            #region Ajouter
            [TestMethod]
            public void Ajouter_Csv()
            {
                Logger oLogger = new Logger(LOG_FORMAT.CSV, "logs", "journal", "Programme", "Acteur");
                oLogger.AjouterWarning("Titre", "Description", "Catégorie");
                oLogger.AjouterErreur("Titre 2", "Description 2", "", "Autre");
                oLogger.AjouterInformation("Titre 3", "Dit \"oui\"; puis non");

                // Splits on NewLine rather than calling ReadAllLines, so the count of 4 also shows
                // there is no trailing line break.
                string[] asLignes = File.ReadAllText(Path.Combine("logs", "journal.csv"), Encoding.Default).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.AreEqual(4, asLignes.Length);
                Assert.AreEqual("Date Heure;Niveau;Catégorie;Acteur;Titre;Description;Programme", asLignes[0]);
                // Each row starts with a timestamp, so only the endings are compared.
                StringAssert.EndsWith(asLignes[1], ";WARNING;Catégorie;Acteur;Titre;Description;Programme");
                // The empty category gives two adjacent separators, and the explicit actor Autre
                // replaces Acteur.
                StringAssert.EndsWith(asLignes[2], ";ERREUR;;Autre;Titre 2;Description 2;Programme");
                // The description holds a quote and a semicolon, so it is quoted with each quote
                // doubled.
                StringAssert.EndsWith(asLignes[3], ";Titre 3;\"Dit \"\"oui\"\"; puis non\";Programme");
            }

            [TestMethod]
            public void Ajouter_Concurrent()
            {
                // Deux fils sur la même instance : aucune entrée n'est perdue ni mêlée à une autre
                Logger oLogger = new Logger(LOG_FORMAT.CSV, "logs", "journal", "Programme", "Acteur");
                // Two threads write 200 entries each through one instance. The asserts then count
                // exactly 200 rows ending with each thread's marker, so a row whose fields mixed
                // the two threads would break a count.
                Action<string> oAjouter = sTexte => { for (int i = 0; i < 200; i++) oLogger.AjouterInformation(sTexte, sTexte); };
                Thread oFil = new Thread(() => oAjouter("A"));
                oFil.Start();
                oAjouter("B");
                oFil.Join();

                string[] asLignes = File.ReadAllLines(Path.Combine("logs", "journal.csv"), Encoding.Default);
                Assert.AreEqual("Date Heure;Niveau;Catégorie;Acteur;Titre;Description;Programme", asLignes[0]);
                Assert.AreEqual(200, asLignes.Count(sLigne => sLigne.EndsWith(";A;A;Programme")));
                Assert.AreEqual(200, asLignes.Count(sLigne => sLigne.EndsWith(";B;B;Programme")));
            }

            [TestMethod]
            public void Ajouter_Html()
            {
                Logger oLogger = new Logger(LOG_FORMAT.HTML, "logs", "journal", "Programme", "Acteur");
                oLogger.AjouterErreur("Titre 1", "Description 1");
                oLogger.AjouterErreur("Titre 2", "Description 2");
                oLogger.AjouterWarning("<b>Titre</b>", "a & b");
                oLogger.AjouterInformation("Titre 3", "Description 3");

                string sPage = File.ReadAllText(Path.Combine("logs", "journal.htm"), Encoding.Default);
                // Two ERREUR entries raise that total to 2, and one INFORMATION entry raises its
                // total to 1.
                StringAssert.Contains(sPage, "<!-- AVANT-TOTALERREUR-->2<!-- APRES-TOTALERREUR-->");
                StringAssert.Contains(sPage, "<!-- AVANT-TOTALINFORMATION-->1<!-- APRES-TOTALINFORMATION-->");
                // Rows are inserted before the closing marker, so the last ERREUR row sits right
                // before </table><!--ERREUR-->.
                StringAssert.Contains(sPage, "<td>Titre 2</td><td>Description 2</td><td>Programme</td></tr></table><!--ERREUR-->");
                StringAssert.Contains(sPage, "<td>Titre 3</td><td>Description 3</td><td>Programme</td></tr></table><!--INFORMATION-->");
                // The markup in the title and the & in the description come out encoded.
                StringAssert.Contains(sPage, "<td>&#60;b&#62;Titre&#60;/b&#62;</td><td>a &amp; b</td>");
            }

            [TestMethod]
            public void Ajouter_FichierTxtModeJournalier()
            {
                // FICHIERTXT adds no extension, so the file name includes .log.
                Logger oLogger = new Logger(LOG_FORMAT.FICHIERTXT, "logs", "journal.log", "Programme", "Acteur");
                oLogger.ModeJournalier();
                oLogger.AjouterException("Titre", "Description", "Catégorie");

                // The daily-mode path is the directory, then the current date as yyyy-MM-dd, then
                // the file name.
                string sJournal = File.ReadAllText(Path.Combine("logs", DateTime.Now.ToString("yyyy-MM-dd"), "journal.log"));
                StringAssert.Contains(sJournal, string.Join(Environment.NewLine, "Niveau : EXCEPTION", "Catégorie : Catégorie", "Acteur : Acteur", "Titre : Titre", "Description : Description", "Programme : Programme"));
            }

            [TestMethod]
            public void Ajouter_Console()
            {
                // Console output is redirected to a StringWriter and restored in finally, so later
                // tests write to the real console again.
                TextWriter oSortie = Console.Out;
                StringWriter oEcrivain = new StringWriter();
                Console.SetOut(oEcrivain);
                try { new Logger(LOG_FORMAT.CONSOLE, "logs", "journal", "Programme", "Acteur").AjouterInformation("Titre console", "Description"); }
                finally { Console.SetOut(oSortie); }
                StringAssert.Contains(oEcrivain.ToString(), "Titre : Titre console");
            }

            [TestMethod]
            public void Ajouter_JournalWindows()
            {
                // Uses BoiteOutilsTests as the event source, which is registered if it is missing.
                new Logger(LOG_FORMAT.WINDOWS_JOURNAL, "logs", "journal", "BoiteOutilsTests", "Acteur").AjouterWarning("Titre journal", "Description");

                // Takes the newest entry from that source in the Application log and checks that
                // WARNING was mapped to Warning.
                EventLogEntry oEntree = new EventLog("Application").Entries.Cast<EventLogEntry>().Last(oElement => oElement.Source == "BoiteOutilsTests");
                Assert.AreEqual(EventLogEntryType.Warning, oEntree.EntryType);
                StringAssert.Contains(oEntree.Message, "Titre : Titre journal");
            }

            [TestMethod]
            public void Ajouter_BaseDeDonnees()
            {
                // Base préparée par run-tests.sh avec src/Logger.sql
                string sConnexion = Environment.GetEnvironmentVariable("BOITEOUTILS_BDD");
                // The connection string comes from the BOITEOUTILS_BDD environment variable.
                Logger oLogger = new Logger(LOG_FORMAT.DATABASE, "logs", "journal", "Programme", "Acteur") { DatabaseConnectionString = sConnexion };
                // Logged while IsDatabaseConfigured is still false, so it must not reach the
                // table.
                oLogger.AjouterErreur("Titre base", "Non configurée");
                oLogger.IsDatabaseConfigured = true;
                oLogger.AjouterErreur("Titre base", "Description", "Catégorie", "Autre");

                using (MySqlConnection oConnexion = new MySqlConnection(sConnexion))
                using (MySqlCommand oCommande = new MySqlCommand("SELECT NIVEAU, CATEGORIE, ACTEUR, DESCRIPTION, PROGRAMME FROM LOGS WHERE TITRE = 'Titre base'", oConnexion))
                {
                    oConnexion.Open();
                    using (MySqlDataReader oLecteur = oCommande.ExecuteReader())
                    {
                        // Exactly one row with this title is expected: the second entry, with the
                        // explicit actor Autre.
                        Assert.IsTrue(oLecteur.Read());
                        Assert.AreEqual("ERREUR|Catégorie|Autre|Description|Programme", string.Join("|", Enumerable.Range(0, 5).Select(i => oLecteur.GetString(i))));
                        Assert.IsFalse(oLecteur.Read());
                    }
                }
            }

            [TestMethod]
            public void Ajouter_Desactive()
            {
                Logger oLogger = new Logger(LOG_FORMAT.CSV, "logs", "journal");
                oLogger.Activer(false);
                oLogger.AjouterInformation("Titre", "Description");
                // Logging was disabled before the first entry, so FichierChemin never runs and the
                // logs folder is never created.
                Assert.IsFalse(Directory.Exists("logs"));
            }
            #endregion
        }
    }
}
