// Stand-in for the handheld's audio SDK, its device chooser (StandardForms) and its exception
// types: one standard device that plays nothing, but reports a missing wave file.
using System;
using System.IO;

namespace Symbol.Audio
{
    public enum AudioType
    {
        Standard,
        Simulated
    }

    public class Device
    {
        private static readonly Device[] _available = { new Device(AudioType.Standard) };
        private readonly AudioType _audioType;

        private Device(AudioType audioType)
        {
            _audioType = audioType;
        }

        public AudioType AudioType { get { return _audioType; } }

        public static Device[] AvailableDevices { get { return _available; } }
    }

    public abstract class Controller : IDisposable
    {
        public const string Title = "Audio";

        protected Controller(Device device)
        {
        }

        /// <summary>Plays nothing; throws FileNotFoundException when the file is not there.</summary>
        public void PlayWaveFile(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");
            string unixPath = path.Replace('\\', '/');
            if (!File.Exists(path) && !File.Exists(unixPath))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
        }

        public void Dispose()
        {
        }
    }

    public class StandardAudio : Controller
    {
        public StandardAudio(Device device) : base(device)
        {
        }
    }

    public class SimulatedAudio : Controller
    {
        public SimulatedAudio(Device device) : base(device)
        {
        }
    }
}

namespace Symbol.StandardForms
{
    public static class SelectDevice
    {
        /// <summary>Shows nothing: the first device, or null when there is none.</summary>
        public static object Select(string title, object[] devices)
        {
            return (devices != null && devices.Length > 0) ? devices[0] : null;
        }
    }
}

namespace Symbol.Exceptions
{
    public class InvalidDataTypeException : Exception
    {
        public InvalidDataTypeException(string message) : base(message)
        {
        }
    }
}
