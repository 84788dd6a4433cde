using System.Collections.Generic;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.PlayerPackage
{
    /// <summary>
    /// The player inventory container, grouped by EPlayerPackageType.
    /// </summary>
    public interface IPlayerPackage
    {
        /// <summary>
        /// 要求初始化的容器类型
        /// </summary>
        /// <param name="type"></param>
        void packType(int type);

        /// <summary>
        /// 获得背包数组列表
        /// </summary>
        /// <returns></returns>
        List<IPackageItem> GetPlayerPackageList();

        /// <summary>
        /// 获得背包物品 字典列表
        /// </summary>
        /// <returns></returns>
        Dictionary<int, IPackageItem> GetPlayerPackageDic(EPlayerPackageType type = EPlayerPackageType.eEquipment);

        /// <summary>
        /// 增加一个物品
        /// </summary>
        /// <param name="item"></param>
        void AddItem(IPackageItem item);

        // 查询当前的包裹是否可以移除
        EPlayerPackageError CheckPackageCanRemove(IPackageItem item);

        /// <summary>
        /// 移除一个物品
        /// </summary>
        /// <param name="item"></param>
        void RemoveItem(IPackageItem item);

        /// <summary>
        /// 移除一个物品
        /// </summary>
        /// <param name="itemId"></param>
        void RemoveItem(EquipData itemId);

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="item"></param>
        void UpdateItem(IPackageItem item);

        // 清空列表
        void Clear();
    }
}
