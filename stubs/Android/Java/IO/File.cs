// Stand-in for the Android host (Java.IO: File, streams, FileDescriptor): written from this app's calls.
using System.IO;

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            Path = pathname;
        }

        public File(string parent, string child)
        {
            Path = System.IO.Path.Combine(parent, child);
        }

        public File(File parent, string child)
        {
            Path = System.IO.Path.Combine(parent.Path, child);
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public string Name => System.IO.Path.GetFileName(Path);

        /// <summary>
        /// Taken from the absolute path, so a bare name such as "a" gets the working directory;
        /// Java gives null.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);

        public File ParentFile => Parent == null ? null : new File(Parent);

        public bool IsDirectory => Directory.Exists(Path);

        public bool IsFile => System.IO.File.Exists(Path);

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        public bool Mkdirs()
        {
            if (Directory.Exists(Path))
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (Directory.Exists(Path) && Directory.GetFileSystemEntries(Path).Length == 0)
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public long Length()
        {
            return System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0;
        }

        public bool CreateNewFile()
        {
            if (Exists())
            {
                return false;
            }
            System.IO.File.Create(Path).Dispose();
            return true;
        }

        public File[] ListFiles()
        {
            if (!Directory.Exists(Path))
            {
                return null;
            }
            string[] entries = Directory.GetFileSystemEntries(Path);
            File[] files = new File[entries.Length];
            for (int i = 0; i < entries.Length; i++)
            {
                files[i] = new File(entries[i]);
            }
            return files;
        }

        /// <summary>
        /// Any prefix is taken here; Java throws for one shorter than three characters.
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            string folder = directory?.Path ?? System.IO.Path.GetTempPath();
            Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, prefix + System.DateTime.Now.Ticks + (suffix ?? ".tmp"));
            System.IO.File.Create(path).Dispose();
            return new File(path);
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public partial class FileDescriptor : Java.Lang.Object
    {
        internal FileDescriptor(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; }
    }

    public partial class InputStream : Java.Lang.Object
    {
        protected Stream stream;

        protected InputStream()
        {
        }

        public InputStream(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// An empty buffer gives -1 here; Java returns 0 for it.
        /// </summary>
        public virtual int Read(byte[] b)
        {
            int read = stream.Read(b, 0, b.Length);
            return read == 0 ? -1 : read;
        }

        public virtual void Close()
        {
            stream?.Dispose();
        }
    }

    public partial class OutputStream : Java.Lang.Object
    {
        protected Stream stream;

        protected OutputStream()
        {
        }

        public OutputStream(Stream stream)
        {
            this.stream = stream;
        }

        public virtual void Write(byte[] b, int off, int len)
        {
            stream.Write(b, off, len);
        }

        public virtual void Flush()
        {
            stream.Flush();
        }

        public virtual void Close()
        {
            stream?.Dispose();
        }
    }

    public partial class FileInputStream : InputStream
    {
        public FileInputStream(string name)
        {
            // As on the phone, an open file takes no lock (.NET on Linux would take one).
            stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
        }

        public FileInputStream(File file) : this(file.Path)
        {
        }

        public FileDescriptor FD => new FileDescriptor(stream);
    }

    public partial class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name)
        {
            stream = new System.IO.FileStream(name, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete);
        }

        public FileOutputStream(File file) : this(file.Path)
        {
        }

        public FileDescriptor FD => new FileDescriptor(stream);
    }
}
