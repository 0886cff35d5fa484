using System.Security;
using System.Xml;

namespace PatcherSpace
{
    // SecurityElement.FromString as Unity's Mono has it: .NET's gives null for any text, so the XML is read by
    // Mono.Xml.SecurityParser; malformed or missing text raises XmlSyntaxException, as Mono's does
    public static class SecurityXml
    {
        public static SecurityElement FromString(string xml)
        {
            if (xml == null)
            {
                throw new XmlSyntaxException("no XML text");
            }
            try
            {
                Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
                parser.LoadXml(xml);
                return parser.ToXml();
            }
            catch (XmlException e)
            {
                throw new XmlSyntaxException(e.Message);
            }
        }
    }
}
