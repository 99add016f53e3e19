/*
 * Combines generic and non-generic enumeration with ICollection and adds a typed membership test.
 */
using System.Collections.Generic;

namespace SynTools.Collection {
	public interface IEnumerableCollection<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable, System.Collections.ICollection {
		bool Contains(T item);
	}
}
