namespace Ixleria.SourceCode;

/// <summary>
/// The pattern a word was matched by; Format only carries it over to split pieces.
/// </summary>
public sealed class Pattern
{
}
