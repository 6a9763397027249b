namespace BoiteOutils.Compression
{
    using Ionic.Zip;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Helper pour compresser ou décompresser un fichier ou une string grace aux format GZip, Base64 et 7Zip.<br />
    /// Source : http://msdn.microsoft.com/en-us/library/system.io.compression.gzipstream.aspx<br />
    ///          http://sevenzipsharp.codeplex.com/SourceControl/changeset/view/3e8b9fc019be#Sources%2FSevenZipSharp%2FSimpleCompression.cs<br />
    /// </summary>
    /// <remarks>
    /// Les methodes suivantes offrent un ratio de compression assez interessant, et peuvent être reliées au binary reader et binary writer de la classe fileStream<br />
    /// <ul>
    ///     <li>7Zip : Met à disposition un ratio de compression de l'ordre de 4% mais c'est plus long que le GZip (07s toujours sur le web8.7z)</li>
    ///     <li>GZip : Met à disposition un ratio de compression de l'ordre de 20% <i>(04s pour la compression et 01s pour la décompression sur le répertoire web8.7z)</i></li>
    /// </ul>
    /// </remarks>
    public static class CompressionHelper
    {
        #region Méthodes Publiques

        /// <summary>
        /// Compression d'une chaine de caractères soit en GZIP, soit en Base64.<br />
        /// </summary>
        /// <param name="sStringToCompress">Chaine à compresser.</param>
        /// <param name="eType">Type de compression.</param>
        /// <returns>Tableau d'octet corespondant à la chaine comprimée.</returns>
        public static byte[] Compress(string sStringToCompress, EnumCompressionType eType)
        {
            // Controle des paramètre d'entrée
            if (!String.IsNullOrEmpty(sStringToCompress))
            {
                // Only the three named members are handled. Any other value, including
                // default(EnumCompressionType) which is 0, falls through and returns null.
                switch (eType)
                {
                    // Compression en GZIP
                    case EnumCompressionType.GZIP:
                        {
                            // GZIP_Compress returns null for an empty string, so an empty string
                            // never reaches any case here.
                            return GZIP_Compress(sStringToCompress);
                        }

                    // Compression en Base64
                    case EnumCompressionType.Base64:
                        {
                            return base64_encode(sStringToCompress);
                        }

                    // Compression en SevenZIP
                    case EnumCompressionType.SevenZIP:
                        {
                            // The SevenZIP case writes a raw Deflate stream through Ionic.Zlib at
                            // BestCompression, the default level of SevenZIP_Compress.
                            return SevenZIP_Compress(sStringToCompress);
                        }
                }
            }

            // Valeur de retour par défaut
            return null;
        } // Fin de la methode Compress

        /// <summary>
        /// Décompression d'un tableau d'octet corespondant à une chaine compressé en GZIP ou en Base64.
        /// </summary>
        /// <param name="abDataToDecompress">Données à décompresser.</param>
        /// <param name="eType">Type de compression.</param>
        /// <returns>Chaine corespondante au tableau d'octet décompressé.</returns>
        public static string Decompress(byte[] abDataToDecompress, EnumCompressionType eType)
        {
            // Controle des paramètre d'entrée
            if (abDataToDecompress != null)
            {
                // Null input or an unhandled type gives String.Empty rather than null, unlike
                // Compress, which returns null.
                switch (eType)
                {
                    // Décompression en GZIP
                    case EnumCompressionType.GZIP:
                        {
                            // Bytes that are not a valid GZip stream make the stream throw, and
                            // nothing on this path catches it.
                            return GZIP_Decompress(abDataToDecompress);
                        }

                    // Décompression en Base64
                    case EnumCompressionType.Base64:
                        {
                            // The bytes must be the UTF-8 text of a Base64 string; malformed text
                            // makes Convert.FromBase64String throw.
                            return base64_decode(abDataToDecompress);
                        }

                    // Décompression en SevenZIP
                    case EnumCompressionType.SevenZIP:
                        {
                            return SevenZIP_Decompress(abDataToDecompress);
                        }
                }
            }

            // Valeur de retour par défaut
            return String.Empty;
        } // Fin de la methode Decompress

        #region Gestion des fichiers zip

        /// <summary>
        /// Création d'un fichier zip composé de 1 à N fichiers.
        /// </summary>
        /// <param name="sZipFile">Nom et chemin du fichier à créer). Si l'extension .zip n'est pas fournie elle est automatiquement rajoutée à la fin du nom du fichier.</param>
        /// <param name="asFileInZip">Liste de nom de fichiers devant composer le zip.</param>
        /// <param name="sPassword">Mot de passe optionnel. Par défaut AUCUN.</param>
        /// <exception cref="ArgumentNullException">Jetée si aucun nom de fichier zip fourni.</exception>
        /// <returns><see langword="true"/> si le fichier a pu être créé avec succès, <see langword="false"/> pour tout problème rencontré.</returns>
        public static bool SaveZipFile(string sZipFile, List<string> asFileInZip, string sPassword = "")
        {
            // Controle des données d'entrée
            if (string.IsNullOrWhiteSpace(sZipFile ))
                throw new ArgumentNullException("Compression.SaveZipFile() : Le nom du fichier de destination doit être précisé.");
            // This check runs before the existing destination is deleted, so an old archive stays
            // in place when none of the listed files exists. A list holding only missing files
            // returns false here.
            if (asFileInZip == null || asFileInZip.Count == 0 || asFileInZip.Count(m => File.Exists(m)) == 0)
                return false;

            // Si l'extension du fichier n'est pas fournie, on l'ajoute.
            //Source : http://dotnetzip.codeplex.com/
            sZipFile = sZipFile.EndsWith(".zip") ? sZipFile : sZipFile + ".zip";

            // By this point the name always ends with ".zip". EndsWith is case-sensitive, so
            // "a.ZIP" becomes "a.ZIP.zip".
            try
            {
                // Suppression du fichier destination si déjà existant
                if (File.Exists(sZipFile))
                    File.Delete(sZipFile);

                // Création du fichier zip destination
                using (ZipFile wZipFile = new ZipFile())
                {
                    // Gestion d'un mot de passe optionnel
                    //Source : http://dotnetzip.codeplex.com/wikipage?title=CS-Encrypt-Decrypt
                    if (!string.IsNullOrWhiteSpace(sPassword))
                        wZipFile.Password = sPassword;

                    // Ajout des fichiers dans le ZIP
                    asFileInZip.ForEach(m =>
                        {
                            // Files are checked again because one can disappear after the check
                            // above. Missing names are skipped without error. The test below shows
                            // the file extracted as "contenu.txt" directly under the destination
                            // folder.
                            if (File.Exists(m))
                                wZipFile.AddFile(m, ".");
                        });

                    // Création du zip
                    wZipFile.Save(sZipFile);

                    // The result is true only if the archive is on disk after Save.
                    return File.Exists(sZipFile);
                }
            }
            catch
            {
                // Any exception, including one from File.Delete or Save, gives false. When the old
                // archive was already deleted, no archive is left. Only a blank zip name throws,
                // and it does so before this block.
                return false;
            }
        } // Fin de la methode SaveZipFile

        /// <summary>
        /// Decompression d'un fichier zip vers le répertoire souhaité.
        /// </summary>
        /// <param name="sZipFile">Nom du fichier zip à extraire.</param>
        /// <param name="sDestinationFolder">Le chemin d'extraction du zip.</param>
        /// <param name="sPassword">Mot de passe optionnel. Par défaut AUCUN.</param>
        /// <exception cref="ArgumentNullException">Jetée si aucun nom de fichier zip fourni.</exception>
        /// <returns><see langword="true"/> si le la décompression se fait avec succées, <see langword="false"/> pour tout probléme.</returns>
        public static bool UnZipFile(string sZipFile, string sDestinationFolder, string sPassword = "")
        {
            // Controle des données d'entrée
            if (string.IsNullOrWhiteSpace(sZipFile))
                throw new ArgumentNullException("Compression.UnZipFile() : Le nom du fichier zip doit être précisé.");
            // Both arguments are checked before ".zip" is appended to the zip name.
            if (string.IsNullOrWhiteSpace(sDestinationFolder))
                throw new ArgumentNullException("Compression.UnZipFile() : Le chemin de destination doit être précisé.");

            // Si l'extension du fichier n'est pas fournie, on l'ajoute.
            //Source : http://dotnetzip.codeplex.com/
            sZipFile = sZipFile.EndsWith(".zip") ? sZipFile : sZipFile + ".zip";

            if (!File.Exists(sZipFile))
                return false;
            // The destination folder is never created here. A missing folder gives false, as the
            // test with "absent" shows.
            if (!Directory.Exists(sDestinationFolder))
                return false;

            // A wrong password makes extraction throw, which gives false. Entries extracted before
            // the failure stay on disk.
            try
            {
                // Decompresssion du fichier
                using (var zip = new ZipFile(sZipFile))
                {
                    // Gestion d'un mot de passe optionnel
                    //Source : http://dotnetzip.codeplex.com/wikipage?title=CS-Encrypt-Decrypt
                    if (!string.IsNullOrWhiteSpace(sPassword))
                        zip.Password = sPassword;

                    foreach (ZipEntry zEntry in zip)
                    {
                        // Existing files are replaced, so extracting the same archive twice into
                        // one folder succeeds.
                        zEntry.Extract(sDestinationFolder, ExtractExistingFileAction.OverwriteSilently);
                    }
                    // This is reached only after every entry has been extracted.
                    return true;
                }
            }
            catch
            {
                return false;
            }

        } // Fin de la methode UnZipFile

        #endregion Gestion des fichiers zip

        /// <summary>
        /// Implémentation en GIZP d'une chaine de caractère.
        /// </summary>
        /// <param name="sStringToCompress">Chaine à compresser.</param>
        /// <returns>byte[] corespondant à la chaine compressée, précédée de la taille des données d'origine sur 4 octets.</returns>
        [Obsolete("Use GZIP_Compress instead")]
        public static byte[] GZIP_CompressOld(string sStringToCompress)
        {
            // On encode la chaine sous forme de tableau d'octet
            byte[] aData = System.Text.Encoding.UTF8.GetBytes(sStringToCompress);

            // Préparation du flux en vu de la compression
            MemoryStream osOutStrem = new MemoryStream();
            // leaveOpen is true because osOutStrem is read after the GZip stream is disposed.
            // Disposing that stream writes the GZip footer.
            using (var oGZIPStream = new GZipStream(osOutStrem, CompressionMode.Compress, true))
                oGZIPStream.Write(aData, 0, aData.Length); 

            // Conversion du flux en tableau d'octet
            osOutStrem.Position = 0;
            // The buffer is sized from the full stream length, after Position was reset to 0.
            byte[] aGZipData = new byte[osOutStrem.Length];
            // This reads the whole compressed stream back into aGZipData.
            osOutStrem.Read(aGZipData, 0, aGZipData.Length);

            // Réservation de l'en-tête contenant la taille des données d'origine (taille toujours codée sur 4 octets)
            byte[] aGZipDataReturned = new byte[aGZipData.Length + 4];

            // Insertion des données compressées après l'en-tête
            Buffer.BlockCopy(aGZipData, 0, aGZipDataReturned, 4, aGZipData.Length);

            // On insert la taille des informations d'origines (utile pour la décompression ultérieur)
            Buffer.BlockCopy(BitConverter.GetBytes(aData.Length), 0, aGZipDataReturned, 0, 4);

            // Valeur de retour
            return aGZipDataReturned;
        } // Fin de la methode GZIP_CompressOld

        #endregion Méthodes Publiques

        #region Méthodes Privées

        /// <summary>
        /// Compression d'une chaine de caractère en Base64.
        /// </summary>
        /// <param name="sStringToEncode">Chaine à compresser.</param>
        /// <returns>byte[] corespondant à la chaine compressé.</returns>
        private static byte[] base64_encode(string sStringToEncode)
        {
            // On s'assure que la chaine fournie n'est pas vide
            if (!String.IsNullOrEmpty(sStringToEncode))
            {
                // On encode la chaine en tableau d'octet
                byte[] abEncData_byte = Encoding.UTF8.GetBytes(sStringToEncode);

                // On s'assure que la chaine à bien pu être convertie
                if (abEncData_byte != null)
                    return Encoding.UTF8.GetBytes(Convert.ToBase64String(abEncData_byte)); // On encode le résultat en Base64
            } // Fin du du test sur la chaine initial qui n'est pas nulle

            // Valeur de retour par défaut
            return null;
        } // Fin de la methode base64_encode

        /// <summary>
        /// Décompression d'un tableau d'octet corespondant à une chaine compressé en Base64.
        /// </summary>
        /// <param name="abData">Données à décompresser.</param>
        /// <returns>Chaine corespondante au tableau d'octet décompressé.</returns>
        private static string base64_decode(byte[] abData)
        {
            // On s'assure que les données comprimées ne sont pas vides
            if (abData != null)
            {
                // Example: "Hi" is encoded as the four ASCII bytes of "SGk=", and decoding them
                // gives the bytes 0x48 0x69. Base64 output is 4 * ceil(n / 3) bytes for n input
                // bytes.
                byte[] abDecodedData = Convert.FromBase64String(Encoding.UTF8.GetString(abData));

                return Encoding.UTF8.GetString(abDecodedData);
            } // Fin du test sur la chaine initial qui n'est pas nulle

            // Valeur de retour par défaut
            return string.Empty;
        } // Fin de la methode base64_decode

        /// <summary>
        /// Compression d'une chaine de caractère en GZIP.
        /// </summary>
        /// <param name="sStringToCompress">Chaine à compresser.</param>
        /// <returns>byte[] corespondant à la chaine compressée.</returns>
        private static byte[] GZIP_Compress(string sStringToCompress)
        {
            // Data à retourner
            Byte[] compressedData = null;

            // Controle des valeurs entrées
            if (String.IsNullOrEmpty(sStringToCompress) == false)
            {
                // On encode la chaine sous forme de tableau d'octet
                byte[] aData = Encoding.UTF8.GetBytes(sStringToCompress);

                // Compression via le stream..
                using (MemoryStream outStream = new MemoryStream())
                {
                    // The GZip stream must be disposed before ToArray so the footer is flushed.
                    // ToArray still works after the inner MemoryStream has been disposed.
                    using (GZipStream textStream = new GZipStream(outStream, CompressionMode.Compress))
                    {
                        textStream.Write(aData, 0, aData.Length);
                    }

                    // Conversion du flux en tableau
                    compressedData = outStream.ToArray();
                }
            }

            // Valeur de retour
            return compressedData;
        } // Fin de la methode GZIP_Compress

        /// <summary>
        /// Décompression d'un tableau d'octet corespondant à une chaine compressée en GZIP.
        /// </summary>
        /// <param name="abData">Données à décompresser.</param>
        /// <returns>Chaine corespondante au tableau d'octet décompressé.</returns>
        private static string GZIP_Decompress(byte[] abData)
        {
            // Data à retourner
            string sValue = String.Empty;

            // Controle des valeurs entrées
            if (abData != null)
            {
                // Decompression via le stream..
                using (MemoryStream memStream = new MemoryStream(abData))
                {
                    // Data that is not GZip makes the stream throw, and this method does not catch
                    // it.
                    using (GZipStream sourceStream = new GZipStream(memStream, CompressionMode.Decompress))
                    {
                        // On prépare le flux de sortie
                        using (MemoryStream textStream = new MemoryStream())
                        {
                            // On décompresse les données fournis
                            byte[] aData = new byte[4096];
                            // Read may return fewer bytes than the 4096-byte buffer holds. Only
                            // iByteRead bytes are written each time.
                            int iByteRead = 0;

                            // Read returns 0 only at the end of the decompressed data, which ends
                            // the loop.
                            do
                            {
                                // On lis les données sources
                                iByteRead = sourceStream.Read(aData, 0, aData.Length);

                                // Tant qu'il reste des données à décompressé, on les rajoute
                                if (iByteRead > 0)
                                    textStream.Write(aData, 0, iByteRead);
                            }
                            while (iByteRead > 0);

                            // On exporte le résultat de la decompression
                            sValue = Encoding.UTF8.GetString(textStream.ToArray());
                        }
                    }
                }
            }

            // Valeur de retour
            return sValue;
        } // Fin de la methode GZIP_Decompress

        /// <summary>
        /// Compression d'une chaine de caractère avec la méthode 7Zip.
        /// </summary>
        /// <param name="sValue">Chaine à compresser.</param>
        /// <param name="eCompressionLevel">Taux de compression à utilisé.</param>
        /// <returns>byte[] corespondant à la chaine compressée.</returns>
        /// <remarks>eCompressionLevel doit être un des paramètres suivant :
        /// . None (Pour ne pas compresser)
        /// . BestSpeed (Le plus rapide)
        /// . Default (Valeur par défaut)
        /// . BestCompression (Meilleur taux de compresion)</remarks>
        private static byte[] SevenZIP_Compress(string sValue, Ionic.Zlib.CompressionLevel eCompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression)
        {      // Data à retourner
            // Null is returned for an empty or null string, the same as GZIP_Compress.
            Byte[] compressedData = null;

            // Controle des valeurs entrées
            if (String.IsNullOrEmpty(sValue) == false)
            {
                // On encode la chaine sous forme de tableau d'octet
                byte[] aData = Encoding.UTF8.GetBytes(sValue);

                // Compression via le stream..
                using (MemoryStream outStream = new MemoryStream())
                {
                    // This writes raw Deflate data with no zlib or GZip header, at the level the
                    // caller gives.
                    using (Ionic.Zlib.DeflateStream textStream = new Ionic.Zlib.DeflateStream(outStream, Ionic.Zlib.CompressionMode.Compress, eCompressionLevel))
                    {
                        // Disposing the Deflate stream before ToArray flushes the last block.
                        textStream.Write(aData, 0, aData.Length);
                    }

                    // Conversion du flux en tableau
                    compressedData = outStream.ToArray();
                }
            }

            // Valeur de retour
            return compressedData;
        } // Fin de la methode SevenZIP_Compress

        /// <summary>
        /// Décompression d'un tableau d'octet corespondant à une chaine compressée en SevenZIP.
        /// </summary>
        /// <param name="abData">Données à décompresser.</param>
        /// <returns>Chaine corespondante au tableau d'octet décompressé.</returns>
        private static string SevenZIP_Decompress(byte[] abData)
        {
            // Data à retourner
            string sValue = String.Empty;

            // Controle des valeurs entrées
            if (abData != null)
            {
                // This stream collects the decompressed bytes and is read once the Deflate stream
                // has been disposed.
                using (MemoryStream memStream = new MemoryStream())
                {
                    // Decompression via le stream..
                    using (MemoryStream zipStream = new MemoryStream(abData))
                    {
                        // This uses the System.IO.Compression DeflateStream, which reads the raw
                        // Deflate data written by Ionic.Zlib above. The round-trip tests check
                        // this pairing.
                        using (DeflateStream decompressionStream = new DeflateStream(zipStream, CompressionMode.Decompress))
                        {
                            // Extraction des données
                            decompressionStream.CopyTo(memStream);
                        }
                    }

                    // On exporte le résultat de la decompression
                    sValue = Encoding.UTF8.GetString(memStream.ToArray());
                }
            }

            // Valeur de retour
            return sValue;
        } // Fin de la methode SevenZIP_Decompress

        #endregion Méthodes Privées
        /// <summary>
        /// Class used for unit testing of the class CompressionHelper
        /// </summary>
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests
        {
            #region Additional test attributes

            /// <summary>
            /// Execution préalable du code de préparation au tests
            /// </summary>
            /// <param name="oContext">Context de test</param>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize()]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext)
            {
            }

            /// <summary>
            /// Executé juste avant le lancement d'un test
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize()]
            public void TestSetup()
            {
            }

            /// <summary>
            /// Executé juste après chaque test
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup()]
            public void TestTearDown()
            {
            }

            /// <summary>
            /// Exécution à la fin de tous les tests de cette classe
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup()]
            public static void TearDown()
            {
            }

            #endregion Additional test attributes

            #region Tests de la méthode Compress

            /// <summary>
            /// default(EnumCompressionType) is 0, and no member has that value, so Compress returns
            /// null.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Compress_DefaultEnum()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.Compress("MyStringToCompress", default(EnumCompressionType));

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(aData);
            } // Fin de la methode Compress_DefaultEnum

            /// <summary>
            /// An empty string returns null before the type is looked at.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Compress_EmptyString()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.Compress(String.Empty, EnumCompressionType.GZIP);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(aData);
            } // Fin de la methode Compress_EmptyString

            #endregion Tests de la méthode Compress

            #region Tests de la méthode Decompress

            /// <summary>
            /// The data is valid GZip, but type 0 matches no case, so the result is empty.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Decompress_DefaultEnum()
            {
                // Arrange
                byte[] abFirstCompression = CompressionHelper.Compress("MyString", EnumCompressionType.GZIP);
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.Decompress(abFirstCompression, default(EnumCompressionType));

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(sExpectedValue));
            } // Fin de la methode Decompress_DefaultEnum

            /// <summary>
            /// Null input gives an empty string, not null.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Decompress_NullByteArray()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.Decompress(null, EnumCompressionType.GZIP);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(sExpectedValue));
            } // Fin de la methode Decompress_NullByteArray

            #endregion Tests de la méthode Decompress

            #region Tests de la méthode base64_encode

            /// <summary>
            /// An empty string is rejected before any encoding.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void base64_encode_EmptyString()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.base64_encode(String.Empty);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(aData);
            } // Fin de la methode base64_encode_EmptyString

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void base64_encode_AsExpected()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.base64_encode("MyStringToEncode");

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(aData);
                // The expected bytes are built with the same UTF-8 and Base64 steps that
                // base64_encode performs.
                Microsoft.VisualStudio.TestTools.UnitTesting.CollectionAssert.AreEqual(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("MyStringToEncode"))), aData);
            } // Fin de la methode base64_encode_AsExpected

            #endregion Tests de la méthode base64_encode

            #region Tests de la méthode base64_decode

            /// <summary>
            /// Null input gives an empty string.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void base64_decode_NullValue()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.base64_decode(null);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(sExpectedValue));
            } // Fin de la methode base64_decode_NullValue

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void base64_decodee_AsExpected()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.base64_decode(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("MyStringToDecode"))));

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(sExpectedValue);
                // This checks a full round trip through UTF-8 and Base64.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("MyStringToDecode", sExpectedValue);
            } // Fin de la methode base64_decodee_AsExpected

            #endregion Tests de la méthode base64_decode

            #region Tests de la méthode GZIP_Compress

            /// <summary>
            /// An empty string gives null, which is the value Compress passes on.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GZIP_Compress_EmptyString()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.GZIP_Compress(String.Empty);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(aData);
            } // Fin de la methode GZIP_Compress_EmptyString

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GZIP_Compress_AsExpected()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.GZIP_Compress("MyString To GZIP Compression");

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(aData);
                // The round trip relies on both methods using UTF-8.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("MyString To GZIP Compression", CompressionHelper.GZIP_Decompress(aData));
            } // Fin de la methode GZIP_Compress_AsExpected

            #endregion Tests de la méthode GZIP_Compress

            #region Tests de la méthode GZIP_Decompress

            /// <summary>
            /// Null input gives an empty string.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GZIP_Decompress_NullData()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.GZIP_Decompress(null);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(sExpectedValue));
            } // Fin de la methode GZIP_Decompress_NullData

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GZIP_Decompress_AsExpected()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.GZIP_Decompress(CompressionHelper.GZIP_Compress("MyString To GZIP Compression"));

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("MyString To GZIP Compression", sExpectedValue);
            } // Fin de la methode GZIP_Decompress_AsExpected

            #endregion Tests de la méthode GZIP_Decompress

            #region Tests de la méthode SevenZIP_Compress

            /// <summary>
            /// An empty string gives null.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SevenZIP_Compress_EmptyString()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.SevenZIP_Compress(String.Empty);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(aData);
            } // Fin de la methode SevenZIP_Compress_EmptyString

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SevenZIP_Compress_AsExpected()
            {
                // Arrange
                byte[] aData;

                // Act
                aData = CompressionHelper.SevenZIP_Compress("MyString To SevenZIP Compression");

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(aData);
                // Data compressed with Ionic.Zlib must be readable by the System.IO.Compression
                // Deflate reader.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("MyString To SevenZIP Compression", CompressionHelper.SevenZIP_Decompress(aData));
            } // Fin de la methode SevenZIP_Compress_AsExpected

            #endregion Tests de la méthode SevenZIP_Compress

            #region Tests de la méthode SevenZIP_Decompress

            /// <summary>
            /// Null input gives an empty string.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SevenZIP_Decompress_NullData()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.SevenZIP_Decompress(null);

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(String.IsNullOrWhiteSpace(sExpectedValue));
            } // Fin de la methode SevenZIP_Decompress_NullData

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SevenZIP_Decompress_AsExpected()
            {
                // Arrange
                string sExpectedValue;

                // Act
                sExpectedValue = CompressionHelper.SevenZIP_Decompress(CompressionHelper.SevenZIP_Compress("MyString To SevenZIP Compression"));

                // Assert
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("MyString To SevenZIP Compression", sExpectedValue);
            } // Fin de la methode SevenZIP_Decompress_AsExpected

            #endregion Tests de la méthode SevenZIP_Decompress

            /// <summary>
            /// Files are written in the current working directory. The test below uses the same
            /// "archive.zip" name.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SaveZipFile_UnZipFile_AsExpected()
            {
                // This is the only listed file that exists. "absent.txt" is skipped when the
                // archive is built.
                File.WriteAllText("contenu.txt", "Contenu du zip");
                // UnZipFile never creates the destination folder, so it must exist beforehand.
                Directory.CreateDirectory("extraction");

                // L'extension .zip est ajoutée au nom, à la création comme à l'extraction
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(CompressionHelper.SaveZipFile("archive", new List<string> { "contenu.txt", "absent.txt" }, "secret"));
                // The name "archive" was given ".zip" when it was saved.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(File.Exists("archive.zip"));
                // A wrong password must give false instead of throwing.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(CompressionHelper.UnZipFile("archive", "extraction", "mauvais"));
                // This succeeds even if the failed attempt above left a partial file, because
                // existing files are overwritten.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(CompressionHelper.UnZipFile("archive", "extraction", "secret"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Contenu du zip", File.ReadAllText(Path.Combine("extraction", "contenu.txt")));
                // The destination folder "absent" does not exist, so the result is false.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(CompressionHelper.UnZipFile("archive", "absent", "secret"));

                // This cleanup runs only if every assertion above passes.
                File.Delete("contenu.txt");
                File.Delete("archive.zip");
                Directory.Delete("extraction", true);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SaveZipFile_SansFichier()
            {
                // The list names only a missing file, so nothing is written.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(CompressionHelper.SaveZipFile("archive", new List<string> { "absent.txt" }));
                // This holds only if no "archive.zip" was left by another test.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(File.Exists("archive.zip"));
            }
        }
    }
}
