using System;
using ValdeLor.Collections;

namespace CollectionsExample
{
	/// <summary>
	/// Builds a Sequence, a Bag and a Set from the command-line arguments and prints them, their
	/// union and intersection, and the Sequence's elements in upper case.
	/// </summary>
	public class Program
	{
		public static void Main(String[] args)
		{
			Sequence sequence = new Sequence(args);
			Bag bag = new Bag(args);
			Set set = new Set(args);
			Console.WriteLine("Sequence: " + sequence);
			Console.WriteLine("Bag: " + bag);
			Console.WriteLine("Set: " + set);
			Console.WriteLine("Sequence union Bag: " + sequence.Union(bag));
			Console.WriteLine("Set intersection Sequence: " + set.Intersection(sequence));
			Console.WriteLine("Sequence Invoke ToUpper: " + sequence.Invoke("ToUpper"));
		}
	}
}
