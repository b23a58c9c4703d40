/*
 * Holds one shared static string named channel, set to "SusiHotkey".
 */
namespace SusiHotKey
{
    public class Debugging
    {
        public Debugging() { }

        public static string channel = "SusiHotkey";
    }
}
