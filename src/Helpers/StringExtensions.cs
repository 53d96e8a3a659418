using EPiServer.Framework.Localization;
using EPiServer.Web;

namespace EPiServer.Cms.TinyMce.SpellChecker.Helpers
{
    /// <summary>
    /// The localization service is captured once, when the type is first used.
    /// </summary>
    public static class StringExtensions
    {
        private static readonly LocalizationService _localizationService = LocalizationService.Current;

        /// <summary>
        /// Samma som UriUtil.AddQueryString med bara kortare namn så att det går att läsa extension metoder och inte utfyllnaden av kod bakom.
        /// </summary>
        /// <param name="url">Samma som i UriUtil.AddQueryString</param>
        /// <param name="name">Samma som i UriUtil.AddQueryString</param>
        /// <param name="value">Samma som i UriUtil.AddQueryString</param>
        /// <returns>Samma som i UriUtil.AddQueryString</returns>
        public static string AddQueryString(this string url, string name, string value)
        {
            return UriUtil.AddQueryString(url, name, value);
        }

        /// <summary>
        /// Translates a resourceKey and adds optional arguments with string format.
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <param name="args"></param>
        /// <returns>Translated text</returns>
        public static string Translate(this string resourceKey, params object[] args)
        {
            // Without arguments the text is returned as is, so braces in it are never passed to
            // string.Format.
            if (args == null || args.Length == 0)
            {
                return _localizationService.GetString(resourceKey);
            }
            // The translated text is used as a format string. Placeholders must match the
            // arguments, or string.Format throws.
            return string.Format(_localizationService.GetString(resourceKey), args);
        }
    }
}
