namespace Ixleria.SourceCode;

/// <summary>
/// The style a word is drawn in; Format only carries it over to split pieces.
/// </summary>
public sealed class TextStyle
{
}
