/*
 * Chooses whether URL detection runs and which escapes it decodes first.
 */
namespace Ixleria.SourceCode;

public enum UrlDetectionMode
{
    None = 0,
    PlainText = 1,
    Json = 2,
    Xml = 3,
}
