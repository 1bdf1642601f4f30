// Stands in for Xamarin.Essentials (the device API; the served netstandard build throws for all of it).
// Preferences and SecureStorage are kept in memory, FileSystem folders live under the temp folder,
// MainThread runs on the Forms dispatcher, Launcher and Email record what was opened in public lists,
// AppInfo and DeviceInfo are plain settable values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message = null) : base(message)
        {
        }
    }

    /// <summary>
    /// The library's Get, Set, ContainsKey, Remove and Clear also take a sharedName to pick a
    /// separate store; this stub has only the one shared dictionary and no such overloads.
    /// </summary>
    public static class Preferences
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Read<T>(string key, T defaultValue)
        {
            lock (values)
            {
                return values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
            }
        }

        static void Write(string key, object value)
        {
            lock (values)
            {
                // As on the device, setting null removes the key.
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);
        public static long Get(string key, long defaultValue) => Read(key, defaultValue);
        public static double Get(string key, double defaultValue) => Read(key, defaultValue);
        public static float Get(string key, float defaultValue) => Read(key, defaultValue);
        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value);
        public static void Set(string key, long value) => Write(key, value);
        public static void Set(string key, double value) => Write(key, value);
        public static void Set(string key, float value) => Write(key, value);
        public static void Set(string key, DateTime value) => Write(key, value);

        public static bool ContainsKey(string key)
        {
            lock (values)
            {
                return values.ContainsKey(key);
            }
        }

        public static void Remove(string key)
        {
            lock (values)
            {
                values.Remove(key);
            }
        }

        public static void Clear()
        {
            lock (values)
            {
                values.Clear();
            }
        }
    }

    public static class SecureStorage
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key)
        {
            lock (values)
            {
                return Task.FromResult(values.TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            lock (values)
            {
                values[key] = value;
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (values)
            {
                return values.Remove(key);
            }
        }

        public static void RemoveAll()
        {
            lock (values)
            {
                values.Clear();
            }
        }
    }

    public static class FileSystem
    {
        /// <summary>
        /// Each call creates the folder under the temp path if it is missing. The device folders
        /// belong to the app sandbox instead, and this stub has no OpenAppPackageFileAsync.
        /// </summary>
        static string Folder(string name)
        {
            var path = Path.Combine(Path.GetTempPath(), AppInfo.PackageName, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string CacheDirectory => Folder("cache");

        public static string AppDataDirectory => Folder("files");
    }

    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);

        public static Task InvokeOnMainThreadAsync(Action action) => Device.InvokeOnMainThreadAsync(action);

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Device.InvokeOnMainThreadAsync(func);

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => Device.InvokeOnMainThreadAsync(funcTask);

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => Device.InvokeOnMainThreadAsync(funcTask);
    }

    public static class Launcher
    {
        /// <summary>Every address opened, in order.</summary>
        public static List<Uri> Opened { get; } = new List<Uri>();

        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(new Uri(uri));

        /// <summary>
        /// Any absolute address counts as openable here; on a device the answer depends on whether
        /// an installed app handles the address's scheme.
        /// </summary>
        public static Task<bool> CanOpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            return Task.FromResult(uri.IsAbsoluteUri);
        }

        // A malformed address throws UriFormatException from the Uri constructor, as on the device.
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (!uri.IsAbsoluteUri)
                throw new ArgumentException("The address must be absolute.", nameof(uri));
            lock (Opened)
            {
                Opened.Add(uri);
            }
            return Task.CompletedTask;
        }

        public static async Task<bool> TryOpenAsync(string uri) => await TryOpenAsync(new Uri(uri));

        public static async Task<bool> TryOpenAsync(Uri uri)
        {
            if (!await CanOpenAsync(uri))
                return false;
            await OpenAsync(uri);
            return true;
        }
    }

    public enum EmailBodyFormat
    {
        PlainText,
        Html
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> Cc { get; set; } = new List<string>();
        public List<string> Bcc { get; set; } = new List<string>();
    }

    public static class Email
    {
        /// <summary>Every message handed to the mail app, in order.</summary>
        public static List<EmailMessage> Composed { get; } = new List<EmailMessage>();

        /// <summary>
        /// Nothing opens here, and the call never fails; on a device Essentials throws
        /// FeatureNotSupportedException when no mail app is available.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            lock (Composed)
            {
                Composed.Add(message ?? new EmailMessage());
            }
            return Task.CompletedTask;
        }
    }

    public static class AppInfo
    {
        public static string PackageName { get; set; } = "com.drarolix.app";
        public static string Name { get; set; } = "drarolix";
        public static string VersionString { get; set; } = "1.0.0";
        public static string BuildString { get; set; } = "1";
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public static DevicePlatform Create(string name) => new DevicePlatform(name);

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string name;

        DeviceIdiom(string name) => this.name = name;

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");
        public static DeviceIdiom Unknown { get; } = new DeviceIdiom("Unknown");

        public static DeviceIdiom Create(string name) => new DeviceIdiom(name);

        public bool Equals(DeviceIdiom other) => name == other.name;
        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? string.Empty;
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }

    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;
        public static string Model { get; set; } = "Generic Phone";
        public static string Manufacturer { get; set; } = "Generic";
        public static string Name { get; set; } = "Phone";
        public static string VersionString { get; set; } = "11.0";
        public static Version Version => Version.TryParse(VersionString, out var v) ? v : new Version(0, 0);
        public static DeviceIdiom Idiom { get; set; } = DeviceIdiom.Phone;
        public static DeviceType DeviceType { get; set; } = DeviceType.Virtual;
    }
}
