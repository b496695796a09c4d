/*
 * Writes small dBase III tables to temporary files and checks that DbfTable walks the records in
 * order, reads text fields by name or by position, and skips records flagged as deleted. The KLADR
 * import tests reuse WriteDbf to build their input files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DB.Dao.Kladr.DbfReader;
using Xunit;

namespace DB.Tests.Kladr
{
    public class DbfTableTests
    {
        static DbfTableTests()
        {
            // Code page 866 is only available after this provider is registered; the static
            // constructor does so before WriteDbf first asks for it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Writes a dBase III file of text fields ("NAME:10" is a field NAME of 10 characters) in
        /// code page 866; a record whose first value starts with '*' is written as deleted.
        /// </summary>
        internal static string WriteDbf(string[] fields, params string[][] records)
        {
            // The caller owns the file and deletes it.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");
            var sizes = fields.Select(f => byte.Parse(f.Split(':')[1])).ToArray();
            var enc = Encoding.GetEncoding(866);
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write((byte) 3);
                w.Write(new byte[] { 124, 1, 1 });
                w.Write((uint) records.Length);
                // Header length is 32 bytes of file header, 32 per field descriptor and 1
                // terminator; two fields give 97.
                w.Write((ushort) (32 + 32 * fields.Length + 1));
                // Record length is one deletion-flag byte plus every field width; NAME:10 and
                // CODE:4 give 15.
                w.Write((ushort) (1 + sizes.Sum(s => s)));
                w.Write(new byte[20]);
                for (var i = 0; i < fields.Length; i++)
                {
                    // Each descriptor takes 32 bytes: 11 for the zero-padded name, type 'C', 4
                    // reserved, the width, and 15 more.
                    var name = new byte[11];
                    Encoding.ASCII.GetBytes(fields[i].Split(':')[0]).CopyTo(name, 0);
                    w.Write(name);
                    w.Write((byte) 'C');
                    w.Write(new byte[4]);
                    w.Write(sizes[i]);
                    w.Write(new byte[15]);
                }
                w.Write((byte) 0x0d);
                foreach (var r in records)
                {
                    w.Write((byte) (r[0].StartsWith("*") ? '*' : ' '));
                    for (var i = 0; i < fields.Length; i++)
                        w.Write(enc.GetBytes((i == 0 ? r[i].TrimStart('*') : r[i]).PadRight(sizes[i])));
                }
                // The byte 0x1A ends the file after the last record.
                w.Write((byte) 26);
            }
            return path;
        }

        [Fact]
        public void ReadsFieldsOfEachRecordAndSkipsDeletedOnes()
        {
            var path = WriteDbf(new[] { "NAME:10", "CODE:4" }, new[] { "Москва", "77" }, new[] { "*Удалена", "1" }, new[] { "Тверь", "69" });
            using (var dbf = new DbfTable(path))
            {
                Assert.True(dbf.Next());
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

        [Fact]
        public void NextIsFalseWhenTheLastRecordIsDeleted()
        {
            var path = WriteDbf(new[] { "NAME:10" }, new[] { "Москва" }, new[] { "*Удалена" });
            using (var dbf = new DbfTable(path))
            {
                Assert.True(dbf.Next());
                Assert.Equal("Москва", dbf.GetString(0).Trim());
                Assert.False(dbf.Next());
            }
            File.Delete(path);
        }
    }
}
