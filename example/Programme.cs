// Exemple d'utilisation de BoiteOutils : fichier INI, configuration XML, journal CSV et compression.
using System;
using System.IO;
using BoiteOutils;
using BoiteOutils.Compression;
using BoiteOutils.Configuration;

static class Programme
{
    static void Main()
    {
        // Scratch folder under the system temp directory; every file below is written inside it,
        // so the recursive delete at the end removes them all.
        string sRepertoire = Path.Combine(Path.GetTempPath(), "exemple-boiteoutils");
        Directory.CreateDirectory(sRepertoire);

        string sIni = Path.Combine(sRepertoire, "exemple.ini");
        // Writes then reads back the same section and key, so the printed value shows the round
        // trip through the INI file.
        Ini.Ecrit("Base", "Serveur", "localhost", sIni);
        Console.WriteLine("INI [Base] Serveur = " + Ini.Lit("Base", "Serveur", sIni));

        string sXml = Path.Combine(sRepertoire, "exemple.xml");
        ConfigurationManager oConfiguration = new ConfigurationManager(sXml);
        oConfiguration.SetParam("langue", "fr");
        // The XML file is read right after Save, so what is printed is whatever Save wrote.
        oConfiguration.Save();
        Console.WriteLine("Configuration :" + Environment.NewLine + File.ReadAllText(sXml));

        Logger oLogger = new Logger(Logger.LOG_FORMAT.CSV, sRepertoire, "journal", "Exemple", "Utilisateur");
        oLogger.AjouterInformation("Démarrage", "Premier message");
        oLogger.AjouterErreur("Erreur", "Second message");
        // The path read here is the folder plus the "journal" name given to the constructor with a
        // ".csv" extension, so this line depends on how Logger names CSV files.
        Console.WriteLine("Journal CSV :" + Environment.NewLine + File.ReadAllText(Path.Combine(sRepertoire, "journal.csv")));

        byte[] abCompresse = CompressionHelper.Compress("Chaîne à compresser et décompresser", EnumCompressionType.GZIP);
        // Both calls use GZIP; printing the decompressed text next to the byte count shows whether
        // the round trip restores the original string.
        Console.WriteLine("GZIP : " + abCompresse.Length + " octets, décompressé : " + CompressionHelper.Decompress(abCompresse, EnumCompressionType.GZIP));

        Directory.Delete(sRepertoire, true);
    }
}
