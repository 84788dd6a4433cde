/*
 * Material press payload: its constructor tags it eMaterial, and it carries an equipment blueprint
 * row plus an itemInfo.
 */
using static ZensaRix.Db.equipment_blueprint_info;
using ZensaRix.NetWork;
using UnityEngine;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressMaterialItem : PressParaCard
    {
        public equipment_blueprint_info_data _data;
        public itemInfo item;

        public PressMaterialItem(){
            item_type = UData.EIDType.eMaterial;
        }
    }
}
