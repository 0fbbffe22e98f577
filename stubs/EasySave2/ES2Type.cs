// Stand-in for Easy Save 2's ES2Type: writes and reads one value type; subclasses are found by reflection.
using System;
using System.Reflection;

public abstract class ES2Type
{
    public byte key;
    public Type type;

    public ES2Type(Type type)
    {
        this.type = type;
    }

    public abstract void Write(object data, ES2Writer writer);
    public abstract object Read(ES2Reader reader);
    public abstract void Read(ES2Reader reader, object c);

    /// <summary>
    /// The ES2Type subclass, in any loaded assembly, that serves the given type.
    /// </summary>
    internal static ES2Type Find(Type t)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            foreach (Type sub in assembly.GetTypes())
            {
                if (sub.IsSubclassOf(typeof(ES2Type)) && !sub.IsAbstract)
                {
                    ES2Type es2Type = (ES2Type)Activator.CreateInstance(sub);
                    if (es2Type.type == t)
                    {
                        return es2Type;
                    }
                }
            }
        }
        throw new NotSupportedException("ES2 has no type for " + t);
    }
}
