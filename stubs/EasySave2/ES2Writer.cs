// Stand-in for Easy Save 2's ES2Writer: hands an ES2Type the BinaryWriter of the value.
using System.IO;

public sealed class ES2Writer
{
    public BinaryWriter writer;

    public ES2Writer(BinaryWriter writer)
    {
        this.writer = writer;
    }
}
