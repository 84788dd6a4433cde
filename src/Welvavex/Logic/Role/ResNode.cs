/*
 * Stores distinct indices and returns them in insertion order through a read cursor. Push rejects
 * repeats and sets the cursor to 0 on the first push. Pop returns the next index, or -1 once the
 * list is exhausted or empty. Popped values stay in the list, so re-pushing one of them is still
 * rejected.
 */
using System.Collections.Generic;
using ZensaRix.Util;
namespace Welvavex.Logic.Role
{

    public class ResNode
    {
        public List<int> indexList;
		public int index = -1;      // 资源加载的 index
		public int count = 0;
		public ResNode()
		{
		}

        public void Push(int aIndex)
        {
            if (null == indexList)
            {
                indexList = new List<int>();
            }
            if (indexList.Contains(aIndex))
            {
                Logger.LogWarning(" Duplicate in resArray!  no way!! ");
                return;
            }
            indexList.Add(aIndex);
            if (-1 == index)
                index = 0;
        }

        public int Pop()
        {
            if (null == indexList || -1 == index || index >= indexList.Count)
            {
                return -1;
            }
            return indexList[index++];
        }

    }


}
