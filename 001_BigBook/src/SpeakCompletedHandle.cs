/*
 * Signature for callbacks that take no arguments and return nothing.
 */
namespace BigBook
{
    public delegate void SpeakCompletedHandle();
}
