// Stand-in for the SystemWrapper package (not served here): IFile over System.IO.File.
using System.IO;
using System.Text;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    public class FileWrap : IFile
    {
        public bool Exists(string path) => File.Exists(path);

        public string[] ReadAllLines(string path) => File.ReadAllLines(path);

        public string[] ReadAllLines(string path, Encoding encoding) => File.ReadAllLines(path, encoding);

        public void WriteAllLines(string path, string[] contents) => File.WriteAllLines(path, contents);

        public void Copy(string sourceFileName, string destFileName, bool overwrite) => File.Copy(sourceFileName, destFileName, overwrite);
    }
}
