using System.Collections.Generic;

namespace EPiServer.Cms.TinyMce.SpellChecker.Services
{
    /// <summary>
    /// Handles spell checking of words.
    /// </summary>
    public interface ISpellCheckerDictionary
    {
        /// <summary>
        /// Spell checks a word.
        /// </summary>
        /// <param name="word">Word to be spell checked.</param>
        /// <param name="language">Language to use.</param>
        /// <returns>True if the word is spelled correctly.</returns>
        bool Spell(string word, string language);

        /// <summary>
        /// Generates suggestions of a misspelled word.
        /// </summary>
        /// <param name="word">Word to suggestions are required.</param>
        /// <param name="language">Language to use.</param>
        /// <returns>List of suggestions.</returns>
        IEnumerable<string> Suggest(string word, string language);
    }
}
