// Stand-in for the HTML Engine text library (parts of it sit in src/HtmlEngine): PoolableObject and Reader.
namespace HTMLEngine
{
    internal abstract class PoolableObject
    {
    }
}

namespace HTMLEngine.Core
{
    internal class Reader
    {
    }
}
