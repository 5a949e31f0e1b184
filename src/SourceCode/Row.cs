namespace Ixleria.SourceCode;

/// <summary>
/// One line of text split into words wherever white space starts or ends, so that the words'
/// Text, joined, is the line again; UrlLink.Format relies on that for its offsets.
/// </summary>
public sealed class Row
{
    internal WordList words = new WordList();

    public Row(string text)
    {
        Text = text;
        for (int start = 0, end; start < text.Length; start = end)
        {
            bool space = char.IsWhiteSpace(text[start]);
            for (end = start + 1; end < text.Length && char.IsWhiteSpace(text[end]) == space; end++) { }
            words.Add(new Word { Text = text.Substring(start, end - start), Row = this, Type = space ? WordType.Space : WordType.Word });
        }
    }

    public string Text { get; private set; }
}
