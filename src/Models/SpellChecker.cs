using System.Collections.Generic;
using EPiServer.Cms.TinyMce.SpellChecker.Helpers;
using Newtonsoft.Json;

namespace EPiServer.Cms.TinyMce.SpellChecker.Models
{
    /// <summary>
    /// Property names must match the posted form fields "method", "text" and "lang" for model
    /// binding.
    /// </summary>
    public class SpellCheckerRequest
    {
        public string Method { get; set; }
        public string Text { get; set; }
        public string Lang { get; set; }
    }

    /// <summary>
    /// Response of a SpellCheck request where Words is misspelled words and the suggestions for them.
    /// </summary>
    public class SpellCheckerSuccessResponse
    {
        /// <summary>
        /// The key "words" is the JSON name the client reads, so it must not change.
        /// </summary>
        [JsonProperty(Constants.WordPropertyJsonFormat)]
        public IDictionary<string, IEnumerable<string>> Words { get; set; }
    }

    /// <summary>
    /// Response of a failing SpellCheck request where the Error is the error message.
    /// </summary>
    public class SpellCheckerErrorResponse
    {
        /// <summary>
        /// The key "error" is the JSON name the client reads, so it must not change.
        /// </summary>
        [JsonProperty(Constants.ErrorPropertyJsonFormat)]
        public string Error { get; set; }
    }
}
