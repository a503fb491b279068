// Stand-in for the host library SPT.Olga.PipeDiscretization (see README): a List<T> with the C++-style names the callers use.
using System.Collections.Generic;

namespace SPT.Olga.PipeDiscretization
{
    public class vector<T> : List<T>
    {
        public vector()
        {
        }

        public vector(IEnumerable<T> items)
            : base(items)
        {
        }

        public void push_back(T item)
        {
            Add(item);
        }

        public int size()
        {
            return Count;
        }
    }
}
