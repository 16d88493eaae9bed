using System;
using System.Collections;
using System.Reflection;

namespace ValdeLor.Collections
{
	/// <summary>
	/// a Collection is a base class for Bags, Sets and Sequences
	/// </summary>
	public abstract class Collection: IEnumerable
	{
		public abstract int Size();
		public abstract bool IsEmpty();
		public abstract bool Contains (object o);
		public abstract bool Insert (object o);
		public abstract bool Remove (object o);
		public abstract bool ContainsAll (Collection c);
		public abstract bool InsertAll (Collection c);
		public abstract bool RemoveAll (Collection c);
		public abstract bool RetainAll (Collection c);
		public abstract void Clear();
		public abstract ICollection GetCollection();

		// from IEnumerable
		public abstract IEnumerator GetEnumerator();

		/// <summary>
		/// Sorting uses the default comparer on a copy, so every element must be comparable to the
		/// others or ArrayList.Sort throws. The receiver keeps its order.
		/// </summary>
		public Sequence Sorted()
		{
			Sequence sorted = new Sequence(this);
			((ArrayList)sorted.GetCollection()).Sort();
			return sorted;
		}

		public Iterator Iterator()
		{
			return new Iterator(GetEnumerator());
		}

		public override string ToString()
		{
			return ToString("[",",","]");
		}

		// the ToString method is not good enough because it has no context to distinguish the kind of Collection
		public string ToString(string begin, string middle, string end)
		{
			string value = "";
			value += begin;
			int s = Size()-1;
			int i = 0;
			foreach (object o in this)
			{
				if (o == null)
					value += "null";
				else if (o is Collection)
				{
					value += ((Collection)o).ToString(begin, middle, end);
				}
				else
					value += o.ToString();
				// The separator goes only between elements, never after the last one.
				if (i++ < s)
					value += middle;
			}
			value += end;
			return value;
		}

		public Bag ToBag()
		{
			return new Bag(this);
		}

		public Sequence ToSequence()
		{
			return new Sequence(this);
		}

		public Set ToSet()
		{
			return new Set(this);
		}

		/// <summary>
		/// return just one of the elements of the collection
		/// </summary>
		public virtual Object Any()
		{
			return null;
		}

		/// <summary>
		/// call a zero-ary operation by the given name on all the elements in the collection
		/// this operation returns a collection
		/// </summary>
		public Collection Invoke(string name)
		{
			return Invoke(name, null, Type.EmptyTypes);
		}

		/// <summary>
		/// call an operation by the given name, parameters, and types on all the elements in the collection
		/// this operation returns a collection
		/// </summary>
		public Collection Invoke(string name, object[] parameters, Type[] types)
		{
			// remember the result collection type
			Collection result;
			// The result has the same kind of collection as the receiver. Set results stay unique,
			// and Sequence results keep the element order.
			if (this is Set)
				result = new Set();
			else if (this is Sequence)
				result = new Sequence();
			else if (this is Bag)
				result = new Bag();
			else
				throw new Exception("illegal collection type in Collection.Invoke");

			// if this witness returns a Set or Bag then invoke this operation on each inner element
			// generating a new collection of the returned results
			// otherwise return the list of elements - used to get the name of an Object

			foreach (object o in this)
			{
				// Null elements are skipped, so they add nothing to the result.
				if (o != null)
				{
					// For a Set receiver, the results from nested collections are unioned into one
					// flat Set. Any other receiver inserts each nested result as a single element.
					if (o is Collection)
					{
						// in OCL only Sets and Sequences are nested
						// Bags do not nest - the Role::placeholders association is a Set
						// structural equality is not required, so don't call Collection.Equals
						if (this is Set)
							result = ((Set)result).Union(((Collection)o).Invoke(name, parameters, types));
						else
							result.Insert(((Collection)o).Invoke(name, parameters, types));
					}
					else
					{
						MethodInfo method = null;
						try
						{
							// The method is looked up by name, and by types when they are given.
							// Type.GetMethod throws AmbiguousMatchException when the name alone is
							// overloaded, and returns null when nothing fits; both are rethrown here
							// with the method and class names.
							method = types == null ? o.GetType().GetMethod(name) : o.GetType().GetMethod(name, types);
							if (method == null) throw new MissingMethodException();
						}
						catch (Exception) 
						{
							throw new Exception("no such method exception in Collection::Invoke: " + name + " in class " + o.GetType().FullName);
						}

						object returned = null;
						try
						{
							returned = method.Invoke(o, parameters);
						}
						catch (TargetInvocationException e) 
						{
							// This unwraps the invoked method's own exception, so callers see that
							// exception rather than the reflection wrapper.
							throw e.InnerException;
						}
						catch (ArgumentException) 
						{
							throw new Exception("type of the parameters parameter does not match the signature of the method in Collection::Invoke: " + name);
						}
						catch (TargetException) 
						{
							throw new Exception("method is not declared or inherited by the class in Collection::Invoke: " + name);
						}

						// Null return values are dropped, so the result can be smaller than the
						// receiver.
						if (returned != null)
						{
							// flatten results if the original collection was a Set
							if (this is Set && returned is Collection)
								result = ((Set)result).Union(((Collection)returned).ToSet());
							else
								result.Insert(returned);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// get the literal values in the sequence that are of the given type.
		/// </summary>
		public Collection GetTypedLiterals(System.Type aType)
		{
			Collection c;

			// remember the result collection type
			if (this is Set)
				c = new Set();
			else if (this is Sequence)
				c = new Sequence();
			else if (this is Bag)
				c = new Bag();
			else
				c = new Sequence();

			foreach (object o in this)
			{
				// IsAssignableFrom also accepts subclasses and implementations of aType, not just
				// exact matches. A null element is of no type.
				if (o != null && aType.IsAssignableFrom (o.GetType ())) // remember string is a primitive class type
				{
					c.Insert (o);
				}
			}

			return c;
		}

		/// <summary>
		/// Each branch copies the elements into a new collection of the same kind. The elements
		/// themselves are shared.
		/// </summary>
		public object Clone()
		{
			// use the known types to do Object.MemberwiseClone()
			if (this is Set) return new Set(this);
			if (this is Bag) return new Bag(this);
			if (this is Sequence) return new Sequence(this);
			return null;
		}
	}

	/// <summary>
	/// Sequence is a wrapper of a .NET ArrayList
	/// </summary>
	public class Sequence: Collection, IEnumerable
	{
		private ArrayList _arrayList = null;
		
		public Sequence()
		{
			_arrayList = new ArrayList();
		}

		public Sequence(Collection c)
		{
			_arrayList = new ArrayList();
			foreach (object o in c)
			{
				_arrayList.Add(o);
			}
		}

		public Sequence(ICollection c)
		{
			_arrayList = new ArrayList();
			foreach (object o in c)
			{
				_arrayList.Add(o);
			}
		}

		public Sequence(object[] c)
		{
			_arrayList = new ArrayList();
			for (int i = 0; i < c.Length; i++)
				_arrayList.Add(c[i]);
		}

		public override Object Any()
		{
			if (_arrayList.Count == 0) return null;
			return _arrayList[0];
		}

		/// <summary>
		/// Two Sequences are equal when they have the same length and the elements are equal in the
		/// same order.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o == null) return false;
			if (!(o is Sequence)) return false;
			// Since the sizes already match, both enumerators run out together.
			if (((Sequence)o).Size() != Size()) return false;
			IEnumerator me = GetEnumerator();
			IEnumerator other = ((Sequence)o).GetEnumerator();
			while (me.MoveNext() && other.MoveNext())
			{
				if (!Object.Equals(me.Current, other.Current)) return false;
			}
			return !me.MoveNext() && !other.MoveNext();
		}

		public override int GetHashCode()
		{
			// equal Sequences hash alike: the element hashes in order
			int hash = 0;
			foreach (object o in _arrayList)
				hash = hash * 31 + (o == null ? 0 : o.GetHashCode());
			return hash;
		}

		public override int Size()
		{
			return _arrayList.Count;
		}

		public override bool IsEmpty()
		{
			return _arrayList.Count == 0;
		}

		public override bool Contains (object o)
		{
			return _arrayList.Contains(o);
		}

		public override void Clear()
		{
			_arrayList.Clear();
		}

		/// <summary>
		/// ArrayList.Add returns the new index, which is never negative, so this always returns
		/// true.
		/// </summary>
		public override bool Insert (object o)
		{
			// add to end of array list
			return _arrayList.Add(o) >= 0;
		}

		public override bool Remove (object o)
		{
			if (_arrayList.Contains(o))
			{
				_arrayList.Remove(o);
				return true;
			}
			return false;
		}

		public override bool ContainsAll (Collection c)
		{
			foreach (object o in c)
			{
				if (!_arrayList.Contains(o)) 
					return false;
			}
			return true;
		}

		/// <summary>
		/// This returns true whenever c has any elements.
		/// </summary>
		public override bool InsertAll (Collection c)
		{
			int s = Size();
			foreach (object o in c)
			{
				_arrayList.Add(o);
			}
			return Size() != s;
		}

		/// <summary>
		/// The loop runs over a copy because removing from an ArrayList while enumerating it
		/// throws. Remove drops the first matching occurrence on each pass.
		/// </summary>
		public override bool RetainAll (Collection c)
		{
			bool result = false;
			foreach (object o in new ArrayList(_arrayList))
			{
				if (!c.Contains(o))
				{
					_arrayList.Remove(o);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Each element of c removes at most one occurrence. For example, removing a single "x"
		/// from x, x, y leaves x, y.
		/// </summary>
		public override bool RemoveAll (Collection c)
		{
			int s = Size();
			foreach (object o in c)
			{
				_arrayList.Remove(o);
			}
			return Size() != s;
		}

		public Object GetAt(int index)
		{
			return _arrayList[index];
		}

		public void SetAt(int index, Object element)
		{
			_arrayList[index] = element;
		}

		public void InsertAt(int index, Object element)
		{
			_arrayList.Insert(index, element);
		}

		public void RemoveAt(int index)
		{
			_arrayList.RemoveAt(index);
		}

		public int IndexOf(object o)
		{
			return _arrayList.IndexOf(o);
		}

		public int LastIndexOf(object o)
		{
			return _arrayList.LastIndexOf(o);
		}

		/// <summary>
		/// toIndex is inclusive. For example, SubSequence(1,3) returns the three elements at
		/// indexes 1, 2 and 3.
		/// </summary>
		public Sequence SubSequence(int fromIndex, int toIndex)
		{
			return new Sequence(_arrayList.GetRange(fromIndex,toIndex-fromIndex+1));
		}

		/// <summary>
		/// Union, Intersection and Minus all work on a copy, so the receiver is never changed.
		/// Union keeps duplicates from both sides.
		/// </summary>
		public Sequence Union(Collection collection)
		{
			Sequence list = new Sequence(this);
			list.InsertAll(collection);
			return list;
		}

		public Sequence Intersection(Collection collection)
		{
			Sequence list = new Sequence(this);
			list.RetainAll(collection);
			return list;
		}

		public Sequence Minus(Collection collection)
		{
			Sequence list = new Sequence(this);
			list.RemoveAll(collection);
			return list;
		}

		// count the occurrences of o in the sequence
		public int Count(object o)
		{
			int c = 0;
			foreach (object obj in _arrayList)
				if (Object.Equals(o, obj))
					c++;
			return c;
		}

		public void Reverse()
		{
			_arrayList.Reverse();
		}

		/// <summary>
		/// return pointer to contained ArrayList
		/// </summary>
		public override ICollection GetCollection()
		{
			return _arrayList;
		}

		// the IEnumerator interface

		public override IEnumerator GetEnumerator()
		{
			// sequence order is defined, so just use the result of the ArrayList
			return _arrayList.GetEnumerator();
		}
	}

	/// <summary>
	/// Bag is a wrapper of a .NET Hashtable
	/// </summary>
	public class Bag: Collection, IEnumerable
	{
		/// <summary>
		/// Each distinct element maps to its occurrence count. _count holds the total across all
		/// elements, so Size counts duplicates. For example, inserting "a" twice and "b" once gives
		/// {a:2, b:1} with Size 3.
		/// </summary>
		private Hashtable _hashtable = null;
		private int _count = 0;

		public Bag()
		{
			_hashtable = new Hashtable();
		}

		public Bag(Collection c)
		{
			_hashtable = new Hashtable();
			foreach (object o in c)
			{
				Insert(o);
			}
		}

		public Bag(ICollection c)
		{
			_hashtable = new Hashtable();
			foreach (object o in c)
			{
				Insert(o);
			}
		}

		public Bag(object[] c)
		{
			_hashtable = new Hashtable();
			for (int i = 0; i < c.Length; i++)
				Insert(c[i]);
		}

		public override Object Any()
		{
			IDictionaryEnumerator e = _hashtable.GetEnumerator();
			if (!e.MoveNext()) return null;
			return e.Key;
		}

		/// <summary>
		/// This compares the total sizes and checks that every element of o occurs as often here.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o == null) return false;
			if (!(o is Bag)) return false;
			if (((Bag)o).Size() != Size()) return false;
			foreach (DictionaryEntry e in ((Bag)o)._hashtable)
				if (Count(e.Key) != (int)e.Value) return false;
			return true;
		}

		public override int GetHashCode()
		{
			// equal Bags hash alike: each element's hash as often as it occurs
			int hash = 0;
			foreach (DictionaryEntry e in _hashtable)
				hash += e.Key.GetHashCode() * (int)e.Value;
			return hash;
		}

		public override int Size()
		{
			return _count;
		}

		public override bool IsEmpty()
		{
			return _count == 0;
		}

		public int Count(object o)
		{
			if (o == null) return 0;
			object c = _hashtable[o];
			int count = 0;
			if (c != null) count = (int)c;
			return count;
		}

		public override bool Contains (object o)
		{
			return Count(o) > 0;
		}

		public override bool Insert (object o)
		{
			// Hashtable rejects null keys, so a Bag refuses null as a Set does.
			if (o == null) return false;
			object c = _hashtable[o];
			int count = 0;
			if (c != null) count = (int)c;
			count++;
			_hashtable[o] = count;
			_count++;
			return true;
		}

		public override bool Remove (object o)
		{
			if (o == null) return false;
			object c = _hashtable[o];
			int count = 0;
			if (c != null) count = (int)c;
			if (count == 0) 
				return false;
			// A key is removed when its count reaches zero. Stored counts therefore always stay
			// positive, and the keys are exactly the elements present.
			count--;
			if (count == 0)
				_hashtable.Remove(o);
			else
				_hashtable[o] = count;
			_count--;
			return true;
		}

		public override bool ContainsAll (Collection c)
		{
			foreach (object o in c)
			{
				if (!Contains(o))
					return false;
			}
			return true;
		}

		public override bool InsertAll (Collection c)
		{
			bool result = false;
			foreach (object o in c)
			{
				if (Insert(o)) result = true;
			}
			return result;
		}

		public override bool RemoveAll (Collection c)
		{
			bool result = false;
			foreach (object o in c)
			{
				if (Remove(o)) result = true;
			}
			return result;
		}

		/// <summary>
		/// The keys are copied into a Set before removing. Each absent element loses all its
		/// occurrences.
		/// </summary>
		public override bool RetainAll (Collection c)
		{
			bool result = false;
			foreach (object o in new Set(_hashtable.Keys))
			{
				if (!c.Contains(o))
				{
					while (Remove(o)) result = true;
				}
			}
			return result;
		}

		public override void Clear()
		{
			_hashtable.Clear();
			_count = 0;
		}

		/// <summary>
		/// return pointer to contained Hashtable
		/// </summary>
		public override ICollection GetCollection()
		{
			return _hashtable;
		}

		// the IEnumerator interface

		public override IEnumerator GetEnumerator()
		{
			// each element is given as often as it occurs
			ArrayList all = new ArrayList();
			foreach (DictionaryEntry e in _hashtable)
				for (int i = 0; i < (int)e.Value; i++)
					all.Add(e.Key);
			return all.GetEnumerator();
		}
	}

	public class Iterator
	{
		// iterator variable names to keep compatible with old VB iterator
		private IEnumerator _enumerator = null;

		private bool _hasNext = false;
		private bool _hasNextDone = false;

		public Iterator()
		{
		}

		public Iterator(IEnumerator enumerator)
		{
			_enumerator = enumerator;
		}

		/// <summary>
		/// MoveNext runs at most once between calls to next, so calling hasNext repeatedly never
		/// skips an element.
		/// </summary>
		public bool hasNext()
		{
			if (!_hasNextDone)
			{
				_hasNext = _enumerator.MoveNext();
				_hasNextDone = true;
			}
			return _hasNext;
		}

		/// <summary>
		/// A null return can mean either a null element or the end of the enumeration. Only hasNext
		/// tells the two apart.
		/// </summary>
		public Object next()
		{
			// saves you if you call hasNext(), check it and don't move in the Collection
			if (!_hasNextDone)
				_hasNext = _enumerator.MoveNext();
			// This resets the cache so the following hasNext or next moves forward again.
			_hasNextDone = false;
			// check a second time to prevent illegal move if Collection is empty
			if (_hasNext)
				return _enumerator.Current;
			return null;
		}
	}

	/// <summary>
	/// Set is a wrapper of a .NET Hashtable
	/// </summary>
	public class Set: Collection, IEnumerable
	{
		/// <summary>
		/// Each element is stored as both key and value. Hashtable rejects null keys, so the public
		/// members refuse or ignore null.
		/// </summary>
		protected Hashtable _hashtable = null;

		public Set()
		{
			_hashtable = new Hashtable();
		}

		public Set(Collection c)
		{
			_hashtable = new Hashtable();
			foreach (object o in c)
			{
				if (o != null)
					_hashtable[o] = o;
			}
		}

		public Set(ICollection c)
		{
			_hashtable = new Hashtable();
			foreach (object o in c)
			{
				if (o != null)
					_hashtable[o] = o;
			}
		}

		public Set(object[] c)
		{
			_hashtable = new Hashtable();
			for (int i = 0; i < c.Length; i++)
				if (c[i] != null)
					_hashtable[c[i]] = c[i];
		}

		public override Object Any()
		{
			IDictionaryEnumerator e = _hashtable.GetEnumerator();
			if (!e.MoveNext()) return null;
			return e.Key;
		}

		public override bool Equals(object o)
		{
			if (o == null) return false;
			if (!(o is Set)) return false;
			if (((Set)o).Size() != Size()) return false;
			return ContainsAll((Set)o);
		}

		public override int GetHashCode()
		{
			// equal Sets hash alike: the sum of the element hashes, in any order
			int hash = 0;
			foreach (object o in _hashtable.Keys)
				hash += o.GetHashCode();
			return hash;
		}

		public override int Size()
		{
			return _hashtable.Count;
		}

		public override bool IsEmpty()
		{
			return _hashtable.Count == 0;
		}

		public override bool Contains (object o)
		{
			// Without this check, Hashtable.Contains would throw on null.
			if (o == null) return false;
			return _hashtable.Contains(o);
		}

		public override bool Insert (object o)
		{
			if (o == null) return false;
			if (_hashtable.Contains(o))
				return false;
			_hashtable[o] = o;
			return true;
		}

		public override bool Remove (object o)
		{
			if (o == null) return false;
			if (!_hashtable.Contains(o))
				return false;
			_hashtable.Remove(o);
			return true;
		}

		public override bool ContainsAll (Collection c)
		{
			if (c == null) return false;
			foreach (object o in c)
			{
				if (!Contains(o))
					return false;
			}
			return true;
		}

		public override bool InsertAll (Collection c)
		{
			if (c == null) return false;
			bool result = false;
			foreach (object o in c)
			{
				if (Insert(o)) result = true;
			}
			return result;
		}

		/// <summary>
		/// The loop runs over a copy of the keys because the table is modified inside it.
		/// </summary>
		public override bool RetainAll (Collection c)
		{
			if (c == null) return false;
			bool result = false;
			foreach (object o in new Set(_hashtable.Keys))
			{
				if (!c.Contains(o))
				{
					_hashtable.Remove(o);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// c is converted to a Set first, so duplicates in c are handled only once.
		/// </summary>
		public override bool RemoveAll (Collection c)
		{
			if (c == null) return false;
			bool result = false;
			foreach (object o in c.ToSet())
			{
				if (_hashtable.Contains(o))
				{
					_hashtable.Remove(o);
					result = true;
				}
			}
			return result;
		}

		public override void Clear()
		{
			_hashtable.Clear();
		}

		/// <summary>
		/// Including and Excluding return a changed copy. A null literal gives back an unchanged
		/// copy.
		/// </summary>
		public Set Including(object literal)
		{
			Set s = new Set(this);
			if (literal == null) return s;
			s.Insert(literal);
			return s;
		}

		public Set Excluding(object literal)
		{
			Set s = new Set(this);
			if (literal == null) return s;
			s.Remove(literal);
			return s;
		}

		/// <summary>
		/// Union, Intersection and Minus each return a new Set and leave the receiver unchanged. A
		/// null collection gives back a plain copy.
		/// </summary>
		public Set Union(Collection collection)
		{
			// not efficient, but easy to write in old VB
			Set s = new Set(this);
			if (collection == null) return s;
			s.InsertAll(collection);
			return s;
		}

		public Set Intersection(Collection collection)
		{
			// not efficient, but easy to write in old VB
			Set s = new Set(this);
			if (collection == null) return s;
			s.RetainAll(collection);
			return s;
		}

		public Set Minus(Collection collection)
		{
			// not efficient, but easy to write in old VB
			Set s = new Set(this);
			if (collection == null) return s;
			s.RemoveAll(collection);
			return s;
		}

		/// <summary>
		/// Example: {1,2} and {2,3} give a union of {1,2,3} and an intersection of {2}, so the
		/// result is {1,3}.
		/// </summary>
		public Set SymmetricDifference(Collection collection)
		{
			Set s = new Set(this);
			if (collection == null) return s;
			s.InsertAll(collection);
			Set t = new Set(this);
			t.RetainAll(collection);
			s.RemoveAll(t);
			return s;
		}

		/// <summary>
		/// return pointer to contained Hashtable
		/// </summary>
		public override ICollection GetCollection()
		{
			return _hashtable;
		}

		// the IEnumerator interface

		public override IEnumerator GetEnumerator()
		{
			// set order is just the key order, use the result of the hashtable
			return _hashtable.Keys.GetEnumerator();
		}
	}
}
