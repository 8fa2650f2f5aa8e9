/*
 * Converts strings to and from Base64 of their UTF-8 bytes. On any exception, each method logs it
 * and returns its input unchanged, so the result alone does not show whether conversion happened.
 */
using System;
using System.Reflection;
using System.Text;
using log4net;

namespace Chime.Utils
{
	public static class Encryptor
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		[Obsolete("Use \"new SimplerAES().Encrypt()\"")]
		public static string Encrypt(string plain)
		{
			try
			{
				return Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
			}
			catch (Exception x)
			{
				Log.Error("Exception in " + x.TargetSite.Name, x);
				return plain;
			}
		}

		[Obsolete("Use \"new SimplerAES().TryDecrypt()\"")]
		public static string Decrypt(string encrypted)
		{
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(encrypted));
			}
			catch (Exception x)
			{
				Log.Error("Exception in " + x.TargetSite.Name, x);
				// Also logs the current call stack. For example, "not-base64!" makes
				// FromBase64String throw a FormatException and comes back as given.
				Log.Error(new System.Diagnostics.StackTrace());
				return encrypted;
			}
		}
	}
}
