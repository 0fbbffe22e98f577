// Stand-in for the clipboard plug-in's IBoard interface (src's EditorBoard implements it).
public interface IBoard
{
    void SetText(string str);
    string GetText();
}
