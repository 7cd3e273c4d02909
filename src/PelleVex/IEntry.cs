/*
 * Declares a single parameterless Func_Init entry method for implementers.
 */
namespace PelleVex
{
    public interface IEntry
    {
        void Func_Init();
    }
}
