/*
 * Checks the per-mode rules Find uses to pick out URLs, and how Format splits a row's words at the
 * links it gets. Find takes a row's Text and a mode. Format takes the row and the links Find
 * returned.
 */
using System.Linq;
using Ixleria.SourceCode;
using Xunit;

namespace Ixleria.Tests;

public class UrlLinkTests
{
    [Theory]
    [InlineData("see https://a.org/x.", "https://a.org/x")]
    [InlineData("(https://a.org/x)", "https://a.org/x")]
    [InlineData("go www.a.org/b_(c) now", "https://www.a.org/b_(c)")]
    [InlineData("me@www.a.org", null)]
    [InlineData("awww.a.org", null)]
    [InlineData("see www./x ok", null)]
    public void FindAppliesThePlainTextRules(string line, string url)
    {
        Assert.Equal(url, UrlLink.Find(new Row(line).Text, UrlDetectionMode.PlainText).SingleOrDefault()?.Url);
    }

    [Theory]
    [InlineData(UrlDetectionMode.Json, @"{""u"":""https:\/\/a.org\/x\u0026y""}", @"https:\/\/a.org\/x\u0026y", "https://a.org/x&y")]
    [InlineData(UrlDetectionMode.Xml, @"<a href=""https://a.org/?a=1&amp;b=2"">", "https://a.org/?a=1&amp;b=2", "https://a.org/?a=1&b=2")]
    public void FindDecodesAndKeepsRawOffsets(UrlDetectionMode mode, string line, string text, string url)
    {
        UrlLink link = Assert.Single(UrlLink.Find(new Row(line).Text, mode));
        Assert.Equal(url, link.Url);
        Assert.Equal(text, link.Text);
        // Start indexes the raw line, so offsets count escaped characters rather than decoded
        // ones.
        Assert.Equal(line.IndexOf(text), link.Start);
    }

    [Fact]
    public void FindWithNoneFindsNothing()
    {
        Assert.Empty(UrlLink.Find("see https://a.org", UrlDetectionMode.None));
    }

    [Fact]
    public void FormatSplitsWordsAtLinks()
    {
        var row = new Row("go (https://a.org/x), now");
        WordList words = UrlLink.Format(row, UrlLink.Find(row.Text, UrlDetectionMode.PlainText));

        Assert.Equal(new[] { "go", " ", "(", "https://a.org/x", "),", " ", "now" }, words.Select(word => word.Text));
        // "go" holds no link, so the same Word object comes back rather than a copy.
        Assert.Same(row.words[0], words[0]);
        Assert.Equal(new[] { (0, false), (1, true), (16, false) }, words.Skip(2).Take(3).Select(word => (word.SourceOffset, word.IsLink)));
        Assert.All(words.Skip(2).Take(3), word => Assert.Same(row.words[2], word.SourceWord));
        Assert.Equal("Ctrl+click to open https://a.org/x", words[3].InfoTip);
    }
}
