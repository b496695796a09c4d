using System.Linq;
using Contracts.DTO.Dictionaries;
using Xunit;

namespace DB.Tests
{
    public class MappingTests
    {
        [Fact]
        public void EveryMappedClassLoadsFromTheCreatedSchema()
        {
            using (var container = new Container(ContainerTests.NewDatabaseFile()))
            using (var session = container.SessionFactory.OpenSession())
            {
                foreach (var entityName in container.SessionFactory.GetAllClassMetadata().Keys)
                    session.CreateCriteria(entityName).SetMaxResults(1).List();

                var classTypes = session.CreateCriteria(typeof (ClassTypeEx)).List<ClassTypeEx>();
                Assert.Equal("10", classTypes.Single(c => c.Key == ClassType.Class10).Text);
            }
        }
    }
}
