/*
 * A callback that takes one state value of any type.
 */
namespace Advertise
{
    public delegate void UnityAdsCallBack<T>(T state);
}
