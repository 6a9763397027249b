namespace BoiteOutils.Compression
{
    /// <summary>
    /// Type de compression de donnée
    /// </summary>
    public enum EnumCompressionType
    {
        /// <summary>
        /// Values start at 1, so the default 0 matches no case in Compress or Decompress.
        /// </summary>
        GZIP = 1,
        Base64 = 2,
        SevenZIP = 3
    }
}
