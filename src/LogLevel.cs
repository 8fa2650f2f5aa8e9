/*
 * Five log levels with implicit values 0 (DEBUG) through 4 (FATAL).
 */
namespace Chime.Utils
{
    public enum LogLevel
    {        
        DEBUG,        
        INFO,
        WARN,        
        ERROR,        
        FATAL
    }
}
