// Stand-in for the SystemInterface package (not served here): path helpers.
using System.IO;

namespace SystemInterface.IO
{
    public static class PathSafe
    {
        public static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}
