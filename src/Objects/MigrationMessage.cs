/*
 * A persisted message from one application server to another, with a free-text receiver, a type, a
 * byte body and a delivered flag. It derives from VersionedStuderObject, and each property is a
 * virtual wrapper over a private field with a Russian display label.
 */
using System;
using System.Collections.Generic;
using Contracts.Attributes;


namespace DB.Objects
{
    public class MigrationMessage : VersionedStuderObject
    {
        private ApplicationServer sender;
        private ApplicationServer receiver;
        private string receiverText;
        private string type;
        private bool delivered;
        private byte[] body;

        [RussianNamesAttribute("от", "")]
        public virtual ApplicationServer Sender
        {
            get { return sender; }
            set { sender = value; }
        }

        [RussianNamesAttribute("кому", "")]
        public virtual ApplicationServer Receiver
        {
            get { return receiver; }
            set { receiver = value; }
        }

        [RussianNamesAttribute("кому- текст", "")]
        public virtual string ReceiverText
        {
            get { return receiverText; }
            set { receiverText = value; }
        }

        [RussianNamesAttribute("тема", "")]
        public virtual string Type
        {
            get { return type; }
            set { type = value; }
        }

        [RussianNamesAttribute("доставлено", "")]
        public virtual bool Delivered
        {
            // Nothing shown here sets this flag; it holds whatever was last assigned.
            get { return delivered; }
            set { delivered = value; }
        }

        [RussianNamesAttribute("тело сообщения", "")]
        public virtual byte[] Body
        {
            // The array is stored and returned as the same reference, so changes made by a caller
            // show through.
            get { return body; }
            set { body = value; }
        }
    }
}
