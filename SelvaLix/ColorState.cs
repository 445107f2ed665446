/*
 * Five named states, with None first so it is the zero default.
 */
namespace SelvaLix
{
    enum ColorState
    {
        None,
        Default,
        Modify,
        Preset,
        Confirm
    }
}
