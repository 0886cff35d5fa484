// Stand-in for the PegNet parsing library (its interfaces sit in src/PegNet): Pattern and Substring.
namespace PegNet
{
    public class Pattern
    {
    }

    public class Substring
    {
        public readonly string Subject;
        public readonly int Start;
        public readonly int Length;

        public Substring(string subject, int start, int length)
        {
            Subject = subject;
            Start = start;
            Length = length;
        }

        public override string ToString()
        {
            return Subject.Substring(Start, Length);
        }
    }
}
