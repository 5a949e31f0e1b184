/*
 * Checks that WordAt maps a row and column to the word and the link in that cell, and returns null
 * past a row's end.
 */
using Ixleria.SourceCode;
using Ixleria.Windows.Forms.SyntaxBox;
using Xunit;

namespace Ixleria.Tests;

public class SyntaxBoxControlTests
{
    [Fact]
    public void WordAtFindsTheLinkInTheRowUnderACell()
    {
        // The "\r\n" split leaves row 1 as "see https:\/\/a.org now"; column 6 falls inside the
        // escaped URL, which starts at column 4.
        using var box = new SyntaxBoxControl { Text = "plain\r\nsee https:\\/\\/a.org now", UrlDetectionMode = UrlDetectionMode.Json };

        Word word = box.WordAt(1, 6, out UrlLink link);
        Assert.Equal("https://a.org", link.Url);
        Assert.Equal("Ctrl+click to open https://a.org", word.InfoTip);

        Assert.Equal("see", box.WordAt(1, 1, out link).Text);
        Assert.Null(link);
        // Row 0, "plain", has five characters, so column 5 is past its last word.
        Assert.Null(box.WordAt(0, 5, out link));
    }
}
