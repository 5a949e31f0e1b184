using System;
using System.IO;
using System.Windows.Forms;
using Ixleria.SourceCode;
using Ixleria.Windows.Forms.SyntaxBox;

namespace LinkDemo;

/// <summary>
/// Shows a file's text in a SyntaxBoxControl and writes each Ctrl+clicked link to the console.
/// </summary>
public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        var box = new SyntaxBoxControl { Dock = DockStyle.Fill, Text = File.ReadAllText(args[0]) };
        if (args.Length > 1)
            box.UrlDetectionMode = (UrlDetectionMode)Enum.Parse(typeof(UrlDetectionMode), args[1], true);

        box.UrlLinkClicked += (sender, e) => Console.WriteLine("row " + e.RowIndex + ": " + e.Url);
        var form = new Form { Text = "LinkDemo " + args[0], Width = 800, Height = 600 };
        form.Controls.Add(box);
        Application.Run(form);
    }
}
