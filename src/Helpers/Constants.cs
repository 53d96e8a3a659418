namespace EPiServer.Cms.TinyMce.SpellChecker.Helpers
{
    /// <summary>
    /// All constants used.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Pattern used to register word matches. Ignores characters defined as special characters or whitespace plus custom characters such as symbols § and ×.
        /// </summary>
        public const string WordcharPattern = "[^\\s!\"#$%&()*+,-./:;<=>?@[\\]^_{|}`§©«®±¶·¸»¼½¾¿×÷¤”“„\u00A0\u2002\u2003\u2009]+";

        /// <summary>
        /// JSON Format of a collection of words.
        /// </summary>
        public const string WordPropertyJsonFormat = "words";

        /// <summary>
        /// JSON Format for an error message.
        /// </summary>
        public const string ErrorPropertyJsonFormat = "error";
    }
}
