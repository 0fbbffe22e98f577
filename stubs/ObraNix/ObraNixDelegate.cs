// Stand-in for the ObraNix helper's callback delegate (the rest of that helper is src/ObraNix/Plugin.cs).
namespace ObraNix
{
    public delegate void ObraNixDelegate();
}
