// Stand-in for Easy Save 2's ES2Data: the tags of one file, read by ES2.LoadAll.
using System.Collections.Generic;
using System.IO;

public class ES2Data
{
    internal Dictionary<string, byte[]> _tags = new Dictionary<string, byte[]>();

    public bool TagExists(string tag)
    {
        return _tags.ContainsKey(tag);
    }

    public T Load<T>(string tag)
    {
        BinaryReader reader = new BinaryReader(new MemoryStream(_tags[tag]));
        object value;
        if (typeof(T) == typeof(int)) value = reader.ReadInt32();
        else if (typeof(T) == typeof(float)) value = reader.ReadSingle();
        else if (typeof(T) == typeof(double)) value = reader.ReadDouble();
        else if (typeof(T) == typeof(bool)) value = reader.ReadBoolean();
        else if (typeof(T) == typeof(string)) value = reader.ReadString();
        else value = ES2Type.Find(typeof(T)).Read(new ES2Reader(reader));
        return (T)value;
    }
}
