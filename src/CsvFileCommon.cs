namespace BoiteOutils
{
    /// <summary>
    /// Holds the delimiter and quote characters, which default to ';' and '"'.
    /// </summary>
    public abstract class CsvFileCommon
    {
        //Indexes in the array field SpecialChars
        private const int DelimiterIndex = 0;
        private const int QuoteIndex = 1;

        //Since newlines are always escaped, they don't need an index in the array field SpecialChars,
        //but they might need to be changed to something specific
        protected char[] SpecialChars = { ';', '"', '\r', '\n' };

        /// <summary>
        /// Gets and sets the character used to delimit entries
        /// </summary>
        public char Delimiter
        {
            get { return SpecialChars[DelimiterIndex]; }
            // Writes into SpecialChars, so code that scans that array sees the new delimiter; each
            // instance has its own array.
            set { SpecialChars[DelimiterIndex] = value; }
        }

        /// <summary>
        /// Gets and sets the character used to quote entries
        /// </summary>
        public char Quote
        {
            get { return SpecialChars[QuoteIndex]; }
            set { SpecialChars[QuoteIndex] = value; }
        }
    }
}
