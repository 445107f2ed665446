/*
 * Six page identifiers with Vehicle first, so the zero default is Vehicle.
 */
namespace SelvaLix
{
    enum SOLSARAPage
    {
        Vehicle ,
        Camera ,
        ADAS ,
        DVR ,
        FMS,
        ETC
    }
}
