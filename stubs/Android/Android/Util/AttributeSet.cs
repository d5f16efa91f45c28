// Stand-in for Android.Util.IAttributeSet: the attributes a layout XML element gives the view made
// from it.
using System.Xml.Linq;

namespace Android.Util
{
    public partial interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    /// <summary>
    /// The attributes of one element of a layout file.
    /// </summary>
    internal sealed class XmlAttributeSet : IAttributeSet
    {
        private readonly XAttribute[] attributes;

        public XmlAttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
        }

        public string GetAttributeValue(string namespaceUri, string name) =>
            (string)attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceUri ?? string.Empty));
    }
}
