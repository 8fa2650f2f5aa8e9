using System;
using System.Reflection;
using log4net;
using Newtonsoft.Json;

namespace Chime.Utils
{
	/// <summary>
	/// Method extensions for the log4net <see cref="ILog"/> 
	/// </summary>
	public static class LogExtensions
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Debugs an object in a pretty JSON format to the log file.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <param name="o">The log object.</param>
		public static void DebugJson(this ILog log, object o)
		{
			// Serialization failures are logged to this class's own logger, not to the caller's
			// log, and are never rethrown.
			try
			{
				log.Debug(JsonConvert.SerializeObject(o, Formatting.Indented));
			}
			catch (Exception x)
			{
				Log.Error("Exception in " + x.TargetSite.Name + ": " + x.Message, x);
			}
		}

		/// <summary>
		/// Debugs an object in a pretty JSON format to the log file.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <param name="msg">The log message.</param>
		/// <param name="o">The log object.</param>
		public static void DebugJson(this ILog log, string msg, object o)
		{
			try
			{
				// The message and the indented JSON are separated by a CRLF line break.
				log.Debug(msg + "\r\n" + JsonConvert.SerializeObject(o, Formatting.Indented));
			}
			catch (Exception x)
			{
				Log.Error("Exception in " + x.TargetSite.Name + ": " + x.Message, x);
			}
		}
	}
}
