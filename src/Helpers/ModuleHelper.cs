/*
 * Maps paths to URLs inside the shell module containing this assembly, with ModuleHelper as the
 * anchor type; MyModulePath gives the module root.
 */
using EPiServer.Shell;

namespace EPiServer.Cms.TinyMce.SpellChecker.Helpers
{
    public static class ModuleHelper
    {
        public static string MyModulePath
        {
            get
            {
                return Paths.ToResource(typeof(ModuleHelper), string.Empty);
            }
        }

        public static string ToClientResource(string virtualPath)
        {
            return Paths.ToClientResource(typeof(ModuleHelper), virtualPath);
        }

        public static string ToResource(string virtualPath)
        {
            return Paths.ToResource(typeof(ModuleHelper), virtualPath);
        }
    }
}
