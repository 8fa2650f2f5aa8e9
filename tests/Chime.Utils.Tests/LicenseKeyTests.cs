/*
 * Checks LicenseKey: a key's string form parses back with the same fields, malformed text parses
 * to null, bad terms throw, and a super key expands into keys of fixed agent sizes.
 */
using System;
using System.Linq;
using Xunit;

namespace Chime.Utils.Tests
{
	public class LicenseKeyTests
	{
		private static readonly DateTime Expiration = new DateTime(2027, 6, 30, 0, 0, 0, DateTimeKind.Utc);

		[Fact]
		public void KeyGoesThroughToStringAndParseBack()
		{
			// Three alert recipients make the parsed key report alerting on and make PrettyPrint
			// end with the user count.
			var key = new LicenseKey(25, Expiration, 3);

			var parsed = LicenseKey.Parse(key.ToString());

			Assert.Equal(key.UniqueKey, parsed.UniqueKey);
			Assert.Equal(25, parsed.NumberExpertsProvisioned);
			Assert.Equal(Expiration, parsed.ExpirationDate);
			Assert.Equal(3, parsed.MaxAlertRecipients);
			Assert.True(parsed.AlertingEnabled);
			Assert.Equal("25 Agents until " + Expiration.ToShortDateString() + " with Alerts (3 Users)", parsed.PrettyPrint());
		}

		[Fact]
		public void ParseOfMalformedKeyGivesNull()
		{
			Assert.Null(LicenseKey.Parse("not-a-license-key"));
		}

		[Fact]
		public void ConstructorRefusesInvalidTerms()
		{
			Assert.Throws<ArgumentOutOfRangeException>(() => new LicenseKey(0, Expiration));
			Assert.Throws<ArgumentOutOfRangeException>(() => new LicenseKey(10, new DateTime(2012, 12, 31)));
			Assert.Throws<ArgumentOutOfRangeException>(() => new LicenseKey(10, Expiration, -1));
		}

		[Fact]
		public void SuperKeyGivesTheAskedKeys()
		{
			// The counts ask for two keys of 10 agents, one of 25, none of the third size and
			// three of 100, returned in that order.
			var superKey = LicenseKey.BuildSuperKey(Expiration, 2, 1, 0, 3);

			var keys = LicenseKey.GetKeys(superKey);

			Assert.Equal(new[] { 10, 10, 25, 100, 100, 100 }, keys.Select(k => k.NumberExpertsProvisioned));
			Assert.All(keys, k => Assert.Equal(Expiration, k.ExpirationDate));
		}

		[Fact]
		public void SuperKeyRefusesBadInput()
		{
			// Bad super keys give an empty list, while a negative count throws.
			Assert.Empty(LicenseKey.GetKeys(""));
			Assert.Empty(LicenseKey.GetKeys("12-nothex"));
			Assert.Throws<ArgumentOutOfRangeException>(() => LicenseKey.BuildSuperKey(Expiration, 1, -1, 0, 0));
		}
	}
}
