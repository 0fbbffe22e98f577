// Stand-in for Easy Save 2's ES2: tagged values in files under Application.persistentDataPath.
using System.IO;
using UnityEngine;

public static class ES2
{
    public static void Save<T>(T param, string identifier)
    {
        string file = FileName(identifier);
        ES2Data data = LoadAll(file);
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        object value = param;
        if (value is int) writer.Write((int)value);
        else if (value is float) writer.Write((float)value);
        else if (value is double) writer.Write((double)value);
        else if (value is bool) writer.Write((bool)value);
        else if (value is string) writer.Write((string)value);
        else ES2Type.Find(typeof(T)).Write(value, new ES2Writer(writer));
        // An identifier without "?tag=" gives a null tag, so the dictionary throws here, unlike
        // Easy Save 2, which saves the value as the file's whole contents.
        data._tags[TagName(identifier)] = stream.ToArray();
        Write(file, data);
    }

    public static T Load<T>(string identifier)
    {
        // A tagless identifier throws here too, where Easy Save 2 reads the value saved as the
        // whole file.
        return LoadAll(FileName(identifier)).Load<T>(TagName(identifier));
    }

    /// <summary>
    /// A plain file name asks for the file, "File.txt?tag=Name" for one tag in it.
    /// </summary>
    public static bool Exists(string identifier)
    {
        string tag = TagName(identifier);
        if (tag == null)
        {
            return File.Exists(PathOf(identifier));
        }
        return LoadAll(FileName(identifier)).TagExists(tag);
    }

    public static void Delete(string identifier)
    {
        string file = FileName(identifier);
        string tag = TagName(identifier);
        if (tag == null)
        {
            File.Delete(PathOf(file));
            return;
        }
        ES2Data data = LoadAll(file);
        data._tags.Remove(tag);
        Write(file, data);
    }

    /// <summary>
    /// Every tag of the file; a missing file gives no tags.
    /// </summary>
    public static ES2Data LoadAll(string path)
    {
        ES2Data data = new ES2Data();
        if (File.Exists(PathOf(path)))
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(PathOf(path))))
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    string tag = reader.ReadString();
                    data._tags[tag] = reader.ReadBytes(reader.ReadInt32());
                }
            }
        }
        return data;
    }

    public static void SaveRaw(string param, string identifier)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(PathOf(identifier), param);
    }

    public static byte[] LoadRaw(string identifier)
    {
        return File.ReadAllBytes(PathOf(identifier));
    }

    static void Write(string file, ES2Data data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        using (BinaryWriter writer = new BinaryWriter(File.Create(PathOf(file))))
        {
            foreach (var pair in data._tags)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value.Length);
                writer.Write(pair.Value);
            }
        }
    }

    static string FileName(string identifier)
    {
        int i = identifier.IndexOf("?tag=");
        return i < 0 ? identifier : identifier.Substring(0, i);
    }

    static string TagName(string identifier)
    {
        int i = identifier.IndexOf("?tag=");
        return i < 0 ? null : identifier.Substring(i + 5);
    }

    static string PathOf(string file)
    {
        return Path.Combine(Application.persistentDataPath, file);
    }
}
