using System;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Objects.Orders;
using DB.Objects.Orders.StudentOrders;
using Xunit;

namespace DB.Tests
{
    public class OrderSlipTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public OrderSlipTests(SchoolDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// A new school with orders К-3 and К-1 dated 2010 and К-2 dated 1 January 2011.
        /// </summary>
        private long SeedOrders()
        {
            var ou = new Ou { OuName = "Школа приказов", OuShortName = "ШП", IsActive = true };
            using (db.Container.Get<IOuDao>().InitializeDbContext())
            {
                db.Container.Get<IOuDao>().Save(ou);
                foreach (var o in new[] { Tuple.Create("К-3", new DateTime(2010, 3, 1)), Tuple.Create("К-1", new DateTime(2010, 2, 1)), Tuple.Create("К-2", new DateTime(2011, 1, 1)) })
                    db.Container.Get<IOrderDao>().Save(new EnterNewOrder { OrderInfo = new OrderInfo { Number = o.Item1, OrderDate = o.Item2, OrderType = OrderType.EnterOldOrder, Ou = ou } });
            }
            return ou.Id;
        }

        [Fact]
        public void AnOrderOfNextFirstJanuaryIsNotInThisYear()
        {
            var ouId = SeedOrders();
            var dao = db.Container.Get<IOrderDao>();
            using (dao.InitializeDbContext())
            {
                Assert.False(dao.IsOrderNumberExist("К-2", new DateTime(2010, 5, 1), ouId));
                Assert.True(dao.IsOrderNumberExist("К-2", new DateTime(2011, 5, 1), ouId));
            }
        }

        [Fact]
        public void FirstFreeOrderNumberIsTheLowestGapOfTheYear()
        {
            var ouId = SeedOrders();
            var dao = db.Container.Get<IOrderDao>();
            using (dao.InitializeDbContext())
            {
                Assert.Equal(2, dao.GetFirstFreeOrderNumber("К-", new DateTime(2010, 5, 1), ouId));
                Assert.Equal(3, dao.GetFirstFreeOrderNumber("К-", new DateTime(2011, 5, 1), ouId));
            }
        }
    }
}
