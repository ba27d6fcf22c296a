// Stand-in for Unity's Application, Debug, PlayerPrefs, Resources and audio. There is no device here:
// Debug.Log and Application.OpenURL print, AudioSource.Play prints the clip it would play, PlayerPrefs
// are kept in a file under persistentDataPath, and Resources are read from the folder beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

public static class Application
{
    private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityGame");

    /// <summary>
    /// The folder kept between runs; the host may point it elsewhere.
    /// </summary>
    public static string persistentDataPath
    {
        get
        {
            Directory.CreateDirectory(dataPath);
            return dataPath;
        }
        set => dataPath = value;
    }

    public static string bundleIdentifier => "com.example.game";
    public static RuntimePlatform platform => OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
        : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
    public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
    public static bool HasKey(string key) => Load().ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) => Load().TryGetValue(key, out int value) ? value : defaultValue;

    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
    }

    private static Dictionary<string, int> Load()
    {
        return !File.Exists(FilePath) ? new Dictionary<string, int>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
    }
}

public static class Resources
{
    /// <summary>
    /// Finds path (without extension) in the Resources folder copied beside the build; null when missing.
    /// This project keeps only sounds there.
    /// </summary>
    public static Object Load(string path)
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, Path.GetFileName(path) + ".*").Any();
        return found ? new AudioClip { name = Path.GetFileName(path) } : null;
    }
}

public sealed class AudioClip : Object
{
}

public sealed class AudioSource : Component
{
    public AudioClip clip { get; set; }

    public void Play()
    {
        if (clip != null)
        {
            Console.WriteLine("AudioSource plays " + clip.name);
        }
    }
}
