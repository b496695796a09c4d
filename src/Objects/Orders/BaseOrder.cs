/*
 * Root order entity whose only member, OrderInfo, is inherited by every order subclass.
 */
using Contracts.Attributes;


namespace DB.Objects.Orders
{
    [RussianNamesAttribute("Приказ")]
    public class BaseOrder : StuderObject
    {
        [RussianNamesAttribute("Информация о приказе")]
        public virtual OrderInfo OrderInfo { get; set; }
    }
}
