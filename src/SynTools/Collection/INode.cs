/*
 * Declares an empty generic marker interface with no members.
 */
namespace SynTools.Collection
{
    public interface INode<T>
    {
    }
}
