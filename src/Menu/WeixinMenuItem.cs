/*
 * Named group of sub-buttons, serialized as name plus a sub_button list. It holds no type of its
 * own, and AddMenuItem accepts up to five children, throwing a plain Exception on the sixth.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenuItem : WeixinMenuItemBase
    {
        [JsonProperty("name")]
        public string Text { get; set; }

        [JsonProperty("sub_button")]
        public List<WeixinMenuItemBase> Items { get; set; }

        private readonly int _maxItemsCount;
        public WeixinMenuItem(string text)
        {
            Text = text;
            _maxItemsCount = 5;
            Items = new List<WeixinMenuItemBase>(_maxItemsCount);
        }

        public void AddMenuItem(WeixinMenuItemBase weixinMenuItemBase)
        {
            // Same capacity rule as WeixinMenu, but with five slots fixed in the constructor.
            if (Items.Count >= _maxItemsCount)
            {
                throw new Exception("the item count over the maxItemCount");
            }

            Items.Add(weixinMenuItemBase);
        }
    }
}
