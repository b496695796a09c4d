// Stand-in for BLToolkit's InitContext: the code only names it as a parameter type.
namespace BLToolkit.Reflection
{
    public class InitContext
    {
    }
}
