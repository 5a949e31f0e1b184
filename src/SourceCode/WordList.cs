using System.Collections.Generic;

namespace Ixleria.SourceCode;

/// <summary>
/// The words of a row, in the order they stand in its line.
/// </summary>
public sealed class WordList : List<Word>
{
}
