namespace mshtml
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Embedded interop types that HTMLDocumentEvents2.cs names (the base of IHTMLDocument2 and the
    /// type of IHTMLDocument3.documentElement); no members are used through them.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("626FC520-A41E-11CF-A731-00A0C9082637")]
    public interface IHTMLDocument
    {
    }

    [ComImport, TypeIdentifier, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLElement
    {
    }
}
