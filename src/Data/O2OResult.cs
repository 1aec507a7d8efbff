/*
 * Declares a type with no members beyond an explicit parameterless constructor.
 */
namespace PelvaLor.Data
{
    public class O2OResult 
    {
        public O2OResult() { }
    }
}
