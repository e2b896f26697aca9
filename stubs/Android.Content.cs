// Stand-in for the Android platform (Android.Content): contexts, intents and the app's resources,
// read from the Resources and Properties folders copied beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000 }

    public class Context
    {
        public Resources Resources => Resources.System;
        public string PackageName => Resources.Package;
    }

    public class Intent
    {
        public Intent(Context packageContext, Type type) { Type = type; }

        internal Type Type { get; }

        public Intent SetFlags(ActivityFlags flags) => this;
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>The Resource class of Resource.designer.cs, whose nested classes (String, Raw, ...) hold the ids.</summary>
        static readonly Type Ids = typeof(Resources).Assembly.GetType(
            typeof(Resources).Assembly.GetCustomAttribute<ResourceDesignerAttribute>().FullName);

        internal static readonly string Package = (string)XDocument.Load(
            Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root.Attribute("package");

        Dictionary<string, string> _strings;

        public static Resources System { get; } = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920 };

        public string GetString(int id)
        {
            _strings ??= Directory.GetFiles(Path.Combine(Folder, "values"), "*.xml")
                .SelectMany(file => XDocument.Load(file).Root.Elements("string"))
                .ToDictionary(s => (string)s.Attribute("name"), s => s.Value);
            return _strings[NameOf("String", id)];
        }

        /// <summary>The id of a resource by its name and type ("raw", "string"), 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            var field = defPackage == Package
                ? Ids.GetNestedType(char.ToUpperInvariant(defType[0]) + defType.Substring(1))?.GetField(name)
                : null;
            return field == null ? 0 : (int)field.GetRawConstantValue();
        }

        public Stream OpenRawResource(int id) =>
            File.OpenRead(Directory.GetFiles(Path.Combine(Folder, "raw"), NameOf("Raw", id) + ".*").Single());

        static string NameOf(string type, int id) =>
            Ids.GetNestedType(type).GetFields().Single(f => (int)f.GetRawConstantValue() == id).Name;
    }
}
