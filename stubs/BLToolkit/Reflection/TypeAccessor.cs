// Stand-in for BLToolkit's TypeAccessor: the code only names it as a parameter type.
namespace BLToolkit.Reflection
{
    public class TypeAccessor
    {
    }
}
