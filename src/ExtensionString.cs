//--------------------------------------------------
// Extension de la classe String
// ------------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Web;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace BoiteOutils
{
    // -------------------------------------------------------
    // Extension classe String
    // -------------------------------------------------------
    public static class ExtensionString
    {
        #region ToBase64
        // -------------------------------------------------------
        // Encodage en base 64 d'une chaine
        // -------------------------------------------------------
        public static string ToBase64(this string ch_T_chaine)
        {
            // Turns the text into bytes with the system's default code page and returns them as
            // Base64. A null argument makes GetBytes throw, and that error comes out as the
            // wrapped exception below rather than as a null result.
            try
            {
                // Convertir la chaine en tableau d'octet
                byte[] base64_t_Octet = Encoding.Default.GetBytes(ch_T_chaine);

                // Convertir la chaine en chaine encodée (toBase64)
                return Convert.ToBase64String(base64_t_Octet);
            }
            catch (Exception ex)
            {
                // Every catch block in this class rethrows a plain System.Exception. Its message
                // carries the method name and the full text of the original exception, but the
                // original is not kept as InnerException. Callers can therefore only catch
                // Exception and must read the message to learn the cause.
                throw new Exception("Erreur fonction ToBase64 de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion ToBase64

        #region FromBase64
        // -------------------------------------------------------
        // Extrait les informations d'une chaine encodée en base 64
        // -------------------------------------------------------
        private static string FromBase64(this string ch_T_chaine)
        {
            // Reverses ToBase64: decodes the Base64 text back to bytes and reads them with the
            // same default code page. Text only round-trips when both calls run with the same
            // Encoding.Default.
            try
            {
                //Transformer la chaine encodée en tableau d'octet en chaine
                byte[] from64_t_Octet = Convert.FromBase64String(ch_T_chaine);
                return Encoding.Default.GetString(from64_t_Octet);
            }
            catch (Exception ex)
            {
                // Input that is not valid Base64 makes FromBase64String throw FormatException,
                // which ends up wrapped here.
                throw new Exception("Erreur fonction FromBase64 de ExtensionString. | " + ex.ToString());
            }

        }
        #endregion FromBase64
        // ------------------------------------------
        // Crypte et encode en base 64
        // ------------------------------------------
        #region ToBase64EtCrypte
        public static string ToBase64EtCrypte(this string ch_T_ChaineACrypter)
        {
            try
            {
                // Six-entry shift table. FromBase64EtDecrypte declares the identical table, so
                // both must change together or strings produced earlier no longer decode.
                const int SALT_LENGTH = 6;
                int[] tpm_Salt = new int[SALT_LENGTH] { 1, 2, 3, 4, 5, 6 };

                int SaltSize = tpm_Salt.Count();
                int Len = 0;
                int CurrentValue = 0;
                int SaltValue = 0;
                // Shifted values wrap modulo 256 so each one still fits in a byte.
                int BaseLendthAscii = 256;

                // Confirmer que la chaine est non null
                if (ch_T_ChaineACrypter == null)
                {
                    // A null input gives null back instead of throwing, unlike ToBase64.
                    return null;
                }

                // Convertir la chaine en tableau d'octet
                byte[] arr_Octet = Encoding.Default.GetBytes(ch_T_ChaineACrypter);

                // Remplir le tableau de cryptage
                Len = arr_Octet.Count();
                byte[] arr_OctetCrypte = new byte[Len];

                // Each byte is raised by the table entry chosen by its position modulo 6, so the
                // shifts run 1 to 6 and restart at 1 on the seventh byte. Example: byte 255 at
                // index 0 becomes 256, and 256 % 256 gives 0. Byte 120 at index 6 uses entry 0 and
                // becomes 121. An empty string gives an empty array and so "".
                for (int i = 0; i < Len; i++)
                {
                    CurrentValue = arr_Octet[i];
                    SaltValue = i % SaltSize;
                    CurrentValue += tpm_Salt[SaltValue];
                    CurrentValue %= BaseLendthAscii;

                    arr_OctetCrypte[i] = (byte)CurrentValue;
                }

                //Convertir la chaine encodée en prenant les octets comme des bits

                return Convert.ToBase64String(arr_OctetCrypte);
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur durant le Cryptage. | " + ex.ToString());
            }
        }
        #endregion ToBase64EtCrypte

        // ------------------------------------------
        // Decrypte et décode en base 64
        // ------------------------------------------
        #region FromBase64EtDecrypte
        public static string FromBase64EtDecrypte(this string ch_T_ChaineADecrypter)
        {
            // Reverses ToBase64EtCrypte: decodes the Base64 text to bytes, subtracts the same
            // position-based shift from each byte, wraps values below zero and reads the bytes
            // with the default code page. A null input returns null, and malformed Base64 ends in
            // the wrapped exception.
            try
            {
                const int SALT_LENGTH = 6;
                int[] tpm_Salt = new int[SALT_LENGTH] { 1, 2, 3, 4, 5, 6 };

                int Len = 0;
                int SaltSize = tpm_Salt.Count();
                int CurrentValue = 0;
                int SaltValue = 0;
                int BaseLendthAscii = 256;

                // Confirmer que la chaine est non null
                if (ch_T_ChaineADecrypter == null)
                {
                    return null;
                }
                // Convertir la chaine en tableau d'octet
                byte[] arr_Octet = Convert.FromBase64String(ch_T_ChaineADecrypter);

                // Remplir le tableau de décryptage
                Len = arr_Octet.Count();
                byte[] arr_Decrypte = new byte[Len];
                for (int i = 0; i < Len; i++)
                {

                    CurrentValue = arr_Octet[i];
                    SaltValue = i % SaltSize;

                    // Example: byte 0 at index 0 gives 0 - 1 = -1, and adding 256 restores 255,
                    // the value ToBase64EtCrypte had wrapped. A single addition is enough because
                    // no shift exceeds 6.
                    CurrentValue = CurrentValue - tpm_Salt[SaltValue];
                    if (CurrentValue < 0)
                        CurrentValue += BaseLendthAscii;

                    arr_Decrypte[i] = (byte)CurrentValue;

                }

                //Convertir la chaine encodée en prenant les octets comme des bits
                return Encoding.Default.GetString(arr_Decrypte);

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur durant le décryptage. | " + ex.ToString());
            }

        }
        #endregion FromBase64EtDecrypte

        // ------------------------------------------
        // Encode en Stream
        // ------------------------------------------
        #region ToStream
        public static MemoryStream ToStream(this string ch_T_chaine)
        {
            // Wraps the default-code-page bytes of the text in a MemoryStream positioned at 0. A
            // MemoryStream built over an existing array has a fixed size, so writing past its end
            // fails. The caller owns the stream and is responsible for disposing it.
            try
            {
                // Convertir la chaine en tableau d'octet
                byte[] arr_ChaineEnOctet = Encoding.Default.GetBytes(ch_T_chaine);

                // Convertir la chaine en flux de donnes
                MemoryStream oStream = new MemoryStream(arr_ChaineEnOctet);
                return oStream;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ToStream de ExtensionString. | " + ex.ToString());
            }
        } // ToStream
        #endregion ToStream

        // ------------------------------------------
        // Conversion chaine en Booléen
        // ------------------------------------------
        #region ToBool
        // --------------------------------
        // Traduit en booléen
        // --------------------------------
        public static bool ToBool(this string ch_T_chaine)
        {
            try
            {
                // Matching is exact and case-sensitive, so only the ten listed spellings are
                // accepted. "TRUE", " true" or "2" fall to the default case. A null input also
                // reaches default, because no case label matches null.
                switch (ch_T_chaine)
                {
                    case "True":
                        return true;
                    case "true":
                        return true;
                    case "vrai":
                        return true;
                    case "Vrai":
                        return true;
                    case "False":
                        return false;
                    case "false":
                        return false;
                    case "Faux":
                        return false;
                    case "faux":
                        return false;
                    case "0":
                        return false;
                    case "1":
                        return true;
                    default:
                        // This exception is caught just below and wrapped again, so the final
                        // message holds both texts.
                        throw new Exception("Tentative de traduire en booléen une chaine non reconnue. | ");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ToBool de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion ToBool

        // ------------------------------------------
        // Conversion en balises XML
        // ------------------------------------------
        #region Balise Xml
        // --------------------------------
        // ToHtml
        // --------------------------------
        public static string ToHtml(this string ch_T_chaine)
        {
            string res = ch_T_chaine;
            // HtmlEncode replaces characters such as <, > and & with entities; for example, "a<b"
            // becomes "a&lt;b".
            res = HttpUtility.HtmlEncode(ch_T_chaine);
            return res;
        }

        // --------------------------------
        // ToBaliseXmlOuvrante
        // --------------------------------
        public static string ToBaliseXmlOuvrante(this string ch_T_ChaineInitiale)
        {
            try
            {
                // Null or empty names are returned unchanged rather than producing "<>". Any other
                // name is wrapped as it is, with no check or escaping, so "item" gives "<item>".
                if (EstVide(ch_T_ChaineInitiale))
                {
                    return ch_T_ChaineInitiale;
                }
                else
                {
                    return "<" + ch_T_ChaineInitiale + ">";
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ToBaliseXmlOuvrante de ExtensionString. | " + ex.ToString());
            }
        }
        // --------------------------------
        // ToBaliseXmlFermante
        // --------------------------------
        public static string ToBaliseXmlFermante(this string ch_T_ChaineInitiale)
        {
            try
            {
                // Uses the same empty rule as the opening tag; "item" gives "</item>".
                if (EstVide(ch_T_ChaineInitiale))
                {
                    return ch_T_ChaineInitiale;
                }
                else
                {
                    return "</" + ch_T_ChaineInitiale + ">";
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ToBaliseXmlOuvrante de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion Balise XML

        // -----------------------------
        // Fichier_RecupereExtension
        // -----------------------------
        #region Fichier_RecupereExtension
        public static string Fichier_RecupereExtension(this string ch_T_ChaineInitiale)
        {
            // Takes the position just after the last dot; with no dot, LastIndexOf gives -1 and
            // position is 0. Only '\' counts as a folder separator, and a null path throws
            // NullReferenceException because this method has no try block.
            int position = ch_T_ChaineInitiale.LastIndexOf('.') + 1;
            // Sans point dans le nom du fichier, il n'y a pas d'extension
            if (position <= ch_T_ChaineInitiale.LastIndexOf(@"\") + 1) return "";
            // The check above compares the dot against the start of the file name. For
            // "C:\rep.v2\fichier" the dot at index 6 gives position 7, which is not past the last
            // backslash (9 + 1 = 10), so "" is returned. For "C:\rep\fichier.txt" position 15 is
            // past 7, and "txt" is taken.
            string resultat = ch_T_ChaineInitiale.Substring(position, ch_T_ChaineInitiale.Length - position);
            return resultat;
        }
        #endregion Fichier_RecupereExtension

        // -----------------------------
        //  Fichier_RecupereNomComplet
        // -----------------------------
        #region Fichier_RecupereNomComplet
        public static string Fichier_RecupereNomComplet(this string ch_T_ChaineInitiale)
        {
            // Keeps everything after the last backslash. With no backslash, position is 0 and the
            // whole string is returned.
            int position = ch_T_ChaineInitiale.LastIndexOf(@"\") + 1;
            string resultat = ch_T_ChaineInitiale.Substring(position, ch_T_ChaineInitiale.Length - position);
            return resultat;
        }
        #endregion Fichier_RecupereNomComplet

        // -----------------------------
        // Fichier_RecupereNom
        // -----------------------------
        #region Fichier_RecupereNom
        public static string Fichier_RecupereNom(this string ch_T_ChaineInitiale)
        {
            // Extracts the name without its extension, from just after the last backslash up to
            // the last dot. For "C:\rep\fichier.txt", debutNom is 7 and the dot is at 14, so
            // Substring(7, 7) gives "fichier".
            int debutNom = ch_T_ChaineInitiale.LastIndexOf(@"\") + 1;
            int debutExtension = ch_T_ChaineInitiale.LastIndexOf('.');
            // Sans point dans le nom du fichier, le nom va jusqu'au bout
            if (debutExtension < debutNom) debutExtension = ch_T_ChaineInitiale.Length;
            // When the dot sits exactly at debutNom, as in ".profile", the length is 0 and the
            // result is an empty string.
            string resultat = ch_T_ChaineInitiale.Substring(debutNom, debutExtension - debutNom);
            return resultat;
        }
        #endregion Fichier_RecupereNom

        // -----------------------------
        // Fichier_RecupereChemin
        // -----------------------------
        #region Fichier_RecupereChemin
        public static string Fichier_RecupereChemin(this string ch_T_ChaineInitiale)
        {
            // Keeps everything up to and including the last backslash: "C:\rep\" from
            // "C:\rep\fichier.txt". With no backslash, position is 0 and the result is "".
            int position = ch_T_ChaineInitiale.LastIndexOf(@"\") + 1;
            string resultat = ch_T_ChaineInitiale.Substring(0, position);
            return resultat;
        }
        #endregion Fichier_RecupereChemin

        // -----------------------------
        // Fichier_ModifieExtension
        // -----------------------------
        #region Fichier_ModifieExtension
        public static string Fichier_ModifieExtension(this string ch_T_ChaineInitiale, string ch_V_Extension)
        {
            // Rebuilds the path from its folder and base name, so any old extension is dropped and
            // the new one is added after a dot even when the file had none. "C:\rep.v2\fichier"
            // with "csv" gives "C:\rep.v2\fichier.csv". Passing ".csv" would produce two dots.
            string resultat = ch_T_ChaineInitiale.Fichier_RecupereChemin() + ch_T_ChaineInitiale.Fichier_RecupereNom() + "." + ch_V_Extension;
            return resultat;
        }
        #endregion Fichier_ModifieExtension

        // ------------------------------------------
        // Extraction d'une partie d'une chaine à l'aide d'un separateur
        // ------------------------------------------
        #region ExtraitChaine
        public static string ExtraitChaine(this string ch_T_ChaineInitiale, int en_V_Rang, string ch_V_Separateur, bool bo_V_JusquaLaFin = false)
        {
            // Returns the piece at the 1-based rank en_V_Rang, consuming one separator per pass
            // from the front of transit. With bo_V_JusquaLaFin it returns everything from that
            // rank to the end, separators included. A null input string ends in the wrapped
            // exception.
            try
            {
                // Déclaration des variables
                int count = 0;
                int position = 0;
                bool ok = true;
                string transit = ch_T_ChaineInitiale;
                string resultat = "";

                // Sortie si rang passé incorrect
                if (en_V_Rang < 1) return null;

                // Traiter jusqu'à ce que le rang soit atteint
                while (count < en_V_Rang)
                {

                    // ok turns false once a pass found no separator, which means transit was
                    // already the last piece. Asking for any rank beyond it returns null here.
                    if (!ok) return null; // reste de la chaine
                    position = transit.IndexOf(ch_V_Separateur);

                    if (position == -1)
                    {
                        // This is the last piece, so whatever remains becomes the result, whether
                        // or not bo_V_JusquaLaFin is set.
                        resultat = transit;
                        ok = false; // on retourne la fin de chaine
                    }
                    else // On n'a pas atteint le rang
                    {
                        // Si on doit jusqu'à la fin, on renvoit la fin
                        if (bo_V_JusquaLaFin)
                        {
                            // Only the pass for the requested rank stores the remainder, and it
                            // does so before transit is shortened. Trace for "a;b;c", rank 2,
                            // true: pass 0 stores nothing and leaves "b;c", then pass 1 stores
                            // "b;c".
                            if (count == (en_V_Rang - 1))
                            {
                                resultat = transit;
                            }

                        }
                        else
                        {
                            // Trace for "a;b;c", rank 2: pass 0 stores "a" and leaves "b;c", pass
                            // 1 stores "b" and leaves "c", and the loop ends returning "b". Rank 3
                            // reaches the no-separator branch and returns "c". Rank 4 then hits
                            // the null return at the top of the loop.
                            resultat = transit.Substring(0, position);
                        }

                        // On raccourcit transit du morceau extrait + séparateur
                        transit = transit.Substring(position + ch_V_Separateur.Length);
                    }

                    count++;

                }
                return resultat;

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ExtraitChaine de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion ExtraitChaine

        // ------------------------------------------
        // Protection des caractèress
        // ------------------------------------------
        #region ProtegeCaracteres
        // --------------------------------
        // Protection des Caracteres
        // --------------------------------
        public static string ProtegeCaracteres(this string ch_T_ChaineInitiale)
        {
            try
            {
                // Null and empty strings come back unchanged.
                if (!EstVide(ch_T_ChaineInitiale))
                {
                    // Backslashes must be doubled first. Doing it after the quote replacements
                    // would also double the backslashes those replacements add, turning ' into \\'
                    // instead of \'.
                    ch_T_ChaineInitiale = ch_T_ChaineInitiale.Replace(@"\", @"\\");
                    ch_T_ChaineInitiale = ch_T_ChaineInitiale.Replace("'", @"\'");
                    // Example: a\b'c"d becomes a\\b\'c\"d.
                    ch_T_ChaineInitiale = ch_T_ChaineInitiale.Replace(@"""", @"\""");
                }
                return ch_T_ChaineInitiale;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction ProtegeCaracteres de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion ProtegeCaracteres

        // ------------------------------------------
        // Guillemets
        // ------------------------------------------
        #region EntreGuillemets
        // --------------------------------
        // Entoure de guillemets
        // --------------------------------
        public static string EntreGuillemets(this string ch_T_ChaineInitiale)
        {
            try
            {
                // Quotes already inside the text are not escaped. Null and empty strings are
                // returned without quotes.
                if (!EstVide(ch_T_ChaineInitiale))
                {
                    ch_T_ChaineInitiale = "\"" + ch_T_ChaineInitiale + "\"";
                }
                return ch_T_ChaineInitiale;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction EntreGuillemets de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion EntreGuillemets

        // ------------------------------------------
        // Complète le caractere ch_V_CaractereComplete
        // ------------------------------------------
        #region CompleteRep
        // --------------------------------
        // Complete un répertoire avec le caractere ch_V_CaractereComplete
        // si il n'est pas renseigné
        // --------------------------------
        public static string CompleteRep(this string ch_T_ChaineInitiale, char ca_V_CaractereComplete = '\\')
        {
            try
            {
                if (!EstVide(ch_T_ChaineInitiale))
                {
                    // Reading index Length - 1 cannot fail here because EstVide has excluded the
                    // empty string. Only the last character is compared, so "rep" becomes "rep\"
                    // and "rep\" stays as it is. When '/' is passed, a trailing '\' does not
                    // count.
                    if (ch_T_ChaineInitiale[ch_T_ChaineInitiale.Length - 1] != ca_V_CaractereComplete)
                    {
                        ch_T_ChaineInitiale += Convert.ToString(ca_V_CaractereComplete);
                    }
                }

                return ch_T_ChaineInitiale;

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction CompleteRep de ExtensionString. | " + ex.ToString());
            }

        }
        #endregion

        // ------------------------------------------
        // Différents tests sur ExtensionString
        // ------------------------------------------
        #region Teste ExtensionString
        //
        // --------------------------------
        // Test la nullité de la chaine
        // --------------------------------
        public static bool EstVide(this string ch_T_Chaine)
        {
            try
            {
                // Only null and "" count as empty. A string of spaces does not, unlike the
                // string.IsNullOrWhiteSpace checks used further down.
                if (ch_T_Chaine == null || ch_T_Chaine == "")
                    return true;
                return false;

            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction EstVide de ExtensionString. | " + ex.ToString());
            }

        } // fonction EstVide

        // --------------------------------
        // Recherche dans un csv
        // --------------------------------
        public static bool EstDansCsv(this string ch_T_Chaine, string ch_V_FichierCsv)
        {
            try
            {
                // A missing file name or a file that does not exist gives false rather than an
                // error.
                if (EstVide(ch_V_FichierCsv) || !File.Exists(ch_V_FichierCsv))
                {
                    return false;
                }
                Fichiers oFiles = new Fichiers(ch_V_FichierCsv);

                // Contenu is read only when Lire() returns true; otherwise the result is false.
                if (oFiles.Lire())
                {
                    // The whole content is split on ';' only, so line breaks stay inside the
                    // items: "a;b\nc" yields "a" and "b\nc". The lookup below uses == on strings,
                    // an exact, case-sensitive match against the whole item.
                    List<string> lst_ContenuCsv = oFiles.Contenu.Split(';').ToList();

                    // Listing exact de la phrase dans la l<iste 
                    if (lst_ContenuCsv.FindIndex(ch_ElemListe => ch_ElemListe == ch_T_Chaine) >= 0)
                        return true;

                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction EstDansCsv de ExtensionString. | " + ex.ToString());
            }

        }
        #endregion Teste ExtensionString

        //
        // ------------------------------------------
        // Première lettre en majuscule
        // ------------------------------------------
        #region PremiereLettreEnMajuscule
        // --------------------------------
        // Cree la premiere lettre d'une chaine en majuscule
        // --------------------------------
        public static string PremiereLettreEnMajuscule(this string ch_T_ChaineInitiale)
        {
            try
            {
                if (!ch_T_ChaineInitiale.EstVide())
                {
                    // The rest of the string is forced to lower case, so "hELLO" becomes "Hello".
                    // ToUpper and ToLower here follow the current culture.
                    ch_T_ChaineInitiale = ch_T_ChaineInitiale.Substring(0, 1).ToUpper() + ch_T_ChaineInitiale.Substring(1).ToLower();
                }
                return ch_T_ChaineInitiale;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction PremiereLettreEnMajuscule de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion PremiereLettreEnMajuscule

        // ------------------------------------------
        // Split vers liste
        // --------------------------------
        #region SplitToList
        public static List<string> SplitToList(this string ch_T_ChaineInitiale, char ch_V_Separateur)
        {
            // Null or "" input returns an empty list, not null.
            List<string> lst_chaine = new List<string>();
            try
            {
                if (!EstVide(ch_T_ChaineInitiale))
                {
                    // RemoveEmptyEntries drops the empty pieces between doubled separators, so
                    // "a;;b" gives "a" and "b".
                    lst_chaine = ch_T_ChaineInitiale.Split(ch_V_Separateur.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                return lst_chaine;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction SplitToList de ExtensionString. | " + ex.ToString());
            }
        }
        // --------------------------------
        // Split vers liste
        // --------------------------------
        public static List<string> SplitToList(this string ch_T_ChaineInitiale, string ch_V_Separateur)
        {
            List<string> lst_chaine = new List<string>();
            try
            {
                if (!EstVide(ch_T_ChaineInitiale))
                {
                    // Each character of the separator string acts as a separator on its own; the
                    // string is not matched as a whole. ",;" splits "a,b;c" into three items, and
                    // "ab" would split on both a and b.
                    lst_chaine = ch_T_ChaineInitiale.Split(ch_V_Separateur.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                return lst_chaine;
            }
            catch (Exception ex)
            {
                throw new Exception("Erreur fonction SplitToList de ExtensionString. | " + ex.ToString());
            }
        }
        #endregion SplitToList

        #region FillStringPlaceHolder

        /// <summary>
        /// Selects the case change applied to the substituted value before it is inserted. None
        /// leaves the value as it is, because the switch below has no case for it.
        /// </summary>
        public enum PlaceHolderOption
        {
            None,
            MinifyFirstLetter,
            Proper,
            ToUpper,
            ToLower
        }

        /// <summary>
        /// Replace placeholders with strings
        /// </summary>
        /// <example>[CONNECTORNAME], [STATUS], [DEVICENAME], [PROTOCOLNAME]</example>
        public static string FillStringPlaceHolder(this string Input, string PlaceHolderTag, object PlaceHolderValue, PlaceHolderOption eOption = PlaceHolderOption.None)
        {
            // Any object works because the value is turned into text with ToString. A null value
            // throws NullReferenceException, which is not wrapped here.
            var currentValue = PlaceHolderValue.ToString();

            switch (eOption)
            {
                case PlaceHolderOption.MinifyFirstLetter:

                    if (currentValue.Length == 1) currentValue = currentValue.ToLower();
                    // Lowers only the first character, so "ABCD" becomes "aBCD". An empty value
                    // skips the change.
                    char[] minify = currentValue.ToCharArray();
                    if (minify.Length > 0)
                        minify[0] = char.ToLower(minify[0]);
                    currentValue = new string(minify);
                    break;

                case PlaceHolderOption.Proper:
                    // Proper lowers everything and then capitalises the first character, so "tEST"
                    // gives "Test".
                    currentValue = currentValue.Proper();
                    break;

                case PlaceHolderOption.ToLower:
                    currentValue = currentValue.ToLower();
                    break;

                case PlaceHolderOption.ToUpper:
                    currentValue = currentValue.ToUpper();
                    break;

            }

            // The tag is wrapped in square brackets and every occurrence is replaced, so tag
            // "STATUS" replaces each "[STATUS]". An empty tag searches for "[]". An empty value
            // deletes the placeholder.
            return Input.Replace(string.Format("[{0}]", PlaceHolderTag), currentValue);
        }
        #endregion

        #region ReplaceStringForbiddenChars
        public static string ReplaceStringForbiddenChars(this string value, char[] forbiddenChars, string replacementString)
        {
            // A null or empty list of forbidden characters returns the input unchanged, including
            // a null input.
            if (forbiddenChars == null || forbiddenChars.Length == 0)
            {
                return value;
            }
            else
            {
                // A null or empty replacement becomes a single space, so forbidden characters
                // never simply disappear.
                if (string.IsNullOrEmpty(replacementString))
                {
                    replacementString = " ";
                }

                StringBuilder sb = new StringBuilder();

                // Each forbidden character is replaced by the whole replacement string, so the
                // output can be longer: "a'b" with "''" gives "a''b". Contains here is LINQ's
                // Contains over the array, a linear scan for each character.
                foreach (char convertMe in value)
                {
                    if (forbiddenChars.Contains(convertMe))
                        sb.Append(replacementString);
                    else
                        sb.Append(convertMe);
                }

                return sb.ToString();
            }

        }
        #endregion

        #region RemoveDiacritics
        /// <summary>
        /// Remove accents et diacritics
        /// </summary>
        /// <example>Tchèque, Hrvatska, française -> Tcheque, Hrvatska, francaise</example>
        public static string RemoveDiacritics(this string sStringValue)
        {
            // Null, empty and whitespace-only input all return string.Empty, so a string of spaces
            // is not kept.
            if (string.IsNullOrWhiteSpace(sStringValue))
                return string.Empty;

            // FormD splits an accented letter into its base letter and a combining mark: "è"
            // becomes "e" followed by a combining grave accent.
            var normalizedString = sStringValue.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();

            for (var i = 0; i < normalizedString.Length; i++)
            {
                var c = normalizedString[i];
                // Combining marks have the category NonSpacingMark and are skipped, leaving the
                // base letters, so "chaîne" gives "chaine".
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }

            return stringBuilder.ToString();
        }
        #endregion

        #region Proper
        public static string Proper(this string sStringValue)
        {
            // Whitespace-only input returns "", not the spaces.
            if (string.IsNullOrWhiteSpace(sStringValue))
                return string.Empty;

            if (sStringValue.Length == 1)
                return sStringValue.ToUpper();

            // Only the first character of the whole string is capitalised, not each word: "chaine
            // PROPRE" gives "Chaine propre". A leading space stays in place, and the letter after
            // it stays lower case.
            var currentValue = sStringValue.ToLower().ToCharArray();
            currentValue[0] = char.ToUpper(currentValue[0]);
            return new string(currentValue);
        }
        #endregion

        #region Copy
        public static string Copy(this string sValue)
        {
            // string.Copy returns a new string instance with the same characters. Null, empty and
            // whitespace strings are returned as the same reference.
            if (!string.IsNullOrWhiteSpace(sValue))
                return string.Copy(sValue);

            return sValue;
        }
        #endregion

        #region In
        public static bool In(this string sValue, params string[] asInValues)
        {
            // Returns true when any listed value equals sValue by ordinal, case-sensitive string
            // equality; an empty list gives false. A null entry throws once it is reached, since
            // Equals is called on the entry itself.
            return asInValues.Any(m => m.Equals(sValue));
        }
        #endregion

        /// <summary>
        /// C# picks this extension only when string markers are passed, because the instance
        /// Substring(int, int) wins for integer arguments. Returns the text between the first start
        /// marker and the next end marker found after it.
        /// </summary>
        public static string Substring(this string ch_Chaine, string ch_ChaineDebut, string ch_ChaineFin, StringComparison cl_TypeComparaison = StringComparison.CurrentCulture)
        {
            // Null, empty and whitespace-only input give null.
            if (string.IsNullOrWhiteSpace(ch_Chaine))
                return null;

            int Debut = ch_Chaine.IndexOf(ch_ChaineDebut, cl_TypeComparaison);

            // If the start marker is absent, the result is null.
            if (Debut < 0)
                return null;

            //Si ch_ChaineDebut est trouvé
            Debut += ch_ChaineDebut.Length;

            // The search for the end marker starts after the start marker, so an end marker
            // earlier in the text is ignored. In "</a><a>texte</a>", Debut is 4 + 3 = 7 and Fin is
            // 12, so "texte" is returned.
            int Fin = ch_Chaine.IndexOf(ch_ChaineFin, Debut, cl_TypeComparaison);

            // With no end marker after the start, the result runs to the end of the string:
            // "<a>texte" gives "texte".
            if (Fin < Debut || Fin < 0)
                Fin = ch_Chaine.Length;

            return ch_Chaine.Substring(Debut, Fin - Debut);
        }

        #region Tests

        /// <summary>
        /// MSTest class nested inside the extension class. It calls the methods both as plain
        /// static calls and as extension calls.
        /// </summary>
        [TestClass]
        public class Tests
        {
            //
            // C'est obligatoire, comme ca, vous avez une console pour le debug
            // On sait quand les tests commencent/finissent!
            [ClassInitialize()]
            public static void Setup(TestContext oContext)
            {
            }

            //
            // Optionnel, indique les methodes appelees avant chaque test
            [TestInitialize()]
            public void TestSetup()
            {
            }

            //
            // Optionnel, indique les methodes appelees après chaque test
            [TestCleanup()]
            public void TestTearDown()
            {
            }

            //
            // Optionnel, indique les methodes appelees a la fin du test
            [ClassCleanup()]
            public static void TearDown()
            {
            }

            #region FillStringPlaceHolder
            
            [TestMethod]
            public void FillStringPlaceHolder_NoPlaceHolder()
            {
                string Chaine = "My String to test without placeholder";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "SOMEPLACEHOLDER", "Some value", PlaceHolderOption.None);
                Assert.AreEqual(Chaine, s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_StringEmpty()
            {
                string Chaine = string.Empty;
                Assert.AreEqual(string.Empty, ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "Some value"));
            }

            [TestMethod]
            public void FillStringPlaceHolder_NotTagProvided()
            {
                string Chaine = "My String to test with [PLACEHOLDER]";

                // The empty tag becomes "[]", which does not occur in the text, so nothing is
                // replaced.
                string s = ExtensionString.FillStringPlaceHolder(Chaine, string.Empty, "SomeValues", PlaceHolderOption.None);
                Assert.AreEqual("My String to test with [PLACEHOLDER]", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_NotValuesProvided()
            {
                string Chaine = "My String to test with [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", string.Empty, PlaceHolderOption.None);
                // The empty value removes the placeholder and keeps the space that preceded it.
                Assert.AreEqual("My String to test with ", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_None_AsExpected()
            {
                string Chaine = "My String to test with [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "Some values", PlaceHolderOption.None);
                Assert.AreEqual("My String to test with Some values", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_Minify_OneChar()
            {
                string Chaine = "Test [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "A", PlaceHolderOption.MinifyFirstLetter);
                // A one-letter value is lowered as a whole.
                Assert.AreEqual("Test a", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_Minify_AsExpected()
            {
                string Chaine = "Test [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "ABCD", PlaceHolderOption.MinifyFirstLetter);
                Assert.AreEqual("Test aBCD", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_Proper_AsExpected()
            {
                string Chaine = "Test [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "test", PlaceHolderOption.Proper);
                Assert.AreEqual("Test Test", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_ToLower_AsExpected()
            {
                string Chaine = "Test [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "ABCD", PlaceHolderOption.ToLower);
                Assert.AreEqual("Test abcd", s);
            }

            [TestMethod]
            public void FillStringPlaceHolder_Option_ToUpper_AsExpected()
            {
                string Chaine = "Test [PLACEHOLDER]";

                string s = ExtensionString.FillStringPlaceHolder(Chaine, "PLACEHOLDER", "abcd", PlaceHolderOption.ToUpper);
                Assert.AreEqual("Test ABCD", s);
            }
            #endregion

            #region ReplaceStringForbiddenChars
            [TestMethod]
            public void ReplaceStringForbiddenChars_NoChars()
            {
                // A null forbidden-character array returns the input unchanged.
                string sString = ExtensionString.ReplaceStringForbiddenChars("ma chaine ' !", null, " ");
                Assert.AreEqual("ma chaine ' !", sString);
            }

            [TestMethod]
            public void ReplaceStringForbiddenChars_NoReplacementString()
            {
                string sString = ExtensionString.ReplaceStringForbiddenChars("ma chaine ' !", new char[] { '\'' }, string.Empty);
                // The empty replacement turns into a single space, so the quote becomes a space
                // between the two existing spaces.
                Assert.AreEqual("ma chaine   !", sString);
            }

            [TestMethod]
            public void ReplaceStringForbiddenChars_AsExpected()
            {
                string sString = ExtensionString.ReplaceStringForbiddenChars("ma chaine ' !", new char[] { '\'' }, "?");
                Assert.AreEqual("ma chaine ? !", sString);
            }
            #endregion

            #region RemoveDiacritics
            [TestMethod]
            public void RemoveDiacritics_NoDiacritics()
            {
                Assert.AreEqual("chaine sans caracteres", ExtensionString.RemoveDiacritics("chaine sans caracteres"));
            }

            [TestMethod]
            public void RemoveDiacritics_EmptyString()
            {
                Assert.IsTrue(string.IsNullOrWhiteSpace(ExtensionString.RemoveDiacritics(string.Empty)));
            }

            [TestMethod]
            public void RemoveDiacritics_AsExpected()
            {
                Assert.AreEqual("chaine sans caracteres", ExtensionString.RemoveDiacritics("chaîne sans caractères"));
            }
            #endregion

            #region Proper
            [TestMethod]
            public void Proper_EmptyString()
            {
                Assert.IsTrue(string.IsNullOrWhiteSpace(ExtensionString.Proper(string.Empty)));
            }

            [TestMethod]
            public void Proper_AlreadyProper()
            {
                Assert.AreEqual("Chaine propre", ExtensionString.Proper("Chaine propre"));
            }

            [TestMethod]
            public void Proper_AsExpected()
            {
                Assert.AreEqual("Chaine propre", ExtensionString.Proper("chaine propre"));
            }
            #endregion

            [TestMethod]
            public void ToBase64EtCrypte_AllerRetour()
            {
                // Chaque octet est décalé de 1 à 6 selon son rang : "abc" devient "bdf"
                Assert.AreEqual("YmRm", "abc".ToBase64EtCrypte());
                // The round trip passes only because both directions use the same shift table and
                // the same default code page.
                Assert.AreEqual("chaîne à crypter", "chaîne à crypter".ToBase64EtCrypte().FromBase64EtDecrypte());
            }

            [TestMethod]
            public void ToBool_AsExpected()
            {
                Assert.IsTrue("Vrai".ToBool());
                Assert.IsFalse("0".ToBool());
            }

            /// <summary>
            /// ExpectedException matches the exact exception type by default. It holds here because
            /// ToBool throws System.Exception itself.
            /// </summary>
            [TestMethod, ExpectedException(typeof(Exception))]
            public void ToBool_ChaineInconnue()
            {
                "peut-être".ToBool();
            }

            [TestMethod]
            public void ExtraitChaine_AsExpected()
            {
                Assert.AreEqual("b", "a;b;c".ExtraitChaine(2, ";"));
                Assert.AreEqual("c", "a;b;c".ExtraitChaine(3, ";"));
                Assert.AreEqual("b;c", "a;b;c".ExtraitChaine(2, ";", true));
                // Rank 4 is past the last of the three pieces, so the result is null. Rank 0 is
                // rejected before the loop.
                Assert.IsNull("a;b;c".ExtraitChaine(4, ";"));
                Assert.IsNull("a;b;c".ExtraitChaine(0, ";"));
            }

            [TestMethod]
            public void Fichier_AsExpected()
            {
                string sChemin = @"C:\rep\fichier.txt";
                Assert.AreEqual("txt", sChemin.Fichier_RecupereExtension());
                Assert.AreEqual("fichier.txt", sChemin.Fichier_RecupereNomComplet());
                Assert.AreEqual("fichier", sChemin.Fichier_RecupereNom());
                Assert.AreEqual(@"C:\rep\", sChemin.Fichier_RecupereChemin());
                Assert.AreEqual(@"C:\rep\fichier.csv", sChemin.Fichier_ModifieExtension("csv"));
                // Le point d'un nom de répertoire n'est pas une extension
                sChemin = @"C:\rep.v2\fichier";
                Assert.AreEqual("", sChemin.Fichier_RecupereExtension());
                Assert.AreEqual("fichier", sChemin.Fichier_RecupereNom());
                // The file has no extension, so the new one is simply appended after a dot, and
                // the dotted folder name is left intact.
                Assert.AreEqual(@"C:\rep.v2\fichier.csv", sChemin.Fichier_ModifieExtension("csv"));
            }

            [TestMethod]
            public void EstDansCsv_AsExpected()
            {
                // Writes a real file in the current working directory so that EstDansCsv can read
                // it; the file is deleted at the end.
                File.WriteAllText("liste.csv", "a;b;c");
                Assert.IsTrue("b".EstDansCsv("liste.csv"));
                Assert.IsFalse("d".EstDansCsv("liste.csv"));
                // A file that does not exist gives false, not an exception.
                Assert.IsFalse("b".EstDansCsv("absent.csv"));
                File.Delete("liste.csv");
            }

            [TestMethod]
            public void SplitToList_AsExpected()
            {
                CollectionAssert.AreEqual(new[] { "a", "b" }, "a;;b".SplitToList(';'));
                // Both ',' and ';' act as separators.
                CollectionAssert.AreEqual(new[] { "a", "b", "c" }, "a,b;c".SplitToList(",;"));
                // Empty input yields an empty list rather than a list holding one empty string.
                Assert.AreEqual(0, string.Empty.SplitToList(';').Count);
            }

            [TestMethod]
            public void CompleteRep_ProtegeCaracteres_AsExpected()
            {
                Assert.AreEqual(@"rep\", "rep".CompleteRep());
                Assert.AreEqual("rep/", "rep/".CompleteRep('/'));
                // Verbatim strings, where "" stands for one quote: the input is a\b'c"d.
                Assert.AreEqual(@"a\\b\'c\""d", @"a\b'c""d".ProtegeCaracteres());
            }

            [TestMethod]
            public void Substring_AsExpected()
            {
                // The case-insensitive comparison lets "<A>" match the "<a>" marker.
                Assert.AreEqual("texte", "<A>texte</a>".Substring("<a>", "</a>", StringComparison.CurrentCultureIgnoreCase));
                Assert.AreEqual("texte", "</a><a>texte</a>".Substring("<a>", "</a>"));
                Assert.AreEqual("texte", "<a>texte".Substring("<a>", "</a>"));
                // Without the start marker, the result is null.
                Assert.IsNull("texte".Substring("<a>", "</a>"));
            }

        }
        #endregion
    }
}

//----------------------------------
// Derniere ligne du fichier
//----------------------------------
