using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Ixleria.SourceCode;

namespace Ixleria.Windows.Forms.SyntaxBox;

/// <summary>
/// Shows its Text as rows with the links that UrlDetectionMode finds drawn as links, shows the
/// InfoTip of the word under the pointer and raises UrlLinkClicked when a link is Ctrl+clicked.
/// </summary>
public class SyntaxBoxControl : Control
{
    private readonly List<Row> rows = new List<Row>();
    // Under Mono with no window manager a ToolTip shows only with ShowAlways.
    private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
    private UrlDetectionMode urlDetectionMode = UrlDetectionMode.PlainText;
    private string shownTip;

    public SyntaxBoxControl()
    {
        // A fixed-width font gives every character one cell, so a mouse position maps to a column.
        Font = new Font(FontFamily.GenericMonospace, 10f);
    }

    public event EventHandler<UrlLinkClickedEventArgs> UrlLinkClicked;

    public UrlDetectionMode UrlDetectionMode
    {
        get { return urlDetectionMode; }
        set { urlDetectionMode = value; Invalidate(); }
    }

    private Size CellSize
    {
        get { return TextRenderer.MeasureText("M", Font, Size.Empty, TextFormatFlags.NoPadding); }
    }

    /// <summary>
    /// Returns the word at a row and column, or null off the words, and the link there, if any.
    /// </summary>
    internal Word WordAt(int rowIndex, int column, out UrlLink link)
    {
        link = null;
        if (rowIndex < 0 || rowIndex >= rows.Count || column < 0)
            return null;

        List<UrlLink> links = UrlLink.Find(rows[rowIndex].Text, UrlDetectionMode);
        link = links.Find(found => column >= found.Start && column < found.Start + found.Length);
        foreach (Word word in UrlLink.Format(rows[rowIndex], links))
        {
            if (column < word.Text.Length)
                return word;

            column -= word.Text.Length;
        }

        return null;
    }

    protected override void OnTextChanged(EventArgs e)
    {
        rows.Clear();
        foreach (string line in Text.Split('\n'))
            rows.Add(new Row(line.EndsWith("\r") ? line.Substring(0, line.Length - 1) : line));

        Invalidate();
        base.OnTextChanged(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Size cell = CellSize;
        using (var linkFont = new Font(Font, FontStyle.Underline))
        {
            for (int row = 0; row < rows.Count; row++)
            {
                int column = 0;
                foreach (Word word in UrlLink.Format(rows[row], UrlLink.Find(rows[row].Text, UrlDetectionMode)))
                {
                    // One character a cell keeps the drawing on the grid that WordAt reads.
                    foreach (char c in word.Text)
                        TextRenderer.DrawText(e.Graphics, c.ToString(), word.IsLink ? linkFont : Font, new Point(column++ * cell.Width, row * cell.Height), word.IsLink ? Color.Blue : ForeColor, TextFormatFlags.NoPadding);
                }
            }
        }

        base.OnPaint(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        Size cell = CellSize;
        string tip = WordAt(e.Y / cell.Height, e.X / cell.Width, out _)?.InfoTip;
        if (tip != shownTip)
        {
            shownTip = tip;
            // Mono's ToolTip hides a single "&" as a mnemonic prefix, whatever StripAmpersands says.
            if (tip == null) toolTip.Hide(this);
            else toolTip.Show(Type.GetType("Mono.Runtime") == null ? tip : tip.Replace("&", "&&"), this, e.X, e.Y + cell.Height);
        }

        base.OnMouseMove(e);
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        Size cell = CellSize;
        int row = e.Y / cell.Height;
        WordAt(row, e.X / cell.Width, out UrlLink link);
        if (link != null && (ModifierKeys & Keys.Control) == Keys.Control)
            UrlLinkClicked?.Invoke(this, new UrlLinkClickedEventArgs(link, row));

        base.OnMouseClick(e);
    }
}
