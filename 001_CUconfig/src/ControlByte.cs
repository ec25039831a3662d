/*
 * Names ASCII control characters as char constants, so they can be used directly in strings and
 * char comparisons.
 */
namespace CUconfig
{
    internal static class ControlByte
    {
        public const char STX = (char) 2;
        public const char ETX = (char) 3;
        public const char ENQ = (char) 5;
        public const char ACK = (char) 6;
        /// <summary>
        /// Value 21 is the ASCII negative-acknowledge code.
        /// </summary>
        public const char NACK = (char) 21;
        public const char BUSY = (char) 22;
    }
}
