using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace PELVOVANCare.Utilities.KeyUtilities
{
    /// <summary>
    /// Stands on one node of an XML document and walks its elements. Text, comments and
    /// whitespace are never children or siblings. Every string member gives "" when nothing
    /// matches.
    /// </summary>
    public class XMLWrapper
    {
        private XmlNode _node;

        public XMLWrapper()
        {
        }

        private XMLWrapper(XmlNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Loads an XML string; false for empty or malformed input.
        /// </summary>
        public bool LoadXml(string xml)
        {
            return Load(doc => doc.LoadXml(xml));
        }

        /// <summary>
        /// Loads an XML file; false when it is missing or malformed.
        /// </summary>
        public bool LoadXmlFile(string path)
        {
            return Load(doc =>
            {
                using (Stream stream = File.OpenRead(path))
                {
                    doc.Load(stream);
                }
            });
        }

        private bool Load(Action<XmlDocument> load)
        {
            try
            {
                var doc = new XmlDocument();
                load(doc);
                _node = doc;
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string Content
        {
            get { return _node == null ? string.Empty : _node.InnerText; }
        }

        /// <summary>
        /// A new wrapper on the first element of that name below this node, at any depth, in
        /// document order; null if none.
        /// </summary>
        public XMLWrapper FindChild(string name)
        {
            return Wrap(Find(_node, name));
        }

        /// <summary>
        /// Moves this wrapper to the first element of that name below it.
        /// </summary>
        public bool MoveToChild(string name)
        {
            return MoveTo(Find(_node, name));
        }

        public XMLWrapper FirstChild()
        {
            return Wrap(Children().FirstOrDefault());
        }

        public bool MoveToFirstChild()
        {
            return MoveTo(Children().FirstOrDefault());
        }

        public bool MoveToNextSibling()
        {
            XmlNode next = _node == null ? null : _node.NextSibling;
            while (next != null && !(next is XmlElement))
            {
                next = next.NextSibling;
            }
            return MoveTo(next);
        }

        public string GetChildContent(string name)
        {
            return Text(Child(name, null, null));
        }

        public string GetChildContentByIndex(int index)
        {
            return Text(Children().ElementAtOrDefault(index));
        }

        public string GetAttrValue(string name)
        {
            return Attribute(_node as XmlElement, name);
        }

        public XMLWrapper GetChildWithTag(string name)
        {
            return Wrap(Child(name, null, null));
        }

        public string GetChildContentsByAttribute(string child, string attr, string value)
        {
            return Text(Child(child, attr, value));
        }

        public string GetChildAttriValueByAttributesOne(string child, string attr)
        {
            return Attribute(Child(child, null, null), attr);
        }

        public string GetChildAttriValueByDeffAttributes(string child, string attr, string value, string wanted)
        {
            return Attribute(Child(child, attr, value), wanted);
        }

        private bool MoveTo(XmlNode node)
        {
            if (node == null)
            {
                return false;
            }
            _node = node;
            return true;
        }

        private IEnumerable<XmlElement> Children()
        {
            return _node == null ? Enumerable.Empty<XmlElement>() : _node.ChildNodes.OfType<XmlElement>();
        }

        /// <summary>
        /// The first direct child element of that name, whose attribute attr equals value when
        /// attr is given.
        /// </summary>
        private XmlElement Child(string name, string attr, string value)
        {
            return Children().FirstOrDefault(e => e.Name == name && (attr == null || e.GetAttribute(attr) == value));
        }

        private static XmlNode Find(XmlNode node, string name)
        {
            if (node == null)
            {
                return null;
            }
            foreach (XmlElement child in node.ChildNodes.OfType<XmlElement>())
            {
                XmlNode found = child.Name == name ? child : Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static XMLWrapper Wrap(XmlNode node)
        {
            return node == null ? null : new XMLWrapper(node);
        }

        private static string Attribute(XmlElement element, string name)
        {
            return element == null ? string.Empty : element.GetAttribute(name);
        }

        private static string Text(XmlNode node)
        {
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
