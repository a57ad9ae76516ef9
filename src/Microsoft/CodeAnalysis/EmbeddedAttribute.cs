/*
 * Declares an empty attribute class that is visible only inside this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
