/*
 * Finds URLs in text and splits a row's words at link boundaries. Find can first decode JSON
 * escapes or XML entities, recording each decoded character's source range, then matches URLs and
 * maps them back to source offsets. Format cuts the row's words using those offsets.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Ixleria.Windows.Forms.SyntaxBox;

namespace Ixleria.SourceCode;

public sealed class UrlLink
{
    private static readonly Regex UrlPattern = new Regex(@"(?<![\w@./-])(?:[a-z][a-z0-9+.-]*://|www\.)[^\s<>""'\\]+", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
    private static readonly Regex EscapePattern = new Regex(@"\\(?:u[0-9a-fA-F]{4}|[""\\/bfnrt])");
    private static readonly Regex EntityPattern = new Regex(@"&(?:amp|lt|gt|quot|apos|#\d+|#x[0-9a-fA-F]+);");

    public int Start { get; private set; }

    public int Length { get; private set; }

    public string Text { get; private set; }

    public string Url { get; private set; }

    internal static List<UrlLink> Find(string source, UrlDetectionMode mode)
    {
        var links = new List<UrlLink>();

        if (mode == UrlDetectionMode.None)
            return links;

        MatchCollection encoded = null;
        switch (mode)
        {
            case UrlDetectionMode.Json:
                encoded = EscapePattern.Matches(source);
                break;

            case UrlDetectionMode.Xml:
                encoded = EntityPattern.Matches(source);
                break;
        }

        string normalized = source;
        List<int> start = null, end = null;
        // start[k] and end[k] hold the source range of decoded character k; for a JSON escape \/
        // at index 5, the decoded '/' gets 5 and 7.
        if (encoded != null && encoded.Count > 0)
        {
            var text = new StringBuilder(); start = new List<int>(); end = new List<int>();
            int next = 0;
            for (int i = 0; i < source.Length;)
            {
                int length = 1;
                string value = source[i].ToString();
                if (next < encoded.Count && encoded[next].Index == i)
                {
                    Match match = encoded[next++]; length = match.Length;
                    value = mode == UrlDetectionMode.Xml ? WebUtility.HtmlDecode(match.Value) : DecodeJson(match.Value);
                }

                foreach (char c in value) { text.Append(c); start.Add(i); end.Add(i + length); }
                i += length;
            }

            normalized = text.ToString();
        }

        foreach (Match match in UrlPattern.Matches(normalized))
        {
            string value = match.Value.TrimEnd('.', ',', ';', ':', '!', '?');
            while (value.Length > 0 && IsUnbalancedClosing(value)) value = value.Substring(0, value.Length - 1);
            string url = value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "https://" + value : value;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && (!value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) || (!string.IsNullOrEmpty(uri.Host) && !uri.Host.Equals("www.", StringComparison.OrdinalIgnoreCase))))
            {
                int linkStart = start == null ? match.Index : start[match.Index];
                // Mapping through the last kept character takes in a trailing escape whole; Text
                // stays the raw, undecoded source slice.
                int linkEnd = end == null ? match.Index + value.Length : end[match.Index + value.Length - 1];
                links.Add(new UrlLink { Start = linkStart, Length = linkEnd - linkStart, Text = source.Substring(linkStart, linkEnd - linkStart), Url = url });
            }
        }

        return links;
    }

    /// <summary>
    /// True when the last character is a closing bracket that outnumbers its opening partner in the
    /// value.
    /// </summary>
    private static bool IsUnbalancedClosing(string value)
    {
        char close = value[value.Length - 1];
        int pair = ")]}".IndexOf(close);
        if (pair < 0)
            return false;

        char open = "([{"[pair]; int balance = 0;
        foreach (char c in value) { if (c == open) balance++; if (c == close) balance--; }
        return balance < 0;
    }

    /// <summary>
    /// Decodes one EscapePattern match: a u escape becomes that hex code unit, b f n r t become
    /// control characters, and anything else yields the character after the backslash.
    /// </summary>
    private static string DecodeJson(string value)
    {
        if (value[1] == 'u') return ((char)Convert.ToInt32(value.Substring(2), 16)).ToString();
        switch (value[1]) { case 'b': return "\b"; case 'f': return "\f"; case 'n': return "\n"; case 'r': return "\r"; case 't': return "\t"; }
        return value.Substring(1);
    }

    internal static WordList Format(Row row, List<UrlLink> links)
    {
        if (links.Count == 0)
            return row.words;

        var words = new WordList(); int offset = 0; int current = 0;
        foreach (Word word in row.words)
        {
            for (int local = 0; local < word.Text.Length; local++)
            {
                int index = offset + local;
                while (current < links.Count && links[current].Start + links[current].Length <= index) current++;
                UrlLink link = current < links.Count ? links[current] : null;
                bool isLink = link != null && index >= link.Start;
                int limit = offset + word.Text.Length;
                // Inside a link the piece stops at the link's end; otherwise it stops at the next
                // link's start.
                if (link != null) limit = Math.Min(limit, isLink ? link.Start + link.Length : link.Start);
                int length = limit - index;

                if (local == 0 && length == word.Text.Length && !isLink) words.Add(word);
                else words.Add(new Word { SourceWord = word, SourceOffset = local, IsLink = isLink, Text = word.Text.Substring(local, length), Row = word.Row, Span = word.Span, Style = word.Style, Type = word.Type, Pattern = word.Pattern, HasError = word.HasError, ErrorColor = word.ErrorColor, InfoTip = isLink ? "Ctrl+click to open " + link.Url : word.InfoTip });
                // Moves to the piece's last character so that the loop's increment starts the next
                // piece.
                local += length - 1;
            }

            // Empty words yield no pieces above, so they are kept as they are.
            if (word.Text.Length == 0)
                words.Add(word);

            offset += word.Text.Length;
        }

        return words;
    }
}
