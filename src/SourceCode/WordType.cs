namespace Ixleria.SourceCode;

/// <summary>
/// Tells a word of text from a run of white space, as Row sets it when splitting a line.
/// </summary>
public enum WordType
{
    Word = 0,
    Space = 1,
}
