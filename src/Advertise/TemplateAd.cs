/*
 * An ad provider over its own ad kind: it shows banners, hides ads and plays videos with finish,
 * skip and failure callbacks.
 */
using System;

namespace Advertise
{
    public interface TemplateAd<T>
    {
        void ShowBanner(T type);
        void HideAd(T adtype);
        void ShowVideo(T videoType, Action onFinishedCallback, Action onSkippedCallback, Action onFailedCallBack);
    }
}
