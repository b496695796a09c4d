// Stand-in for BLToolkit's IObjectFactory (BLToolkit is not served by any registry): only the member the code implements.
namespace BLToolkit.Reflection
{
    public interface IObjectFactory
    {
        object CreateInstance(TypeAccessor typeAccessor, InitContext context);
    }
}
