using System;
using System.IO;
using System.Text;
using DB.Dao.Kladr.DbfReader;
using Xunit;

namespace DB.Tests.Kladr
{
    public class DbfTableTests
    {
        static DbfTableTests()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Writes a dBase III file with the fields NAME (C, 10) and CODE (N, 4); a record whose text
        /// starts with '*' is written as deleted.
        /// </summary>
        internal static string WriteDbf(params string[][] records)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");
            var fields = new[] { Tuple.Create("NAME", 'C', (byte) 10), Tuple.Create("CODE", 'N', (byte) 4) };
            var enc = Encoding.GetEncoding(866);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte) 3);
                w.Write(new byte[] { 124, 1, 1 });
                w.Write((uint) records.Length);
                w.Write((ushort) (32 + 32 * fields.Length + 1));
                w.Write((ushort) 15);
                w.Write(new byte[20]);
                foreach (var f in fields)
                {
                    var name = new byte[11];
                    Encoding.ASCII.GetBytes(f.Item1).CopyTo(name, 0);
                    w.Write(name);
                    w.Write((byte) f.Item2);
                    w.Write(new byte[4]);
                    w.Write(f.Item3);
                    w.Write(new byte[15]);
                }
                w.Write((byte) 0x0d);
                foreach (var r in records)
                {
                    var deleted = r[0].StartsWith("*");
                    w.Write((byte) (deleted ? '*' : ' '));
                    w.Write(enc.GetBytes(r[0].TrimStart('*').PadRight(10)));
                    w.Write(enc.GetBytes(r[1].PadLeft(4)));
                }
                w.Write((byte) 26);
            }
            return path;
        }

        [Fact]
        public void ReadsFieldsOfEachRecordAndSkipsDeletedOnes()
        {
            var path = WriteDbf(new[] { "Москва", "77" }, new[] { "*Удалена", "1" }, new[] { "Тверь", "69" });
            using (var dbf = new DbfTable(path))
            {
                Assert.Equal("Москва", dbf.GetString("name").Trim());
                Assert.Equal(77, dbf.GetInt(1));
                Assert.True(dbf.Next());
                Assert.Equal("Тверь", dbf.GetString(0).Trim());
                Assert.Equal(69, dbf.GetInt("CODE"));
                Assert.False(dbf.Next());
                Assert.Throws<ArgumentException>(() => dbf.GetString("socr"));
            }
            File.Delete(path);
        }
    }
}
