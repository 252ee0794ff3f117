using System.IO;
using System.Reflection;
using System.Xml;

namespace OutilPatch
{
    /// <summary>
    /// Reads the files embedded in the program: the product list "Products.xml" and one CSV of
    /// patch notes per product version.
    /// </summary>
    public static class IncludedReader
    {
        /// <summary>
        /// Returns the embedded resource folder + name, or null when the program holds none.
        /// </summary>
        public static Stream getIncludedFile(string folder, string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(folder + name);
        }

        /// <summary>
        /// Returns the version node of product path a.b.c from the product list, with its min and
        /// max patch attributes, or null when the path is not listed.
        /// </summary>
        public static XmlNode getProdInfo(string a, string b, string c)
        {
            XmlDocument products = new XmlDocument();
            products.Load(getIncludedFile("", "Products.xml"));
            return child(child(child(products.DocumentElement, a), b), c);
        }

        private static XmlNode child(XmlNode parent, string name)
        {
            if (parent == null) { return null; }
            foreach (XmlElement node in parent.SelectNodes("*"))
            {
                if (node.GetAttribute("name") == name) { return node; }
            }
            return null;
        }
    }
}
