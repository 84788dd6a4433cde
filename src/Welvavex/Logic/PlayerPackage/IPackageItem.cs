/*
 * Declares an item held in a player package: add and remove hooks, an update from a raw object,
 * and id, weight, count, max count and data queries.
 */
using Welvavex.Logic.Scene;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Anim;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Player;
using UnityEngine;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    public interface IPackageItem
    {
        void Add();                     // 加入到包裹
        void Remove();                  // 移出包裹
        void Update(object item);       // 更新
        int Id();                       // 取出id
        float GetItemWeight();          // 获得物品重量
        /// <summary>
        /// Count and max count are floats, like weight.
        /// </summary>
        float GetItemCount();           // 获得物品数量
        float GetItemMaxCount();        // 获得物品最大数量
        object GetData();               // 取出数据
    }
}
