/*
 * Header of a replication packet: GUID as text, generation number and time, reply-to value, last
 * sequence number, and the application servers it was generated by and for.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Contracts.DTO.Replication
{
    /// <summary>
    ///     Заголовок пакета репликации.
    /// </summary>
    [Serializable]
    public class Replica
    {
        public string GUID { get; set; }
        public int Generation { get; set; }
        public DateTime GenerationDate { get; set; }
        public string ReplyTo { get; set; }
        public long LastSequenceNumber { get; set; }
        public long GeneratedByAppServerId { get; set; }
        public long GeneratedForAppServerId { get; set; }
    }
}
