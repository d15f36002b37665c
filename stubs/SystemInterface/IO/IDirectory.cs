// Stand-in for the SystemInterface package (not served here): the members of System.IO.Directory that the setup calls.
namespace SystemInterface.IO
{
    public interface IDirectory
    {
        void CreateDirectory(string path);
        void Delete(string path);
    }
}
