/*
 * Checks the string, conversion, dictionary, exception, casting, enumeration, regex and XML
 * extension helpers. Most cases sit at the edges: null input, values that do not parse, duplicate
 * keys, missing keys and type mismatches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace West.Tests
{
	public class HelpersTests
	{
		[Fact]
		public void Strings_are_truncated_filtered_and_made_safe()
		{
			// The limit counts the three dots, so 8 gives five characters of text plus "...". A
			// string already within the limit comes back as it is.
			Assert.Equal("Hello...", "Hello world".Truncate(8));
			Assert.Equal("Hello", "Hello".Truncate(8));
			// A limit of 3, which the dots alone would fill, throws.
			Assert.Throws<ArgumentOutOfRangeException>(() => "Hello".Truncate(3));

			// The tab, the CJK character and the newline each become a dot, while the letters
			// stay.
			Assert.Equal("a.b..", "a\tb\u4e00\n".StripUnsafeCharacters());
			var safe = "plain";
			// Assert.Same: with nothing to strip, the same instance is returned rather than a
			// copy.
			Assert.Same(safe, safe.StripUnsafeCharacters());

			Assert.Equal("123", "a1b2c3".Keep(char.IsDigit));
			Assert.Equal("abc", "a1b2c3".Strip(char.IsDigit));
			// Keep and Strip pass a null string through as null but reject a null predicate.
			Assert.Null(((string)null).Keep(char.IsDigit));
			Assert.Throws<ArgumentNullException>(() => "".Strip(null));
		}

		[Fact]
		public void Strings_convert_to_numbers_and_booleans_or_the_default()
		{
			// The comma is taken as a group separator, so "1,500" gives 1500. Text that does not
			// parse yields the given default.
			Assert.Equal(1500m, "1,500".ToDecimal(0m));
			Assert.Equal(1.5m, "1.5".ToDecimal(0m));
			Assert.Equal(-1m, "x".ToDecimal(-1m));
			Assert.Equal(42, "42".ToInt32(0));
			// "1.0" is not an integer and 99999999999 exceeds Int32.MaxValue, so both give the
			// default.
			Assert.Equal(-1, "1.0".ToInt32(-1));
			Assert.Equal(-1, "99999999999".ToInt32(-1));
			// Parsing ignores case and surrounding spaces. "yes" does not parse, so the default
			// true is what comes back.
			Assert.True(" TRUE ".ToBoolean(false));
			Assert.True("yes".ToBoolean(true));
			Assert.False(((string)null).ToBoolean(false));
			// Two lowercase hex digits per byte, in byte order.
			Assert.Equal("0aff", new byte[] { 0x0A, 0xFF }.ToHex());
		}

		[Fact]
		public void ToDictionary2_keeps_the_last_item_of_a_key_and_takes_null_as_empty()
		{
			// Unlike Enumerable.ToDictionary, a repeated key keeps the last item instead of
			// throwing, so "a3" replaces "a1".
			var dict = new[] { "a1", "b2", "a3" }.ToDictionary2(s => s[0]);
			Assert.Equal("a3", dict['a']);
			Assert.Equal("b2", dict['b']);
			Assert.Equal(2, new[] { "a", "bb" }.ToDictionary2(s => s, s => s.Length)["bb"]);
			Assert.Empty(((IEnumerable<string>)null).ToDictionary2(s => s));
		}

		[Fact]
		public void Exceptions_and_objects_are_described()
		{
			var e = new Exception("outer", new InvalidOperationException("inner"));
			var text = e.ToFormattedString("Title");
			var nl = Environment.NewLine;
			// The title comes first, then each exception down the inner chain as its full type
			// name and message, one per line.
			Assert.StartsWith("Title" + nl + "System.Exception: outer" + nl + "System.InvalidOperationException: inner" + nl, text);
			Assert.Equal("Title" + nl, ((Exception)null).ToFormattedString("Title"));
			// Without a title, a null exception is rejected.
			Assert.Throws<ArgumentNullException>(() => ((Exception)null).ToFormattedString());

			Assert.Equal("null", ((object)null).DescribeObject());
			// Properties appear sorted by name, A before B, whatever their declaration order.
			Assert.Equal("A = 1" + nl + "B = x" + nl, new { B = "x", A = 1 }.DescribeObject());
			// A throwing getter is shown by its exception type instead of failing the whole
			// description; reflection wraps the error in TargetInvocationException.
			Assert.Contains("Broken = TargetInvocationException", new Throwing().DescribeObject());
		}

		private class Throwing
		{
			public int Broken { get { throw new InvalidOperationException(); } }
		}

		[Fact]
		public void Dictionary_lookups_fall_back_only_on_a_miss()
		{
			IDictionary<string, string> dict = new Dictionary<string, string> { { "a", null } };
			// A stored null counts as a hit and is returned as null; only a missing key gives the
			// fallback.
			Assert.Null(dict.GetValueOrDefault("a", "d"));
			Assert.Equal("d", dict.GetValueOrDefault("b", "d"));
			Assert.Null(dict.GetValueOrDefault("b"));
			Assert.Equal("f", dict.GetValueOrDefault("b", () => "f"));
			Assert.Throws<ArgumentNullException>(() => ((IDictionary<string, string>)null).GetValueOrDefault("a"));
		}

		[Fact]
		public void As_casts_or_acts_only_on_the_matching_type()
		{
			object text = "x";
			Assert.Equal("x", text.As<string>());
			// As<T> is a plain cast and throws on a mismatch, while the overload with an action
			// simply skips it.
			Assert.Throws<InvalidCastException>(() => text.As<Uri>());

			var seen = new List<string>();
			text.As<string>(seen.Add);
			text.As<Uri>(u => seen.Add("uri"));
			Assert.Equal(new[] { "x" }, seen);
		}

		[Fact]
		public void AppendTo_adds_items_as_they_are_read()
		{
			var target = new List<int>();
			var items = new[] { 1, 2, 3 }.AppendTo(target);
			// AppendTo is lazy: target fills only as items are enumerated, and Take(2) adds just
			// two.
			Assert.Empty(target);
			Assert.Equal(new[] { 1, 2 }, items.Take(2));
			Assert.Equal(new[] { 1, 2 }, target);

			IEnumerable<int> none = null;
			var lazy = none.AppendTo(target);
			// The null check also waits for enumeration, so the call itself does not throw.
			Assert.Throws<ArgumentNullException>(() => lazy.ToList());
		}

		[Fact]
		public void Regex_helpers_handle_the_first_or_every_match_and_XML_attributes_are_read()
		{
			var rx = new Regex(@"\d");
			var found = new List<string>();
			rx.Match("a1b2", m => found.Add(m.Value));
			rx.Match("ab", m => found.Add("none"));
			rx.Matches("a3b4", m => found.Add(m.Value));
			// Match acts on the first match only ("1", not "2") and not at all when nothing
			// matches; Matches acts on each match.
			Assert.Equal(new[] { "1", "3", "4" }, found);

			var element = XElement.Parse("<a x='1' />");
			Assert.Equal("1", element.GetAttributeValue("x"));
			Assert.Null(element.GetAttributeValue("y"));
		}
	}
}
