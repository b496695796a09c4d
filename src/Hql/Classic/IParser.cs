namespace DB.Hql.Classic
{
    /// <summary>
    /// The parser interface.
    /// </summary>
    public interface IParser
    {
        /// <summary>
        /// Append the given token to the list of tokens.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="q"></param>
        void Token(string token, QueryTranslator q);
        /// <summary>
        /// Start the parser.
        /// </summary>
        /// <param name="q"></param>
        void Start(QueryTranslator q);
        /// <summary>
        /// End the parser and filter the token list.
        /// </summary>
        /// <param name="q"></param>
        void End(QueryTranslator q);
    }
}
