/*
 * Order type that adds nothing to FullSchoolOutOrder except its display names and its own table,
 * ORD_Spravka_Full_Extern_OUT.
 */
using Contracts.Attributes;
using BLToolkit.DataAccess;

namespace DB.Objects.Orders.StudentOrders
{
    [RussianNames("Приказ о выпуске из полной средней школы по системе эктернат со справкой", "Приказ о выпуске из полной средней школы по системе эктернат со справкой")]
    [TableName("ORD_Spravka_Full_Extern_OUT")]
    public class SpravkaFullSchoolExternOutOrder : FullSchoolOutOrder
    {
    }
}
