/*
 * Holds three public string constants, each equal to its own field name.
 */
namespace Chime.Utils
{
    public static class ChatTypes
    {
        public const string Teams = "Teams";
        public const string Bot = "Bot";
        public const string WebClient = "WebClient";
    }
}
