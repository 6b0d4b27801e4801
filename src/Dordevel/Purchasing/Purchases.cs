/*
 * Catalog of in-app products that Purchaser registers with the store. Each Purchase carries a
 * title that doubles as the store product id, along with success, failure and init-failure
 * callbacks that Purchaser invokes. Any callback left null is skipped. priceStr stays empty until
 * the store's initialization passes a price to SetPrice.
 */
using System;
using UnityEngine;

namespace Dordevel.Purchasing {
    public class Purchases {
        public class Purchase {
            public string title, priceStr = string.Empty;
            public int group;
            public int id;
            public int count;
            public Action callback;
            public Action failCallback;
            public Action failInitCallback;
            public bool consumable;
            /// <summary>
            /// Shared by all Purchase objects; each constructor takes the next value, so ids follow
            /// construction order from 0.
            /// </summary>
            private static int currentId = 0;
            private Sprite m_Sprite;

            public Purchase(string title, int group, bool consumable, int count, Action callback, Action failCallback = null, Action failInitCallback = null) {
                this.title = title;
                this.group = group;
                this.consumable = consumable;
                this.callback = callback;
                this.failCallback = failCallback;
                this.failInitCallback = failInitCallback;
                this.count = count;
                this.id = Purchase.currentId++;
            }

            /// <summary>
            /// Loads Shop/&lt;title&gt; from Resources on the first call and caches it; a null
            /// result is not cached, so the load is retried on the next call.
            /// </summary>
            public Sprite GetSprite() {
                if (m_Sprite == null) {
                    m_Sprite = Resources.Load<Sprite>("Shop/" + title);
                }
                return m_Sprite;
            }

            public void SetPrice(string price) {
                this.priceStr = price;
            }

            public void Success() {
                if (callback != null) {
                    callback();
                }
            }

            public void Fail() {
                if (failCallback != null) {
                    failCallback();
                }
            }

            public void FailInit() {
                if (failInitCallback != null) {
                    failInitCallback();
                }
            }
        }


        /// <summary>
        /// The single non-consumable product: on success it turns ads off and refreshes the menu,
        /// and with no fail callbacks Fail and FailInit do nothing for it.
        /// </summary>
        public static Purchase[] list = new Purchase[] {
            new Purchase(_define.noAdsId, 0, false, 0, () => {
                Advertise.AdManager.GetInstance().TurnOffAdv();
                MenuUIController.GetInstance().UpdateUIInfo();
            })};

    }
}
