/*
 * Alert contract with long and short variants, each taking one message string.
 */
namespace SelvaLix
{
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }

   
}
