/*
 * Order type that adds nothing to BasicSchoolOutOrder except its display names and its own table,
 * ORD_Spravka_Basic_Extern_Out.
 */
using Contracts.Attributes;
using BLToolkit.DataAccess;

namespace DB.Objects.Orders.StudentOrders
{
    [RussianNames("Приказ о выпуске из основной школы по системе экстернат со справкой", "Приказ о выпуске из основной школы по системе экстернат со справкой")]
    [TableName("ORD_Spravka_Basic_Extern_Out")]
    public class SpravkaBasicSchoolExternOutOrder : BasicSchoolOutOrder
    {
    }
}
