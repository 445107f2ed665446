/*
 * Contract with one parameterless Close method, left to each implementing platform.
 */
namespace SelvaLix
{
    public interface ICloseManager
    {
        void Close();
    }
}
