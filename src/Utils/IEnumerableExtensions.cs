using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace peldador.Utils
{
	// IEnumerable <T> functional support extension for functions	
	public static class IEnumerableExtensions
	{		
		/// <summary>
		/// Creates an empty <see cref="IEnumerable{TSource}"/>. 
		/// </summary>
		/// <remarks>
		/// Used for type inference of the item type.  
		/// Use string.Empty instead of Empty<string>()
		/// if the type does not need to be inferred.
		/// </remarks>
		public static IEnumerable<TSource> Empty<TSource>()
		{
			yield break;
		}
        
		/// <summary>
		/// Returns an enumerable containing <see cref="int"/> from a range. 
		/// </summary>
		public static IEnumerable<int> Range (int start, int count)
		{
			// The end bound is computed once. A zero or negative count yields nothing; for
			// example, start 3 and count 2 yield 3 and 4.
			for(int i = start, iEnd = start + count; i < iEnd; ++i) {
				yield return i;
			}
		}
		
		//Enumerate
		public static IEnumerable<T> Enumerate<T>()
		{
			// T must be an enum type. GetValues returns a plain Array, which is cast to the typed
			// array.
			return (T[])Enum.GetValues (typeof(T));
		}
		
		//Repeats an item a number of times
		public static IEnumerable<TSource> Repeat<TSource>(TSource item, int times)
		{
			// A zero or negative times yields nothing.
			for (; times > 0; --times)
				yield return item;
		}
		
		//Determines whether the collection has no elements
		public static bool IsEmpty<TSource>(this IEnumerable<TSource> collection)
		{
			// Returns on the first element, so at most one element is ever pulled from the source.
			foreach (TSource item in collection)
				return false;
			return true;
		}
		
		/// <summary>
		/// Temporarily converts an <see cref="IEnumerable{TSource}"/> into an <see cref="Array"/> &lt;TSource&gt;.
		/// </summary>
		public static TSource[] ToArray<TSource>(this IEnumerable<TSource> collection)
		{
			TSource[] result = null;
			// Uses the non-generic ICollection so its CopyTo can fill the typed array in one call.
			if (collection is ICollection)
			{
				ICollection c = (ICollection)collection;
				result = new TSource[c.Count];
				c.CopyTo(result, 0);
			}
			else
			{
				// A sequence that is not a collection is enumerated twice, once to count and once
				// to fill. It must yield the same items both times or the index goes out of range.
				result = new TSource[collection.Count()];
				int index = 0;
				
				foreach (TSource item in collection)
					result[index++] = item;
			}
			return result;
		}
		
		/// <summary>
		/// Converts an <see cref="IEnumerable{TSource}"/> into an <see cref="Dictionary{TKey, TSource}"/>.
		/// </summary>
		public static Dictionary<TKey, TSource> ToDictionary<TSource, TKey>(
			this IEnumerable<TSource> collection, Func<TSource,TKey> keySelector)
		{
			Dictionary<TKey, TSource> result;
			if (collection is ICollection<TSource>)
				result = new Dictionary<TKey, TSource>(((ICollection<TSource>)collection).Count);
			else result = new Dictionary<TKey, TSource>();
			// Dictionary.Add throws ArgumentException on a duplicate key. The capacity above is
			// presized only when the count is known without enumerating.
			collection.ForEach(item => result.Add(keySelector(item), item));
			
			return result;
		}
		
		/// <summary>
		/// Converts an <see cref="IEnumerable{TSource}"/> into an <see cref="Dictionary{TKey, TValue}"/>.
		/// </summary>
		public static Dictionary<TKey, TValue> ToDictionary<TSource, TKey, TValue>(
			this IEnumerable<TSource> collection, Func<TSource, TKey> keySelector,
			Func<TSource, TValue> valueSelector)
		{
			Dictionary<TKey, TValue> result;
			if (collection is ICollection<TSource>)
				result = new Dictionary<TKey, TValue>(((ICollection<TSource>)collection).Count);
			else result = new Dictionary<TKey, TValue>();
			// A duplicate key throws here, as in the overload above.
			collection.ForEach(item => result.Add(keySelector(item), valueSelector(item)));
			
			return result;
		}
		
		/// <summary>
		/// Temporarily converts an <see cref="IEnumerable{TSource}"/> to reverse ordering.
		/// </summary>
		public static IEnumerable<TSource> Reverse<TSource>(this IEnumerable<TSource> collection)
		{
			// Lists are read by index at enumeration time, so the output reflects the list as it
			// is then, not when Reverse was called.
			if (collection is IList<TSource>)
			{
				IList<TSource> list = (IList<TSource>)collection;
				for (int i = list.Count - 1; i >= 0; --i)
					yield return list[i];
			}
			else
			{
				TSource[] array;
				// Other sequences are copied into an array before the first item is yielded.
				if (collection is ICollection<TSource>)
				{
					ICollection<TSource> c = (ICollection<TSource>)collection;
					array = new TSource[c.Count];
					c.CopyTo(array, 0);
				}
				else array = collection.ToArray();
				
				for (int i = array.Length - 1; i >= 0; --i)
					yield return array[i];
			}
		}
		
		/// <summary>
		/// Counts an <see cref="IEnumerable{TSource}"/>.
		/// </summary>
		public static int Count<TSource>(this IEnumerable<TSource> collection)
		{
			// A known Count avoids walking the sequence.
			if (collection is ICollection<TSource>)
				return ((ICollection<TSource>)collection).Count;

			int result = 0;
			
			using (IEnumerator<TSource> e = collection.GetEnumerator())
				while (e.MoveNext()) result++;
			return result;
		}
		
		/// <summary>
		/// Counts occurrences of an element inside an <see cref="IEnumerable{TSource}"/>.
		/// </summary>
		public static int Count<TSource>(this IEnumerable<TSource> collection, TSource element)
		{
			int result = 0;
			
			foreach (TSource item in collection)
				if (item.Equals(element))
					result++;
			return result;
		}
		
		/// <summary>
		/// Counts elements inside an <see cref="IEnumerable{TSource}"/> 
		/// matching <see cref="predicate"/>.
		/// </summary>
		public static int Count<TSource>(
			this IEnumerable<TSource> collection, Func<TSource, bool> predicate)
		{
			int result = 0;
			
			foreach (TSource item in collection)
				if (predicate(item))
					result++;
			return result;
		}
		
		/// <summary>
		/// Retrieves the minimum value in an <see cref="IEnumerable{TSource}"/>.
		/// </summary>
		public static TResult Min<TSource, TResult>(this IEnumerable<TSource> collection,
			Func<TSource, TResult> converter, Comparison<TResult> comparison)
		{
			using (IEnumerator<TSource> it = collection.GetEnumerator())
			{
				if (it.MoveNext())
				{
					// The first element is converted here and again inside the loop, so the
					// converter runs twice for it and should have no side effects.
					TResult min = converter(it.Current);
					do
					{
						TResult current = converter(it.Current);
						// The strict < keeps the earliest of several equal minima.
						if (comparison(current, min) < 0)
							min = current;
					} while (it.MoveNext());
					return min;
				}
				else throw new ArgumentException(
					"Sequence must be non-empty", "collection");
			}
		}

		/// <summary>
		/// Retrieves the minimum value in an <see cref="IEnumerable{int}"/>.
		/// </summary>
		public static int Min<TSource>(
			this IEnumerable<TSource> collection, Func<TSource, int> converter)
		{
			// An empty sequence returns int.MaxValue.
			int min = int.MaxValue;
			
			foreach (TSource item in collection)
			{
				int current = converter(item);
				if (current < min)
					min = current;
			}
			return min;
		}

		/// <summary>
		/// Retrieves the minimum value in an <see cref="IEnumerable{float}"/>.
		/// </summary>
		public static float Min<TSource>(
			this IEnumerable<TSource> collection, Func<TSource, float> converter)
		{
			// An empty sequence returns float.MaxValue. A NaN is never less than min, so it is
			// never chosen.
			float min = float.MaxValue;
			
			foreach (TSource item in collection)
			{
				float current = converter(item);
				if (current < min)
					min = current;
			}
			return min;
		}
		
		/// <summary>
		/// Retrieves the maximum value in an <see cref="IEnumerable{TSource}"/>.
		/// </summary>
		public static TResult Max<TSource, TResult>(this IEnumerable<TSource> collection,
			Func<TSource, TResult> converter, Comparison<TResult> comparison)
		{
			using (IEnumerator<TSource> it = collection.GetEnumerator())
			{
				if (it.MoveNext())
				{
					TResult max = converter(it.Current);
					do
					{
						TResult current = converter(it.Current);
						// The strict > keeps the earliest of several equal maxima.
						if (comparison(current, max) > 0)
							max = current;
					} while (it.MoveNext());
					return max;
				}
				else throw new ArgumentException(
					"Sequence must be non-empty", "collection");
			}
		}

		/// <summary>
		/// Retrieves the maximum value in an <see cref="IEnumerable{int}"/>.
		/// </summary>
		public static int Max<TSource>(
			this IEnumerable<TSource> collection, Func<TSource, int> converter)
		{			
			// An empty sequence returns int.MinValue.
			int max = int.MinValue;
			
			foreach (TSource item in collection)
			{
				int current = converter(item);
				if (current > max)
					max = current;
			}
			return max;
		}
		
		/// <summary>
		/// Retrieves the maximum value in an <see cref="IEnumerable{float}"/>.
		/// </summary>
		public static float Max<TSource>(
			this IEnumerable<TSource> collection, Func<TSource, float> converter)
		{
			// float.MinValue is the most negative finite float, so an empty sequence returns it.
			float max = float.MinValue;
			
			foreach (TSource item in collection)
			{
				float current = converter(item);
				if (current > max)
					max = current;
			}
			return max;
		}
        
		/// <summary>
		/// Determines whether an <see cref="IEnumerable{TSource}" /> contains a specified element 
		/// by using the <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static bool Contains<TSource>(this IEnumerable<TSource> collection, TSource element)
		{
			// Defers to the collection's own Contains, which may use that collection's comparer
			// instead of Equals.
			if (collection is ICollection<TSource>)
				return ((ICollection<TSource>)collection).Contains(element);
			
			foreach (TSource item in collection)
				if (item.Equals(element))
					return true;
			return false;
		}
		
		/// <summary>
		/// Determines whether an <see cref="IEnumerable{TSource}" /> contains any specified elements.
		/// </summary>
		public static bool ContainsAny<TSource>(this IEnumerable<TSource> collection, TSource[] elements)
		{
			// Nested scan costs collection length times elements length. Items of the collection
			// must be non-null.
			foreach (TSource u in collection)
				foreach (TSource v in elements)
					if (u.Equals(v))
						return true;
			return false;
		}
		
		/// <summary>
		/// Determines whether an <see cref="IEnumerable{TSource}" /> contains a specified element 
		/// using a <see cref="Func{TSource, TSource, bool}"/> to determine the comparison between items.
		/// </summary>
		public static bool Contains<TSource> (this IEnumerable<TSource> collection, TSource element,
			Func<TSource, TSource, bool> comparison)
		{
			// The array path passes (element, item) while the loop below passes (item, element).
			// The comparison should give the same answer for either order.
			if (collection is Array) //Special case for arrays to use a little more performance
				return Array.FindIndex((TSource[])collection,
				                       item => comparison(element, item)) >= 0;
			
			foreach (TSource item in collection)
				if (comparison(item, element))
					return true;
			return false;
		}
		
		/// <summary>
		/// Concatenates two sequences.
		/// </summary>
		public static IEnumerable<TSource> Concat<TSource> (
			this IEnumerable<TSource> first, TSource second)
		{
			using (IEnumerator<TSource> i = first.GetEnumerator()) 
			{
				while (i.MoveNext())
					yield return i.Current;
			}
			// The single item is yielded after the first sequence is exhausted.
			yield return second;
		}
		
		/// <summary>
		/// Concatenates two sequences.
		/// </summary>
		public static IEnumerable<TSource> Concat<TSource> (
			this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			using (IEnumerator<TSource> i = first.GetEnumerator()) 
			{
				while (i.MoveNext())
					yield return i.Current;
			}
			using (IEnumerator<TSource> i = second.GetEnumerator()) 
			{
				while (i.MoveNext())
					yield return i.Current;
			}
		}
		
		/// <summary>
		/// Applies an action to each item in a sequence.
		/// </summary>
		public static void ForEach<TSource>(this IEnumerable<TSource> collection, Action<TSource> action)
		{
			// Array.ForEach walks the array directly instead of going through an enumerator.
			if (collection is Array) //Special case for arrays to use a little more performance
				Array.ForEach ((TSource[])collection, action);
			else
			{
				using (IEnumerator<TSource> i = collection.GetEnumerator()) 
				{
					while (i.MoveNext())
						action (i.Current);
				}
			}
		}

		/// <summary>
		/// Retrieves the only element in a sequence. An exception is thrown 
		/// if no elements or more than one element exist in the sequence.
		/// </summary>
		public static TSource Single<TSource>(this IEnumerable<TSource> collection)
		{
			using (IEnumerator<TSource> i = collection.GetEnumerator()) 
			{
				if(i.MoveNext())
				{
					TSource result = i.Current;
					// This second MoveNext only checks that no further element exists.
					if (i.MoveNext())
						throw new InvalidOperationException(
							"The collection does not contain exactly one element");
					return result;
				}
				else throw new InvalidOperationException(
					"The collection does not contain exactly one element");
			}
		}
		
		/// <summary>
		/// Converts a <see cref="TSource"/> into an <see cref="IEnumerable{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> AsEnumerable<TSource>(this TSource item)
		{
			yield return item;
		}
		
		/// <summary>
		/// Converts an <see cref="IEnumerable{TSource}"/> into an 
		/// <see cref="IEnumerable{TResult}"/> using a converter function.
		/// </summary>
		public static IEnumerable<TResult> Select<TSource, TResult> (
			this IEnumerable<TSource> collection, Func<TSource, TResult> converter)
		{
			foreach (TSource item in collection)
				yield return converter(item);
		}

		/// <summary>
		/// Correlates the elements of two sequences based on a common key 
		/// and returns an <see cref="IEnumerable{TResult}"/> using a converter function.
		/// </summary>
		public static IEnumerable<TResult> Join<TOuter, TInner, TKey, TResult>(
			this IEnumerable<TOuter> outer, IEnumerable<TInner> inner, 
			Func<TOuter, TKey> outerSelector, Func<TInner, TKey> innerSelector,
			Func<TOuter, TInner, TResult> resultSelector)
		{
			using (IEnumerator<TOuter> oEnum = outer.GetEnumerator()) 
			{
				while (oEnum.MoveNext())
				{
					// The inner sequence is enumerated again for every outer element. The cost is
					// outer times inner, and inner must be re-enumerable.
					using (IEnumerator<TInner> iEnum = inner.GetEnumerator()) 
					{
						while (iEnum.MoveNext())
						{
							// Keys are compared with Equals, so outer keys must be non-null.
							if (outerSelector(oEnum.Current).Equals(innerSelector(iEnum.Current)))
								yield return resultSelector(oEnum.Current, iEnum.Current);
						}
					}
				}
			}
		}

		/// <summary>
		/// Filters an <see cref="IEnumerable{TSource}"/> based on a predicate.
		/// </summary>
		public static IEnumerable<TSource> Where<TSource> (
			this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			foreach (TSource item in collection)
				if (predicate(item))
					yield return item;
		}
		
		/// <summary>
		/// Filters an <see cref="IEnumerable{TSource}"/> for a specific Type belonging
		/// to the base Object type of the sequence.
		/// </summary>
		public static IEnumerable<TResult> OfType<TSource, TResult> (
			this IEnumerable<TSource> collection) where TResult : TSource
		{
			foreach (TSource item in collection)
				if (item is TResult)
					yield return (TResult)item;
		}
		
		/// <summary>
		/// Processes an <see cref="IEnumerable"/> of <see cref="Object"/> into an
		/// <see cref="IEnumerable{TResult}"/>.
		/// </summary>
		public static IEnumerable<TResult> Cast<TResult> (
			this IEnumerable collection)
		{
			foreach (Object item in collection)
				yield return (TResult)item;
		}
		
		/// <summary>
		/// Sorts all the elements of an <see cref="IEnumerable{TSource}"/>
		/// using a key and returns a new <see cref="IEnumerable{TSource}"/>.
		/// WARNING: Performance issues can be a problem with this, avoid using this 
		/// if you do not need to.
		/// </summary>
		public static IEnumerable<TSource> NewOrderBy<TSource, TKey>(
			this IEnumerable<TSource> collection, Func<TSource, TKey> keySelector) where TKey : IComparable<TKey>
		{
			// Sorts a copy, so the source is left unchanged. Adjacent items swap only when the
			// left key is greater, which keeps equal keys in their original order.
			TSource[] result = collection.ToArray();
			int resultLength = result.Length;
			
			for (int z = 1; z < resultLength; z++)
			{
				// Each pass moves the largest remaining key to the end. For 4 items, passes z=1..3
				// compare 3+2+1 = 6 pairs, calling keySelector twice per pair.
				for (int i = 0; i < resultLength - z; i++)
				{
					TKey leftKey = keySelector(result[i]);
					TKey rightKey = keySelector(result[i + 1]);
					
					if (leftKey.CompareTo(rightKey) > 0)
					{	
						TSource tempVal = result[i];
						result[i] = result[i + 1];
						result[i + 1] = tempVal;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Retrieves the last element in an <see cref="IEnumerable{TSource}"/> 
		/// or default(TSource) if no last element exists.
		/// </summary>
		public static TSource Last<TSource>(this IEnumerable<TSource> collection)
		{
			// A sequence that is not a list is walked twice, once by Count and once by ElementAt.
			// An empty sequence returns default(TSource).
			int count = collection.Count();
			
			if (count > 0)
				return collection.ElementAt(count - 1);
			return default(TSource);
		}
		
		public static int Sum<TSource>(this IEnumerable<TSource> collection, Func<TSource, int> selector)
		{
			int sum = 0;
			
			if (collection is Array)
			{
				// The lambda captures sum, so each call adds into the same local.
				Array.ForEach((TSource[])collection, t => sum += selector(t));
				return sum;
			}
			
			foreach (TSource item in collection)
				sum += selector(item);
			return sum;
		}
		
		public static float Sum<TSource>(this IEnumerable<TSource> collection, Func<TSource, float> selector)
		{
			float sum = 0.0f;
			
			if (collection is Array)
			{
				Array.ForEach((TSource[])collection, t => sum += selector(t));
				return sum;
			}
			
			foreach (TSource item in collection)
				sum += selector(item);
			return sum;
		}
		
		/// <summary>
		/// Returns elements from a sequence as long as a specified condition is true.
		/// </summary>
		public static IEnumerable<TSource> TakeWhile<TSource>(
			this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			foreach (TSource item in collection)
			{
				if (predicate(item))
					yield return item;
				else break;	
			}
		}
		
		/// <summary>
		/// Bypasses elements in a sequence as long as a specified condition is true 
		/// and then returns the remaining elements.
		/// </summary>
		public static IEnumerable<TSource> SkipWhile<TSource>(
			this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			using (IEnumerator<TSource> i = collection.GetEnumerator())
			{
				while (i.MoveNext())
				{
					// Once the predicate is false, every remaining item is yielded, even those
					// that would match it again.
					if (!predicate(i.Current))
					{
						do 
						{
							yield return i.Current;
						} while (i.MoveNext());
						yield break;
					}
				}
			}
		}
		
		/// <summary>
		/// Retrieves the element at a specified index in a sequence.
		/// </summary>
		public static TSource ElementAt<TSource>(this IEnumerable<TSource> collection, int index)
		{
			if (collection is IList<TSource>)
				return ((IList<TSource>)collection)[index];
			
			foreach (TSource item in collection)
			{
				// The post-decrement makes index 0 return the first item. A negative index never
				// reaches 0 here, so it runs to the end and throws.
				if (index-- == 0)
					return item;
			}
			throw new ArgumentOutOfRangeException("index");
		}
		
		/// <summary>
		/// Returns a specified number of contiguous elements from the start of a sequence.
		/// </summary>
		public static IEnumerable<TSource> Take<TSource>(this IEnumerable<TSource> collection, int count)
		{
			using (IEnumerator<TSource> i = collection.GetEnumerator()) 
			{
				// count is tested before MoveNext, so no extra element is pulled from the source
				// once count reaches zero. A zero or negative count yields nothing.
				while (count > 0 && i.MoveNext())
				{
					yield return i.Current;
					--count;
				}
			}
		}
		
		/// <summary>
		/// Bypasses a specified number of elements in a sequence and then returns the remaining elements.
		/// </summary>
		public static IEnumerable<TSource> Skip<TSource>(this IEnumerable<TSource> collection, int count)
		{
			if (collection is IList<TSource>)
			{
				IList<TSource> list = (IList<TSource>)collection;
				// Math.Max clamps a negative count to 0, so the list is read from its first index
				// instead of a negative one.
				for (int index = Math.Max(count, 0); index < list.Count; ++index)
					yield return list[index];
			}
			else
			{
				int skipped = 0;
				using (IEnumerator<TSource> i = collection.GetEnumerator())
				{
					while (i.MoveNext())
					{
						// A zero or negative count never satisfies this test, so nothing is
						// skipped.
						if (skipped < count)
							++skipped;
						else yield return i.Current;
					}
				}
			}
		}
		
		/// <summary>
		/// Retrieves the first element in a sequence or default(TSource) if no first element exists.
		/// </summary>
		public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> collection)
		{
			// A null collection returns default(TSource) instead of throwing.
			if (collection != null)
				using (IEnumerator<TSource> i = collection.GetEnumerator())
			{
				if (i.MoveNext())
					return i.Current;
			}
			return default(TSource);
		}
		
		/// <summary>
		/// Returns the first element of a sequence that satisfies a condition or default(TSource).
		/// </summary>
		public static TSource First<TSource>(this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			// Array.Find returns default(TSource) when no element matches, the same as the loop
			// below.
			if (collection is Array)
				return Array.Find((TSource[])collection, predicate);
			
			foreach(TSource item in collection)
				if (predicate(item))
					return item;
			return default(TSource);
		}
		
		/// <summary>
		/// Retrieves the first element in a sequence or default(TSource) if no first element exists.
		/// </summary>
		public static TSource First<TSource>(this IEnumerable<TSource> collection)
		{	
			foreach(TSource item in collection)
				return item;
			return default(TSource);
		}
		
		/// <summary>
		/// Returns the last element of a sequence that satisfies a condition or default(TSource).
		/// </summary>
		public static TSource Last<TSource>(this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			if (collection is Array)
				return Array.FindLast((TSource[])collection, predicate);
			
			// Scanning backwards by index stops at the first match from the end.
			if (collection is IList<TSource>)
			{
				IList<TSource> li = (IList<TSource>)collection;
				for (int i = li.Count - 1; i >= 0; --i)
				{
					TSource val = li[i];
					if (predicate(val))
						return val;
				}
				return default(TSource);
			}
			
			TSource result = default(TSource);
			
			// Without indexing, the whole sequence is scanned and the last match is kept.
			foreach (TSource item in collection)
				if (predicate(item))
					result = item;
			return result;
		}

		/// <summary>
		/// Determines whether all elements of a sequence satisfy a condition.
		/// </summary>
		public static bool TrueForAll<TSource> (
			this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			if (collection is Array) //Special case for arrays to use a little more performance
				return Array.TrueForAll ((TSource[])collection, predicate);
			
			
			foreach (TSource item in collection)
				if (!predicate(item))
					return false;
			return true;
		}
		
		/// <summary>
		/// Determines whether any element of a sequence satisfies a condition.
		/// </summary>
		public static bool Any<TSource> (
			this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			if (collection is Array) //Special case for arrays to use a little more performance
				return Array.Exists ((TSource[])collection, predicate);
			
			
			foreach (TSource item in collection)
				if (predicate(item))
					return true;
			return false;
		}
		
		/// <summary>
		/// Repeats a function for all items in the collection until the predicate is true.
		/// </summary>
		public static void RepeatUntil<TSource>(this IEnumerable<TSource> collection, 
			Action<TSource> action, Predicate<TSource> predicate)
		{
			foreach (TSource item in collection)
			{
				// The action runs before the predicate, so the item that stops the loop is acted
				// on too.
				action(item);
				
				if (predicate(item))
					break;
			}
		}
		
		/// <summary>
		/// Checks whether a single element has a certain <see cref="Predicate{TSource}"/> at any time
		/// inside a collection. If a second element in the loop has the predicate returning true simultaneously,
		/// this will return false. This method is useful for toggle values.
		/// </summary>
		public static bool OneAndOnlyOne<TSource>(this IEnumerable<TSource> collection, Predicate<TSource> predicate)
		{
			bool val = false;
			
			foreach (TSource item in collection)
			{
				if (predicate(item))
				{
					// A second match returns false at once. No match at all also gives false.
					if (!val)
						val = true;
					else return false;
				}
			}
			return val;
		}
				
		/// <summary>
		/// Determines whether two sequences are equal using the default <see cref="EqualityComparer{TSource}"/> for their type.
		/// </summary>
		public static bool SequenceEqual<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			using (IEnumerator<TSource> i = first.GetEnumerator())
			using (IEnumerator<TSource> j = second.GetEnumerator())
			{
				bool iResult;
				bool jResult;
				
				// The non-short-circuit & makes both enumerators advance on every round, so
				// iResult and jResult always describe the same step. With && the second enumerator
				// would not move once the first ran out.
				while ((iResult = i.MoveNext()) & (jResult = j.MoveNext()))
				{
					if (!i.Current.Equals(j.Current))
						return false;
				}
				// The loop ends when at least one side is exhausted. The sequences match only if
				// both ended on the same step; a longer sequence on either side gives false.
				return iResult == jResult;
			}
		}
		
		/// <summary>
		/// Returns distinct elements in a sequence by using the default <see cref="EqualityComparer{TSource}"/>
		/// to compare values.
		/// </summary>
		public static IEnumerable<TSource> Distinct<TSource>(this IEnumerable<TSource> collection)
		{
			// The HashSet comes from a shared pool and is filled as items are yielded. Items
			// already in it are treated as seen.
			GenericReusable<HashSet<TSource>> reusable = HashsetPool<TSource>.Shared;
			HashSet<TSource> hash = reusable.Object;
			using(IEnumerator<TSource> i = collection.GetEnumerator()) 
			{
				while (i.MoveNext())
				{
					if (!hash.Contains(i.Current))
					{
						hash.Add(i.Current);
						yield return i.Current;
					}
				}
			}
		}
		
		/// <summary>
		/// Produces the set union of the two sequences using the default <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> Union<TSource>(this IEnumerable<TSource> first, TSource second)
		{
			// Uses the shared pooled HashSet, as in Distinct.
			GenericReusable<HashSet<TSource>> reusable = HashsetPool<TSource>.Shared;
			HashSet<TSource> hash = reusable.Object;
			
			using(IEnumerator<TSource> i = first.GetEnumerator()) 
			{
				while (i.MoveNext())
				{
					if (!hash.Contains(i.Current))
					{
						hash.Add(i.Current);
						yield return i.Current;
					}
				}
			}
			// The extra item is yielded only if it did not already appear in first.
			if (!hash.Contains(second))
				yield return second;
		}
		
		/// <summary>
		/// Produces the set union of the two sequences using the default <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> Union<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			// Items from both sequences go into one set, so an item is yielded the first time it
			// appears in either sequence.
			GenericReusable<HashSet<TSource>> reusable = HashsetPool<TSource>.Shared;
			HashSet<TSource> hash = reusable.Object;
			
			using(IEnumerator<TSource> i = first.GetEnumerator()) 
			{
				while (i.MoveNext())
				{
					if (!hash.Contains(i.Current))
					{
						hash.Add(i.Current);
						yield return i.Current;
					}
				}
			}
			using(IEnumerator<TSource> i = second.GetEnumerator()) 
			{
				while (i.MoveNext())
				{
					if (!hash.Contains(i.Current))
					{
						hash.Add(i.Current);
						yield return i.Current;
					}
				}
			}
		}
		
		/// <summary>
		/// Produces the set difference of two sequences by using the default <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> Except<TSource>(this IEnumerable<TSource> first, TSource exclude)
		{
			using (IEnumerator<TSource> i = first.GetEnumerator())
			{
				while (i.MoveNext())
				{
					// Calls Equals on each item of first, so those items must be non-null.
					if (!i.Current.Equals(exclude))
						yield return i.Current;
				}
			}
		}
		
		/// <summary>
		/// Produces the set difference of two sequences by using the default <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> Except<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			using (IEnumerator<TSource> first_enum = first.GetEnumerator())
			{
				while (first_enum.MoveNext())
				{
					bool isInSecond = false;
					
					// second is enumerated again for each element of first and must be
					// re-enumerable.
					using (IEnumerator<TSource> second_enum = second.GetEnumerator())
					{
						while (second_enum.MoveNext())
						{
							if (first_enum.Current.Equals(second_enum.Current))
							{
								isInSecond = true;
								break;
							}
						}
					}
					
					if (!isInSecond)
						yield return first_enum.Current;
				}
			}
		}
		
		/// <summary>
		/// Produces the set intersection of two sequences by using the default <see cref="EqualityComparer{TSource}"/>.
		/// </summary>
		public static IEnumerable<TSource> Intersect<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			using (IEnumerator<TSource> first_enum = first.GetEnumerator())
			{
				while (first_enum.MoveNext())
				{
					using (IEnumerator<TSource> second_enum = second.GetEnumerator())
					{
						while (second_enum.MoveNext())
						{
							// Yields once per match in second, so duplicates repeat. For example,
							// first {1} and second {1,1} give 1, 1.
							if (first_enum.Current.Equals(second_enum.Current))
								yield return first_enum.Current;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the index of a certain item in a collection.
		/// </summary>
		public static int IndexOf<TSource>(this IEnumerable<TSource> collection, TSource element)
		{
			int index = 0;
			
			foreach (TSource item in collection)
			{
				// Returns the index of the first match; -1 means no item matched.
				if (item.Equals(element))
					return index;
				index++;
			}
			return -1;
		}
		
		/// <summary>
		/// Returns the middle index in a collection.
		/// </summary>
		public static int MiddleIndex<TSource>(this IEnumerable<TSource> collection)
		{
			int count = collection.Count();
			
			if (count == 0)
				return 0;
			
			// Half the count rounded down, so 5 items give 2 and 4 items give 2.
			int index = count / 2;
			return index;
		}
		
		public static TSource Middle<TSource>(this IEnumerable<TSource> collection)
		{
			int index = collection.MiddleIndex();
			return collection.ElementAt(index);
		}
		
		/// <summary>
		/// Extends an enumerable array of <see cref="KeyValuePair{TKey, TValue}"/> objects and makes it into a 
		/// pair <see cref="Dictionary{TKey, TValue}"/>.
		/// </summary>
		public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this 
			IEnumerable<KeyValuePair<TKey, TValue>> keyValuePairArray)
		{
			Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
			
			foreach (KeyValuePair<TKey, TValue> pair in keyValuePairArray)
				dict.Add(pair.Key, pair.Value);
			return dict;
		}
	}
}
