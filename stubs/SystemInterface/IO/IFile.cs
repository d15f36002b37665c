// Stand-in for the SystemInterface package (not served here): the members of System.IO.File that the setup calls.
using System.Text;

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        string[] ReadAllLines(string path);
        string[] ReadAllLines(string path, Encoding encoding);
        void WriteAllLines(string path, string[] contents);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
    }
}
