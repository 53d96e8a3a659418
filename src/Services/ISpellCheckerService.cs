using System.Collections.Generic;
using EPiServer.Cms.TinyMce.SpellChecker.Models;

namespace EPiServer.Cms.TinyMce.SpellChecker.Services
{
    /// <summary>
    /// Provides functionality for performing spellcheck of text and generating suggestions.
    /// </summary>
    public interface ISpellCheckerService
    {
        /// <summary>
        /// Parses a query string request to a SpellChecker request.
        /// </summary>
        /// <param name="request">Query string request.</param>
        /// <returns>Deserialized SpellCheckerRequest.</returns>
        SpellCheckerRequest ParseSpellCheckerRequest(string request);

        /// <summary>
        /// Gathers suggestions at a word-level. Returns all misspelled words with a list of suggestions to each word.
        /// </summary>
        /// <param name="paragraph">Any kind of text that can be spell-checked.</param>
        /// <param name="selectedLanguage">Language to use spell check with.</param>
        /// <returns>Dictionary with misspelled word as key and it's suggestions as the value.</returns>
        IDictionary<string, IEnumerable<string>> GetSuggestions(string paragraph, string selectedLanguage);


    }
}
