/*
 * Holds two public values of any types as a pair, and the parameterless constructor lets
 * XmlSerializer rebuild it.
 */
namespace SearchManager.ManageData
{
    /// <summary>
    /// XmlSerializer で保存できる値の組
    /// </summary>
    public class Pair<T1, T2>
    {
        public T1 First;
        public T2 Second;

        public Pair() { }
        public Pair(T1 first, T2 second)
        {
            this.First = first;
            this.Second = second;
        }
    }
}
