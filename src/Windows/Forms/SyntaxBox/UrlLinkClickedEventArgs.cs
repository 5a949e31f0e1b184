/*
 * Event data for a clicked link: the detected UrlLink, the index of its row, and a Url property
 * that reads the link's own Url.
 */
using System;
using Ixleria.SourceCode;

namespace Ixleria.Windows.Forms.SyntaxBox;

public sealed class UrlLinkClickedEventArgs : EventArgs
{
    public UrlLinkClickedEventArgs(UrlLink link, int rowIndex)
    {
        Link = link;
        RowIndex = rowIndex;
    }

    public UrlLink Link { get; private set; }

    public int RowIndex { get; private set; }

    public string Url
    {
        get { return Link.Url; }
    }
}
