using System.IO;

// ReSharper disable once CheckNamespace
namespace Contracts.Utils
{
    /// <summary>
    /// Резервная копия БД, из которой восстанавливается база: вызывающий записывает в Stream
    /// полученную (сжатую и зашифрованную) копию, восстановление читает ее с начала.
    /// </summary>
    public class DbBackupInfo
    {
        public DbBackupInfo()
        {
            Stream = new MemoryStream();
        }

        public Stream Stream { get; set; }
    }
}
