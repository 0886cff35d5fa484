// Stand-in for Mono.Xml.SecurityParser (Mono's mscorlib under Unity): reads XML text into a tree of
// System.Security.SecurityElement. Malformed XML raises System.Xml.XmlException from LoadXml.
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            root = null;
            var open = new Stack<SecurityElement>();
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, IgnoreComments = true, IgnoreProcessingInstructions = true };
            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            var element = new SecurityElement(reader.Name);
                            bool empty = reader.IsEmptyElement;
                            while (reader.MoveToNextAttribute())
                            {
                                // kept escaped, as SecurityElement.Attribute unescapes what it hands back
                                element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
                            }
                            if (open.Count > 0)
                            {
                                open.Peek().AddChild(element);
                            }
                            else
                            {
                                root = element;
                            }
                            if (!empty)
                            {
                                open.Push(element);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            open.Pop();
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                            open.Peek().Text = SecurityElement.Escape(open.Peek().Text + reader.Value);
                            break;
                    }
                }
            }
        }

        public SecurityElement ToXml()
        {
            return root;
        }
    }
}
