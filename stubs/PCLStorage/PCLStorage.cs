// Stand-in for the PCLStorage package (IFolder, IFile, CreationCollisionOption, FileAccess,
// SpecialFolder.Current.Local, FileSystem.Current.LocalStorage): real files; the local folder is the
// app's data folder, Xamarin.Essentials.FileSystem.AppDataDirectory (BILL_DATA_DIR).
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// Only two options exist in this stub, while PCLStorage also has FailIfExists and
    /// OpenIfExists.
    /// </summary>
    public enum CreationCollisionOption
    {
        GenerateUniqueName = 0,
        ReplaceExisting = 1
    }

    /// <summary>
    /// PCLStorage also has Read, which this stub lacks.
    /// </summary>
    public enum FileAccess
    {
        ReadAndWrite = 1
    }

    /// <summary>
    /// The library's IFile also has Name, DeleteAsync, RenameAsync and MoveAsync.
    /// </summary>
    public interface IFile
    {
        string Path { get; }

        Task<Stream> OpenAsync(FileAccess fileAccess);
    }

    public interface IFolder
    {
        string Path { get; }

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
    }

    public interface ISpecialFolder
    {
        IFolder Local { get; }
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public static class SpecialFolder
    {
        public static ISpecialFolder Current { get; } = new LocalSpecialFolder();

        sealed class LocalSpecialFolder : ISpecialFolder
        {
            public IFolder Local => new FileSystemFolder(Xamarin.Essentials.FileSystem.AppDataDirectory);
        }
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new LocalFileSystem();

        sealed class LocalFileSystem : IFileSystem
        {
            public IFolder LocalStorage => new FileSystemFolder(Xamarin.Essentials.FileSystem.AppDataDirectory);
        }
    }

    public class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            if (string.IsNullOrEmpty(desiredName))
                throw new ArgumentNullException(nameof(desiredName));
            Directory.CreateDirectory(Path);

            var path = System.IO.Path.Combine(Path, desiredName);
            if (option == CreationCollisionOption.GenerateUniqueName)
            {
                // "name.ext" is taken: try "name (2).ext", "name (3).ext" ... until one is free.
                var stem = System.IO.Path.GetFileNameWithoutExtension(desiredName);
                var extension = System.IO.Path.GetExtension(desiredName);
                for (var number = 2; File.Exists(path); number++)
                    path = System.IO.Path.Combine(Path, $"{stem} ({number}){extension}");
            }
            File.Create(path).Dispose();
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }
    }

    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            return Task.FromResult<Stream>(new FileStream(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
        }
    }
}
