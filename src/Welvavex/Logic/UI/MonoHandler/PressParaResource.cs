/*
 * Resource press payload. Its empty constructor leaves item_type at the enum's default zero value.
 */
using static ZensaRix.Db.resource_info;
using UnityEngine;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressParaResource : PressParaCard
    {

        public resource_info_data _data;

        public PressParaResource()
        {
        }
    }
}
