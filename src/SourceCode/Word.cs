using System.Drawing;

namespace Ixleria.SourceCode;

/// <summary>
/// A run of a row's text; UrlLink.Format splits words at links and keeps in SourceWord and
/// SourceOffset where a piece came from.
/// </summary>
public sealed class Word
{
    public string Text { get; set; }

    public Row Row { get; set; }

    public Span Span { get; set; }

    public TextStyle Style { get; set; }

    public WordType Type { get; set; }

    public Pattern Pattern { get; set; }

    public bool HasError { get; set; }

    public Color ErrorColor { get; set; }

    public string InfoTip { get; set; }

    public bool IsLink { get; set; }

    public Word SourceWord { get; set; }

    public int SourceOffset { get; set; }
}
