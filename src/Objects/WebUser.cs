namespace DB.Objects
{
    public class WebUser : VersionedStuderObject
    {
        public virtual string Name { get; set; }
        public virtual string Phone { get; set; }
        public virtual string Email { get; set; }
        public virtual ApplicationServer ApplicationServer { get; set; }
        public virtual string UserGuid { get; set; }
        public virtual bool IsBlocked { get; set; }
    }
}
