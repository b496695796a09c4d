using System;
using System.IO;
using System.Linq;
using System.Text;
using Contracts.DTO.Components;
using Contracts.DTO.Dictionaries;
using DB.Dao.Interfaces;
using DB.Objects;
using DB.Services.Interfaces;
using Xunit;

namespace DB.Tests
{
    public class ServiceJobTests : IClassFixture<SchoolDatabase>
    {
        private readonly SchoolDatabase db;

        public ServiceJobTests(SchoolDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void EncryptsForTheServersKeyAndUnderTheSharedKeyAndDecryptsBack()
        {
            var crypto = db.Container.Get<ICryptoService>();
            var data = Encoding.UTF8.GetBytes("личное дело");
            using (db.Container.Get<ISecurityKeyDao>().InitializeDbContext())
            {
                var key = db.Container.Get<ISecurityKeyDao>().GetDbOwnerSecurityKey();
                crypto.GenerateKey(key);
                crypto.Save(key);
                var encrypted = crypto.Encrypt(data, db.School.Id);

                Assert.True(crypto.IsCrypted(encrypted));
                Assert.False(crypto.IsCrypted(data));
                Assert.Equal(data, crypto.Decrypt(encrypted));
            }

            var stream = new MemoryStream();
            using (var encrypt = crypto.GetCryptoStreamForBackup(stream, true))
                encrypt.Write(data, 0, data.Length);
            var backup = stream.ToArray();
            Assert.NotEqual(data, backup.Skip(16).Take(data.Length));
            var decrypted = new MemoryStream();
            using (var decrypt = crypto.GetCryptoStreamForBackup(new MemoryStream(backup), false))
                decrypt.CopyTo(decrypted);
            Assert.Equal(data, decrypted.ToArray());
        }

        [Fact]
        public void StringAndConverterFormsTheReportsUse()
        {
            var strings = db.Container.Get<IStringService>();
            var address = new Address { PostIndex = "662170", Region = "Красноярский край", SettlementType = "с", Settlement = "Малый Улуй",
                                        StreetType = "ул", Street = "Лесная", House = "5", Flat = "2" };
            Assert.Equal("Красноярский край, с Малый Улуй, ул Лесная, д. 5, кв. 2", strings.ToPersonAddressString(address));
            Assert.Equal("662170, Красноярский край, с Малый Улуй, ул Лесная, д. 5, кв. 2", strings.ToOrgAddressString(address));
            Assert.Equal(new[] { "Петров Пётр Петрович", "Да" }, new[] { strings.ToString(new Fio("Петров", "Пётр", "Петрович")), strings.ToString(true) });

            var document = db.Container.Get<IConverterService>().ToDtoDocument(new StudentDocument("04 05", "123456", new DateTime(2013, 3, 1), "ОВД", DocumentType.Passport));
            Assert.Equal(new object[] { DocumentType.Passport, "04 05", "123456", "ОВД" }, new object[] { document.DocumentType, document.Seria, document.Number, document.GivenBy });
        }
    }
}
