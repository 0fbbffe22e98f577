/*
 * Saves a 2×1 texture through ES2 under a tagged path, loads it back, and checks that the raw
 * pixel bytes, size, filter, aniso, wrap and mip-bias settings all survive.
 */
using UnityEngine;
using Xunit;

public class SaveTypeTests
{
    [Fact]
    public void RawTextureComesBackWithPixelsAndSettings()
    {
        Fresh.Start("Intro");
        Texture2D texture = new Texture2D(2, 1);
        texture.LoadRawTextureData(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        texture.filterMode = FilterMode.Point;
        texture.anisoLevel = 4;
        texture.wrapMode = TextureWrapMode.Clamp;
        texture.mipMapBias = 0.5f;

        // Saving and loading use the same file-and-tag path, so the load reads back this entry.
        ES2.Save(texture, "Art.txt?tag=Icon");
        Texture2D loaded = ES2.Load<Texture2D>("Art.txt?tag=Icon");

        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, loaded.GetRawTextureData());
        Assert.Equal(2, loaded.width);
        Assert.Equal(1, loaded.height);
        Assert.Equal(FilterMode.Point, loaded.filterMode);
        Assert.Equal(4, loaded.anisoLevel);
        Assert.Equal(TextureWrapMode.Clamp, loaded.wrapMode);
        Assert.Equal(0.5f, loaded.mipMapBias);
    }
}
