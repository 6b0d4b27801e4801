/*
 * How a shown video ended: finished, skipped or failed.
 */
namespace Advertise
{
    public enum UnityAdState
    {
        FINISHED,
        SKIPPED,
        FAILED
    }
}
