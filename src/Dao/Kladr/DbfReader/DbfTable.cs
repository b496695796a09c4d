/*
 * Reads a dBASE-style table file one record at a time. Open parses the fixed header into
 * DbfHeader, then reads 32-byte field descriptors and indexes each field by lowercase name and by
 * ordinal, together with its byte offset in the record. Next moves the cursor forward and skips
 * records that DbfRecord reports as deleted. The GetString and GetInt overloads decode fields from
 * the current record, so they are valid only after Next has returned true. The stream belongs to
 * this object and is released by Close or Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DB.Dao.Kladr.DbfReader
{
    public class DbfTable : IDbfTable, IDisposable
    {
        private FileStream fileStream;
        private DbfHeader header;
        private IDictionary<string, DbfFieldInfo> fieldsByName;
        private IDictionary<int, DbfFieldInfo> fieldsByPos;

        private DbfRecord currentRecord;

        public DbfTable(string fileName)
        {
            Open(fileName);
        }

        public void Dispose()
        {
            Close();
        }

        public void Open(string fileName)
        {
            fileStream = new FileStream(fileName, FileMode.Open);

            // предполагаем что у нас DBF3
            var dbfHeader = new byte[512];
            // Only 32 bytes are read, but the 512-byte buffer is reused as scratch for every
            // descriptor read below.
            fileStream.Read(dbfHeader, 0, 32);
            header = Deserialize<DbfHeader>(dbfHeader);

            fieldsByName = new Dictionary<string, DbfFieldInfo>();
            fieldsByPos = new Dictionary<int, DbfFieldInfo>();

            // Offsets are running sums of field sizes: sizes 8 and 40 give offsets 0 and 8.
            int posInRecord = 0;
            // pos is the zero-based ordinal used by the int overloads. The loop stops when fewer
            // than two header bytes remain, leaving the terminator byte that is read after it.
            int pos = 0;
            // Читаем поля
            while (fileStream.Position < header.HeaderLength - 2)
            {
                // читаем имя поля
                fileStream.Read(dbfHeader, 0, 11);
                // The name runs up to the first zero byte. It is lowercased so that getters, which
                // lowercase their argument, match regardless of case.
                var fieldName = Encoding.ASCII.GetString(dbfHeader, 0, Array.IndexOf(dbfHeader, (byte) 0)).ToLower();

                // читаем тип поля
                fileStream.Read(dbfHeader, 0, 5);
                // Only the first of these five bytes, the type letter, is kept.
                var fieldType = Encoding.ASCII.GetString(dbfHeader, 0, 1);

                // читаем размер поля
                fileStream.Read(dbfHeader, 0, 1);
                // The size is a single byte, so it ranges from 0 to 255.
                var fieldSize = dbfHeader[0];

                // Skips the last 15 descriptor bytes, completing 11+5+1+15 = 32.
                fileStream.Read(dbfHeader, 0, 15);
                var fieldInfo = new DbfFieldInfo
                                    {
                                        Name = fieldName,
                                        Size = fieldSize,
                                        Type = fieldType,
                                        Offset = posInRecord,
                                    };

                // Dictionary.Add throws on a duplicate field name.
                fieldsByName.Add(fieldName, fieldInfo);
                fieldsByPos.Add(pos++, fieldInfo);
                posInRecord += fieldInfo.Size;
            }

            // Consumes the header terminator so the stream sits at the first record.
            fileStream.Read(dbfHeader, 0, 1);

            // The reader starts before the first record: the first Next() reads it.
            currentRecord = null;
        }

        public string GetString(int fieldPos)
        {
            if (!fieldsByPos.ContainsKey(fieldPos))
            {
                throw new ArgumentException(string.Format("Поле номер {0} не существует", fieldPos));
            }

            return currentRecord.GetString(fieldsByPos[fieldPos]);
        }

        public string GetString(string fieldName)
        {
            fieldName = fieldName.ToLower();
            if (!fieldsByName.ContainsKey(fieldName))
            {
                throw new ArgumentException(string.Format("Поле '{0}' не существует", fieldName));
            }

            return currentRecord.GetString(fieldsByName[fieldName]);
        }

        public int GetInt(int fieldPos)
        {
            if (!fieldsByPos.ContainsKey(fieldPos))
            {
                throw new ArgumentException(string.Format("Поле номер {0} не существует", fieldPos));
            }

            return currentRecord.GetInt(fieldsByPos[fieldPos]);
        }

        public int GetInt(string fieldName)
        {
            fieldName = fieldName.ToLower();
            if (!fieldsByName.ContainsKey(fieldName))
            {
                throw new ArgumentException(string.Format("Поле '{0}' не существует", fieldName));
            }

            return currentRecord.GetInt(fieldsByName[fieldName]);
        }

        /// <summary>
        /// Peeks one byte and rewinds. Either end of stream or the dBASE end-of-file marker 26
        /// means no records remain.
        /// </summary>
        public bool IsEof()
        {
            var buffer = new byte[1];
            var readBytes = fileStream.Read(buffer, 0, 1);
            if (readBytes > 0)
            {
                fileStream.Position -= 1;
            }
            return readBytes == 0 || buffer[0] == 26;
        }

        public bool Next()
        {
            bool hasNext = !IsEof();
            if (hasNext)
            {
                currentRecord = ReadRecord();
            }
            // Also false when only deleted records were left before the end.
            return hasNext && currentRecord != null;
        }

        public void Close()
        {
            fileStream.Close();
        }

        /// <summary>
        /// Recurses once per consecutive deleted record, returning null if the end is reached
        /// first.
        /// </summary>
        private DbfRecord ReadRecord()
        {
            if (IsEof())
            {
                return null;
            }
            // Every record occupies exactly HeaderRecordSize bytes.
            var recordContent = new byte[header.HeaderRecordSize];
            fileStream.Read(recordContent, 0, recordContent.Length);

            var dbfRecord = new DbfRecord(recordContent);
            if (dbfRecord.IsDeleted)
            {
                return ReadRecord();
            }
            return dbfRecord;
        }

        private static T Deserialize<T>(byte[] data) where T : struct
        {
            // data must hold at least SizeOf(T) bytes, which are copied into unmanaged memory and
            // marshalled into the struct.
            var size = Marshal.SizeOf(typeof (T));

            var ptr = Marshal.AllocHGlobal(size);
            Marshal.Copy(data, 0, ptr, size);

            var result = (T )Marshal.PtrToStructure(ptr, typeof (T));
            Marshal.FreeHGlobal(ptr);

            return result;
        }        
    }
}
