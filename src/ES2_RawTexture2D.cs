using UnityEngine;

/// <summary>
/// Easy Save type that stores a Texture2D as raw pixel data followed by its sampling settings.
/// </summary>
public sealed class ES2_RawTexture2D : ES2Type
{
    public ES2_RawTexture2D() : base(typeof(Texture2D))
    {
        key = 17; // This is a unique int associated with this type. Remember one type = one key, two can not have the same key.
    }

    public override void Write(object data, ES2Writer writer)
    {
        Texture2D texture = (Texture2D)data;

        // Read treats this first byte as the count of fields that follow, so it must match the
        // number of fields written below.
        writer.writer.Write((byte)6);		// Always start with identifier byte!

        // Raw data only matches a texture of the same size and format, so width and height go
        // first; the format is not stored.
        byte[] bytes = texture.GetRawTextureData();
        writer.writer.Write(texture.width);
        writer.writer.Write(texture.height);
        writer.writer.Write(bytes.Length);
        writer.writer.Write(bytes);

        // Write any texture variables that have to be saved
        writer.writer.Write((int)texture.filterMode);
        writer.writer.Write(texture.anisoLevel);
        writer.writer.Write((int)texture.wrapMode);
        writer.writer.Write(texture.mipMapBias);
    }

    public override object Read(ES2Reader reader)
    {
        // Starts at 0x0; Read sizes it to the saved width and height before loading the raw data.
        Texture2D texture = new Texture2D(0, 0); // Finally return this new created object with the properties that were saved above
        Read(reader, texture);
        return texture;
    }

    public override void Read(ES2Reader reader, object obj)
    {
        Texture2D texture = (Texture2D)obj;
        byte totalBytes = reader.reader.ReadByte();

        // Fields are read in the order written; a count lower than five leaves the rest at the
        // texture's defaults.
        for (int i = 0; i < totalBytes; i++)
        {
            switch (i)
            {
                case 0:     // Depending on what order you saved your variables in order of importance - load the variables first
                    // Width and height, a length prefix, then that many bytes; Apply uploads them
                    // so the texture can be drawn.
                    texture.Reinitialize(reader.reader.ReadInt32(), reader.reader.ReadInt32());
                    texture.LoadRawTextureData(reader.reader.ReadBytes(reader.reader.ReadInt32()));
                    texture.Apply();
                    break;
                case 1:
                    texture.filterMode = (FilterMode)reader.reader.ReadInt32();
                    break;
                case 2:
                    texture.anisoLevel = reader.reader.ReadInt32();
                    break;
                case 3:
                    texture.wrapMode = (TextureWrapMode)reader.reader.ReadInt32();
                    break;
                case 4:
                    texture.mipMapBias = reader.reader.ReadSingle();
                    break;
                default: return;        // New variables saved since the game was released, just return and use the object's defaults.
            }
        }
    }
}
