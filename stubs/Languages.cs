// Stand-in for the CMS host: the site's enabled languages, as the host gives them, and the
// current UI culture.
using System.Collections.Generic;
using System.Globalization;

namespace EPiServer.DataAbstraction
{
    public class LanguageBranch
    {
        public string LanguageID { get; set; }
        public string Name { get; set; }
    }

    public interface ILanguageBranchRepository
    {
        IList<LanguageBranch> ListEnabled();
    }

    public class LanguageBranchRepository : ILanguageBranchRepository
    {
        private readonly IList<LanguageBranch> _enabled;

        public LanguageBranchRepository(IList<LanguageBranch> enabled)
        {
            _enabled = enabled ?? new List<LanguageBranch>();
        }

        public IList<LanguageBranch> ListEnabled()
        {
            return _enabled;
        }
    }
}

namespace EPiServer.Globalization
{
    public static class ContentLanguage
    {
        public static CultureInfo PreferredCulture
        {
            // Reads the UI culture, unlike the CMS, where this is the content language of the
            // request.
            get { return CultureInfo.CurrentUICulture; }
        }
    }
}
