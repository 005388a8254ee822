/*
 * Models a menu as a capped list of items that Json.NET serializes under the button key. Items are
 * added through AddMenuItem, which enforces the capacity fixed by the private constructor; both
 * factories pass three. Create(text) parses a JSON reply whose selfmenu_info.button array holds
 * entries that either carry a type, turned into a concrete item by CreateMenuItem, or lack one and
 * become a WeixinMenuItem group filled from sub_button.list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sellaro.Weixin.Menu
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WeixinMenu
    {
        [JsonProperty("button")]
        public List<WeixinMenuItemBase> Items { get; set; }

        /// <summary>
        /// Limit checked by AddMenuItem; set once in the constructor.
        /// </summary>
        private readonly int _maxItemsCount;

        public void AddMenuItem(WeixinMenuItemBase weixinMenuItemBase)
        {
            // On a menu from Create, the fourth AddMenuItem call throws a plain Exception, and the
            // items already added stay.
            if (Items.Count >= _maxItemsCount)
            {
                throw new Exception("the item count over the maxItemCount");
            }

            Items.Add(weixinMenuItemBase);
        }

        private WeixinMenu(int maxItemsCount)
        {
            this._maxItemsCount = maxItemsCount;
            // The capacity only presizes the list; the limit comes from the check in AddMenuItem.
            Items = new List<WeixinMenuItemBase>(maxItemsCount);
        }

        public static WeixinMenu Create()
        {
            return new WeixinMenu(3);
        }

        public static WeixinMenu Create(string text)
        {
            // Expects selfmenu_info.button to exist; for other shapes the as casts yield null and
            // the chained lookups then throw.
            var arr = ((JsonConvert.DeserializeObject(text) as JObject)["selfmenu_info"] as JObject)["button"] as JArray;
            var menu = new WeixinMenu(3);
            foreach (var jo in arr)
            {
                var o = (JObject)jo;
                // An entry with a type is a leaf button; one without is treated as a group whose
                // children sit in sub_button.list.
                if (o.ContainsKey("type"))
                {
                    var item = CreateMenuItem(o["type"].ToString(), o);
                    menu.AddMenuItem(item);
                }
                else
                {
                    //sub_button and sub_button 2 level

                    var group = new WeixinMenuItem(o["name"].ToString());
                    foreach (var jo2 in o["sub_button"]["list"] as JArray)
                    {
                        var o2 = (JObject)jo2;
                        // Children go through WeixinMenuItem.AddMenuItem, so a group with six or
                        // more listed entries throws.
                        group.AddMenuItem(CreateMenuItem(o2["type"].ToString(), o2));
                    }
                    // A whole group takes one of the menu's three slots.
                    menu.AddMenuItem(group);
                }
            }
            
            return menu;
        }

        private static WeixinMenuItemBase CreateMenuItem(string type, JObject jToken)
        {
            // Maps the JSON type string to an item class; each Create reads that class's own
            // fields from the same object.
            switch (type)
            {
                case "view":
                    return WeixinMenuView.Create(jToken);
                case "click":
                    return WeixinMenuClicked.Create(jToken);
                case "media_id":
                    return WeixinMenuMediaId.Create(jToken);
                case "miniprogram":
                    return WeixinMenuMiniProgram.Create(jToken);
                case "location_select":
                    return WeixinMenuLoccationSelect.Create(jToken);
                case "view_limited":
                    return WeixinMenuViewLimited.Create(jToken);
                case "pic_sysphoto":
                    return WeixinMenuPicSysPhoto.Create(jToken);
                case "pic_photo_or_album":
                    return WeixinMenuPicPhotoOrAlbum.Create(jToken);
                case "pic_weixin":
                    return WeixinMenuPicWeixin.Create(jToken);
                case "scancode_waitmsg":
                    return WeixinMenuScanCodeWaitMsg.Create(jToken);
                case "scancode_push":
                    return WeixinMenuScanCodePush.Create(jToken);
                default:
                    // An unknown type string aborts the whole parse instead of skipping the entry.
                    throw new ArgumentOutOfRangeException(nameof(type), type, "bad type of weixinmenu");
            }
        }
    }
}
