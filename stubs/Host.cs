// Stand-in for the host runtime that the library runs on, which is not on these machines:
// only the members that the library calls, doing their work with .NET's own types.
using System;

namespace Crestron.SimplSharp
{
    /// <summary>
    /// Stand-in for the host's critical section: a lock that one thread enters and leaves.
    /// </summary>
    public sealed class CCriticalSection
    {
        private readonly object _lock = new object();

        public void Enter()
        {
            System.Threading.Monitor.Enter(_lock);
        }

        public void Leave()
        {
            System.Threading.Monitor.Exit(_lock);
        }
    }

    /// <summary>
    /// Stand-in for the host's error log: writes to standard error.
    /// </summary>
    public static class ErrorLog
    {
        public static void Exception(string message, Exception ex)
        {
            Console.Error.WriteLine("{0}: {1}", message, ex);
        }
    }

    /// <summary>
    /// Stand-in for the host's start-up parameters; a program may set the flag.
    /// </summary>
    public static class InitialParametersClass
    {
        public static bool IsShowExtraEnabled { get; set; }
    }
}

namespace Crestron.SimplSharp.CrestronIO
{
    /// <summary>
    /// Stand-in for the host's file stream, over System.IO.
    /// </summary>
    public sealed class FileStream : IDisposable
    {
        private readonly System.IO.FileStream _filestream;

        internal FileStream(System.IO.FileStream fs)
        {
            _filestream = fs;
        }

        public void Dispose()
        {
            _filestream.Dispose();
        }
    }

    /// <summary>
    /// Stand-in for the host's file helpers, over System.IO.
    /// </summary>
    public static class File
    {
        public static FileStream Create(string path)
        {
            return new FileStream(System.IO.File.Create(path));
        }
    }

    /// <summary>
    /// Stand-in for the host's path handling: Windows-style paths are made usable here, and
    /// folders whose names start with '.' count as hidden.
    /// </summary>
    public static class Program0HiddenDirAndFileSystemHandling
    {
        public static void AdjustPathForMono(ref string path)
        {
            path = path.Replace('\\', '/');
        }

        public static bool IsDirHidden(string path)
        {
            string dir = System.IO.Path.GetDirectoryName(path);
            if (dir == null) return false;
            foreach (string name in dir.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (name.StartsWith(".", StringComparison.Ordinal)) return true;
            }
            return false;
        }
    }
}

// Namespaces of the host that the library's files import and use nothing from. A namespace is
// seen from another assembly only through a type in it, hence the empty internal class in each.
namespace SharpCT.IO { internal static class Placeholder { } }
namespace Crestron.SimplSharp.CrestronDataStoreV2 { internal static class Placeholder { } }
namespace SimplSharpCustomAttributeInterface15 { internal static class Placeholder { } }
