// Stand-in for FMOD Studio: starting an event plays nothing and records its path.
namespace FMOD.Studio
{
    public struct EventInstance
    {
        public static readonly System.Collections.Generic.List<string> Started = new();
        internal string path;
        public void start() => Started.Add(path);
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        public static FMOD.Studio.EventInstance CreateInstance(string path) => new() { path = path };
    }
}
