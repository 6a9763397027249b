namespace BoiteOutils
{
    /// <summary>
    /// Possibles behaviors when encoutering an empty line.
    /// </summary>
    public enum EmptyLineBehavior
    {
        /// <summary>
        /// Empty lines are returned as records with no columns.
        /// </summary>
        NoColumns = 0,

        /// <summary>
        /// Empty lines are returned as records with a single null column.
        /// </summary>
        EmptyColumn = 1,

        /// <summary>
        /// Empty lines are skipped over as though they did not exist.
        /// </summary>
        Ignore = 2,

        /// <summary>
        /// Reading will stop if an empty line is encountered.
        /// </summary>
        EndOfFile = 3
    }
}
