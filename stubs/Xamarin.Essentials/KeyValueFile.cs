// Part of the Xamarin.Essentials stand-in: the file store behind Preferences and SecureStorage,
// one JSON object of string keys and string values in FileSystem.AppDataDirectory.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    internal sealed class KeyValueFile
    {
        readonly string _fileName;
        readonly bool _ownerOnly;
        readonly object _gate = new object();

        public KeyValueFile(string fileName, bool ownerOnly)
        {
            _fileName = fileName;
            _ownerOnly = ownerOnly;
        }

        string FilePath => Path.Combine(FileSystem.AppDataDirectory, _fileName);

        public bool TryGet(string key, out string value)
        {
            lock (_gate)
                return Read().TryGetValue(key, out value);
        }

        public void Set(string key, string value)
        {
            lock (_gate)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
        }

        public bool Remove(string key)
        {
            lock (_gate)
            {
                var values = Read();
                var removed = values.Remove(key);
                if (removed)
                    Write(values);
                return removed;
            }
        }

        public void Clear()
        {
            lock (_gate)
                Write(new Dictionary<string, string>());
        }

        Dictionary<string, string> Read()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        void Write(Dictionary<string, string> values)
        {
            var path = FilePath;
            var temporary = path + ".tmp";
            File.WriteAllText(temporary, JsonSerializer.Serialize(values));
            if (_ownerOnly && !System.OperatingSystem.IsWindows())
                File.SetUnixFileMode(temporary, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            File.Move(temporary, path, true);
        }
    }
}
