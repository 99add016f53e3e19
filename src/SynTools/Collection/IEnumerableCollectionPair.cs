/*
 * Exposes two get-only collections side by side: one of INode<T> items and one of T values.
 */
namespace SynTools.Collection
{
    public interface IEnumerableCollectionPair<T>
    {
        IEnumerableCollection<INode<T>> Nodes { get; }

        IEnumerableCollection<T> Values { get; }

    }
}
