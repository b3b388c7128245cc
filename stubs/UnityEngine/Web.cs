// Stand-in for Unity's data and device access: WWW (file:// read at once, http:// a real GET),
// Resources.Load of text assets, Application paths and network state, PlayerPrefs, SerializeField.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
        public string text { get; } = "";
        public string error { get; }
        public bool isDone => true;
        public override bool keepWaiting => false;

        /// <summary>
        /// The whole request runs inside the constructor, blocking for up to the three-second
        /// timeout, so isDone is true at once; Unity's WWW downloads in the background and is
        /// yielded on until done.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                {
                    string path = url.Substring(5).TrimStart('/');
                    if (!OperatingSystem.IsWindows()) path = "/" + path;
                    if (File.Exists(path)) text = File.ReadAllText(path);
                    else error = "Couldn't open file " + path;
                }
                else
                {
                    var response = http.GetAsync(url).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        // Reads Resources/<name>.json (or .txt) beside the running app; null if absent.
        public static T Load<T>(string path) where T : Object
        {
            string file = new[] { ".json", ".txt", "" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
            // Any type other than TextAsset gives null here even when the file exists, where Unity
            // loads the asset of the asked type.
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string data = Path.Combine(Path.GetTempPath(), "unity-persistent");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(data); return data; }
            set => data = value;
        }
        public static NetworkReachability internetReachability
        {
            get
            {
                var up = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback).ToList();
                if (up.Count == 0) return NetworkReachability.NotReachable;
                return up.All(n => n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2 || n.NetworkInterfaceType == NetworkInterfaceType.Ppp)
                    ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void DeleteAll() => prefs.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
