namespace Ixleria.SourceCode;

/// <summary>
/// The span of text a word belongs to; Format only carries it over to split pieces.
/// </summary>
public sealed class Span
{
}
