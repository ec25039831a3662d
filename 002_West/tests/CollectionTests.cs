/*
 * Checks that the cache types compute a value once per key and keep nothing when the computing
 * function throws. Also checks how the two-key dictionary reads, updates and deletes pairs,
 * including chained calls and missing keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace West.Tests
{
	public class CollectionTests
	{
		[Fact]
		public void Cache_computes_once_per_key_and_keeps_nothing_when_the_function_throws()
		{
			var calls = 0;
			var cache = new Cache<int, string>(x => { calls++; return "v" + x; });
			Assert.Equal("v1", cache.Get(1));
			// The fallback function is ignored because key 1 is already cached, so calls stays 1.
			Assert.Equal("v1", cache.Get(1, () => "other"));
			Assert.Equal(1, calls);

			Assert.Throws<InvalidOperationException>(() => cache.Get(2, x => { throw new InvalidOperationException(); }));
			// The failed attempt stored nothing, so this call runs the constructor's function and
			// calls reaches 2.
			Assert.Equal("v2", cache.Get(2));
			Assert.Equal(2, calls);
		}

		[Fact]
		public void Cache_with_two_keys_computes_once_per_pair_and_keeps_nothing_when_the_function_throws()
		{
			var calls = 0;
			var cache = new Cache<int, string, string>((a, b) => { calls++; return a + b; });
			Assert.Equal("1x", cache.Get(1, "x"));
			Assert.Equal("1x", cache.Get(1, "x"));
			// A pair that differs only in the second key is a separate entry, which gives two
			// calls for three reads.
			Assert.Equal("1y", cache.Get(1, "y"));
			Assert.Equal(2, calls);

			Assert.Throws<InvalidOperationException>(() => cache.Get(2, "x", () => { throw new InvalidOperationException(); }));
			Assert.Equal("2x", cache.Get(2, "x"));
		}

		[Fact]
		public void Two_key_dictionary_sets_gets_updates_and_deletes_pairs()
		{
			var map = new Dictionary<string, int, string>()
				.Set("a", 1, "a1").Set("a", 2, "a2").Set("b", 1, "b1");

			Assert.Equal("a2", map.Get("a", 2));
			Assert.Equal(new Dictionary<int, string> { { 1, "a1" }, { 2, "a2" } }, map.Get("a"));
			// Reading all pairs of a missing first key gives an empty result, while the exact pair
			// lookup below throws.
			Assert.Empty(map.Get("c"));
			Assert.Throws<KeyNotFoundException>(() => map.Get("c", 1));
			Assert.Null(map.GetValueOrDefault("c", 1));
			Assert.Equal("none", map.GetValueOrDefault("c", 1, "none"));

			// When the pair is missing, Update applies the function to the given default, so "new"
			// becomes "new?".
			map.Update("b", 1, v => v + "!").Update("c", 3, "new", v => v + "?");
			Assert.Equal("b1!", map.Get("b", 1));
			Assert.Equal("new?", map.Get("c", 3));

			map.Delete("a", 1).Delete(e => e.Key1 == "c");
			Assert.Equal(new[] { "a2", "b1!" }, map.Select(e => e.Value).OrderBy(v => v));
		}

		[Fact]
		public void DictionaryHelpers_Update_adds_an_absent_key_from_its_default()
		{
			var counts = new Dictionary<string, int> { { "a", 1 } };
			// A missing key starts from default(int), 0, so "b" ends at 1. Update returns the
			// dictionary, which allows the chain.
			counts.Update("a", n => n + 1).Update("b", n => n + 1);
			Assert.Equal(2, counts["a"]);
			Assert.Equal(1, counts["b"]);
		}
	}
}
