// Stand-in for Android.Util.IAttributeSet: the attributes a layout XML element gives the view made
// from it.
using System.Xml.Linq;

namespace Android.Util
{
    public partial interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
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

        public int AttributeCount => attributes.Length;

        public string GetAttributeName(int index) => attributes[index].Name.LocalName;

        public string GetAttributeValue(int index) => attributes[index].Value;

        public string GetAttributeValue(string namespaceUri, string name) =>
            (string)attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceUri ?? string.Empty));
    }
}
