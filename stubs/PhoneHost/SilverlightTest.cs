// Stand-in for Microsoft.Silverlight.Testing.SilverlightTest, the base class of tests in the
// Silverlight unit test framework, which does not run here. Only the base class itself is given.
namespace Microsoft.Silverlight.Testing
{
    public class SilverlightTest
    {
    }
}
