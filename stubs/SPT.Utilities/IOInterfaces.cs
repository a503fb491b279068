// Stand-in for the host library SPT.Utilities (SPT.Utilities.IO, see README): file-system and environment access the host hands in.
using System;

namespace SPT.Utilities.IO
{
    public interface IDirectoryUtils
    {
        bool Exists(string path);

        void CreateDirectory(string path);
    }

    public interface IEnvironment
    {
        string GetFolderPath(Environment.SpecialFolder folder);
    }
}
