/*
 * Checks Sequence, Bag and Set through small literal cases compared by ToString or Equals.
 * Sequence keeps order and repeats; Bag keeps repeats and compares by counts; Set keeps neither
 * repeats nor null, and Bag also skips null. Further tests cover conversions, text forms, equality
 * of nested collections, reflective Invoke over elements and the Iterator.
 */
using System;
using ValdeLor.Collections;
using Xunit;

namespace Tests
{
	public class CollectionsTests
	{
		[Fact]
		public void SequenceKeepsOrderAndRepeats()
		{
			Sequence s = new Sequence(new object[] { "a", "b", "a", "c" });
			s.Insert("d");
			// Remove takes only the first occurrence: [a,b,a,c,d] becomes [b,a,c,d].
			s.Remove("a");
			Assert.Equal("[b,a,c,d]", s.ToString());
			// Indexes count from 0: x replaces b, InsertAt(1) gives [x,a,a,c,d], RemoveAt(4) drops
			// d.
			s.SetAt(0, "x");
			s.InsertAt(1, "a");
			s.RemoveAt(4);
			Assert.Equal("[x,a,a,c]", s.ToString());
			Assert.Equal("a", s.GetAt(1));
			Assert.Equal(1, s.IndexOf("a"));
			Assert.Equal(2, s.LastIndexOf("a"));
			Assert.Equal(2, s.Count("a"));
			// SubSequence includes both bounds: indexes 1 to 3 give three elements.
			Assert.Equal("[a,a,c]", s.SubSequence(1, 3).ToString());
			Sequence other = new Sequence(new object[] { "a", "z" });
			// Union appends; Intersection keeps each element of s that other contains, both a's;
			// Minus removes one a for other's one a. None of them changes s.
			Assert.Equal("[x,a,a,c,a,z]", s.Union(other).ToString());
			Assert.Equal("[a,a]", s.Intersection(other).ToString());
			Assert.Equal("[x,a,c]", s.Minus(other).ToString());
			Assert.Equal("[x,a,a,c]", s.ToString());
			s.Reverse();
			// Reverse works in place, and Equals compares position by position.
			Assert.True(new Sequence(new object[] { "c", "a", "a", "x" }).Equals(s));
			Assert.False(new Sequence(new object[] { "a", "c", "a", "x" }).Equals(s));
		}

		[Fact]
		public void BagCountsOccurrences()
		{
			Bag b = new Bag(new object[] { "a", "a", "b" });
			Assert.Equal(3, b.Size());
			Assert.Equal(2, b.Count("a"));
			Assert.True(b.Remove("a"));
			Assert.Equal(1, b.Count("a"));
			Assert.False(b.Remove("z"));
			b.Insert("a");
			Assert.Equal("[a,a]", new Bag(new object[] { "a", "a" }).ToString());
			Assert.Equal(3, b.ToSequence().Size());
			Assert.True(b.Equals(b.Clone()));
			Assert.True(b.Equals(new Bag(b)));
			Assert.True(b.ContainsAll(new Set(new object[] { "a", "b" })));
			Assert.True(b.InsertAll(new Sequence(new object[] { "c", "c" })));
			Assert.Equal(5, b.Size());
			// The bag holds a,a,b,c,c; RemoveAll takes one occurrence per element given, leaving
			// a,b,c.
			Assert.True(b.RemoveAll(new Sequence(new object[] { "a", "c" })));
			Assert.Equal(3, b.Size());
			// RetainAll drops every occurrence not in the set, b and c here.
			Assert.True(b.RetainAll(new Set(new object[] { "a" })));
			Assert.True(new Bag(new object[] { "a" }).Equals(b));
			Assert.False(new Bag(new object[] { "b" }).Equals(b));
			// Equality counts occurrences: two a and one b differ from one a and two b.
			Assert.False(new Bag(new object[] { "a", "a", "b" }).Equals(new Bag(new object[] { "a", "b", "b" })));
			Bag r = new Bag(new object[] { "a", "b", "b" });
			Assert.True(r.RetainAll(new Set(new object[] { "a" })));
			Assert.Equal("[a]", r.ToString());
			// Insert refuses null, and construction skips it.
			Assert.False(r.Insert(null));
			Assert.Equal("[a]", new Bag(new Sequence(new object[] { "a", null })).ToString());
			Sequence nulls = new Sequence(new object[] { null });
			Assert.False(r.ContainsAll(nulls));
			Assert.False(r.RemoveAll(nulls));
			Assert.Equal(0, r.Count(null));
		}

		[Fact]
		public void SetIsUniqueAndRefusesNull()
		{
			// Duplicates and null are dropped on construction, leaving {1,2}.
			Set s = new Set(new object[] { 1, 2, 2, null });
			Assert.Equal(2, s.Size());
			Assert.False(s.Insert(1));
			Assert.False(s.Insert(null));
			Assert.False(s.Contains(null));
			Assert.True(s.Remove(2));
			Assert.False(s.Remove(2));
			s.Insert(2);
			Set t = new Set(new object[] { 2, 3 });
			Assert.True(new Set(new object[] { 1, 2, 3 }).Equals(s.Union(t)));
			Assert.True(new Set(new object[] { 2 }).Equals(s.Intersection(t)));
			Assert.True(new Set(new object[] { 1 }).Equals(s.Minus(t)));
			Assert.True(new Set(new object[] { 1, 3 }).Equals(s.SymmetricDifference(t)));
			// Including and Excluding return new sets; Including(null) adds nothing, and s keeps
			// two elements.
			Assert.True(new Set(new object[] { 1, 2, 5 }).Equals(s.Including(5)));
			Assert.True(new Set(new object[] { 2 }).Equals(s.Excluding(1)));
			Assert.True(s.Equals(s.Including(null)));
			Assert.Equal(2, s.Size());
			Sequence withNull = new Sequence(new object[] { null, 3 });
			Assert.True(new Set(new object[] { 3 }).Equals(withNull.ToSet()));
			// Union with a sequence skips its null.
			Assert.True(new Set(new object[] { 1, 2, 3 }).Equals(s.Union(withNull)));
			Assert.False(s.ContainsAll(withNull));
		}

		[Fact]
		public void ConversionsAndText()
		{
			Sequence s = new Sequence(new object[] { "b", "a", "b" });
			Assert.True(new Bag(new object[] { "a", "b", "b" }).Equals(s.ToBag()));
			Assert.True(new Set(new object[] { "a", "b" }).Equals(s.ToSet()));
			Assert.Equal("[a,b,b]", s.ToBag().ToSequence().Sorted().ToString());
			Assert.Equal("[b,a,b]", s.ToString());
			Assert.True(s.Equals(s.Clone()));
			Assert.NotSame(s, s.Clone());
			Sequence nested = new Sequence(new object[] { "x", new Sequence(new object[] { "y", null }) });
			// ToString recurses into nested collections and prints null as null; the
			// three-argument form sets opening, separator and closing text at every level.
			Assert.Equal("[x,[y,null]]", nested.ToString());
			Assert.Equal("(x;(y;null))", nested.ToString("(", ";", ")"));
			Sequence mixed = new Sequence(new object[] { "x", 1, null, "y", 2.0 });
			Assert.True(new Sequence(new object[] { null, "a" }).Equals(new Sequence(new object[] { null, "a" })));
			Assert.False(new Sequence(new object[] { null, "a" }).Equals(new Sequence(new object[] { "a", null })));
			// Collections inside a Set compare by content, so equal sequences, sets in another
			// order and equal bags each collapse to one element.
			Assert.Equal(1, new Set(new object[] { new Sequence(new object[] { "a" }), new Sequence(new object[] { "a" }) }).Size());
			Assert.Equal(1, new Set(new object[] { new Set(new object[] { 1, 2 }), new Set(new object[] { 2, 1 }) }).Size());
			Assert.Equal(1, new Set(new object[] { new Bag(new object[] { 1, 1 }), new Bag(new object[] { 1, 1 }) }).Size());
			// Only elements of the given type are kept, the two strings here.
			Assert.Equal("[x,y]", mixed.GetTypedLiterals(typeof(string)).ToString());
			// Any gives a sequence's first element, one of a bag's elements, and null for an empty
			// set.
			Assert.Equal("b", s.Any());
			Assert.Contains(new Bag(new object[] { "a", "b" }).Any(), new object[] { "a", "b" });
			Assert.Null(new Set().Any());
		}

		public class Part
		{
			public Sequence Names() { return new Sequence(new object[] { "x", "y" }); }
			public object Nothing() { return null; }
			public void Fail() { throw new InvalidOperationException("own"); }
		}

		[Fact]
		public void InvokeCallsTheNamedMethodOnEveryElement()
		{
			// Null elements are skipped, so three elements give two results.
			Sequence s = new Sequence(new object[] { "ab", null, "cd" });
			Assert.Equal("[AB,CD]", s.Invoke("ToUpper").ToString());
			// The argument types pick the overload, Substring(int) here.
			Assert.Equal("[b,d]", s.Invoke("Substring", new object[] { 1 }, new Type[] { typeof(int) }).ToString());
			Assert.IsType<Bag>(new Bag(new object[] { "a" }).Invoke("ToUpper"));
			Set nested = new Set(new object[] { "a", new Set(new object[] { "b", "A" }) });
			// A Set flattens nested collections into its result, {a,{b,A}} giving A, B, A, which
			// collapse to {A,B}; a Sequence keeps the nested result whole, [[A]].
			Assert.True(new Set(new object[] { "A", "B" }).Equals(nested.Invoke("ToUpper")));
			Assert.True(new Set(new object[] { "A" }).Equals(new Set(new object[] { new Sequence(new object[] { "a" }) }).Invoke("ToUpper")));
			Assert.Equal("[[A]]", new Sequence(new object[] { new Set(new object[] { "a" }) }).Invoke("ToUpper").ToString());
			// Returned collections are likewise flattened into a Set but kept as one element in a
			// Sequence; a null result is skipped.
			Assert.True(new Set(new object[] { "x", "y" }).Equals(new Set(new object[] { new Part(), new Part() }).Invoke("Names")));
			Assert.Equal(1, new Sequence(new object[] { new Part() }).Invoke("Names").Size());
			Assert.True(new Sequence(new object[] { new Part() }).Invoke("Nothing").IsEmpty());
			// An exception from the called method comes out as itself; an unknown name gives a
			// plain Exception with this message.
			Assert.Equal("own", Assert.Throws<InvalidOperationException>(() => new Sequence(new object[] { new Part() }).Invoke("Fail")).Message);
			Exception e = Assert.Throws<Exception>(() => s.Invoke("NoSuch"));
			Assert.StartsWith("no such method exception in Collection::Invoke", e.Message);
		}

		[Fact]
		public void IteratorGivesEveryElementOnce()
		{
			Iterator i = new Bag(new object[] { "a", "a" }).Iterator();
			// hasNext does not advance; past the end next gives null rather than throwing.
			Assert.True(i.hasNext());
			Assert.True(i.hasNext());
			Assert.Equal("a", i.next());
			Assert.Equal("a", i.next());
			Assert.False(i.hasNext());
			Assert.Null(i.next());
		}
	}
}
