// Stand-in for Easy Save 2's ES2Reader: hands an ES2Type the BinaryReader of the value.
using System.IO;

public sealed class ES2Reader
{
    public BinaryReader reader;

    public ES2Reader(BinaryReader reader)
    {
        this.reader = reader;
    }
}
