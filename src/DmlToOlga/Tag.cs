/*
 * Plain ITag holder; SourceKeyword uses it to parent child keys under a new keyword while reusing
 * the tag dictionary.
 */
using System.Collections.Generic;
using SPTToolBox;

namespace O4W.DmlToOlga
{
    internal class Tag : ITag
    {
        #region ITag Members

        public string ParentTag { get; set; }

        public Dictionary<string, string> TagDictionary { get; set; }

        #endregion
    }
}
