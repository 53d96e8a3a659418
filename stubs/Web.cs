// Stand-in for the CMS host: URL and file helpers that hand on to ASP.NET Core.
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.FileProviders;

namespace EPiServer.Web
{
    public static class UriUtil
    {
        public static string AddQueryString(string url, string name, string value)
        {
            return QueryHelpers.AddQueryString(url, name, value);
        }
    }
}

namespace EPiServer.Web.Hosting
{
    /// <summary>
    /// Finds relative paths under physicalPath; the virtual path root and target path are not used.
    /// </summary>
    public class MappingPhysicalFileProvider : PhysicalFileProvider
    {
        public MappingPhysicalFileProvider(string virtualPathRoot, string targetPath, string physicalPath)
            : base(physicalPath)
        {
        }
    }
}
