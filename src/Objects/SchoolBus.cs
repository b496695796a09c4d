/*
 * Versioned persistent entity that adds no properties or behavior to its base.
 */
namespace DB.Objects
{
    public class SchoolBus : VersionedStuderObject
    {
    }
}
