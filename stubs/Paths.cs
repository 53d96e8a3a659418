// Stand-in for the CMS host: a module's URL paths are /EPiServer/<assembly name>/ followed by the
// virtual path.
using System;

namespace EPiServer.Shell
{
    public static class Paths
    {
        public static string ToResource(Type moduleType, string moduleRelativeResourcePath)
        {
            return "/EPiServer/" + moduleType.Assembly.GetName().Name + "/" + moduleRelativeResourcePath;
        }

        public static string ToClientResource(Type moduleType, string moduleRelativeResourcePath)
        {
            return ToResource(moduleType, moduleRelativeResourcePath);
        }
    }
}
