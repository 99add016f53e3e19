/*
 * Declares a single method that returns a copy typed only as object, so callers must cast the
 * result.
 */
namespace SynTools.Collection {
	public interface IDeepCopy {
		object CreateDeepCopy();
	}
}
