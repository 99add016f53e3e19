/*
 * Collects strings in insertion order, skipping null or empty ones. ToString joins them with
 * ClassConst.sep, so an empty list gives an empty string and a single item gives that item
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;


namespace SynTools
{
    /// <summary>
    /// remplace les SynX,SynX par SynX^SynX
    /// </summary>
    public class SynList
    {
        private List<string> _StringValueList = new List<string>();

        public void Add(string new_string)
        {
            if (!string.IsNullOrEmpty(new_string))
                _StringValueList.Add(new_string);
                
            
        }

        public override string ToString()
        {
            return string.Join(SynTools.ClassConst.sep.ToString(), _StringValueList.ToArray());
        }
    }
}
