/*
 * Tests that a menu of click, view and nested mini-program buttons serializes to the platform's
 * button JSON, and that the limits of three top-level and five sub-buttons throw. They also check
 * that a menu is read back from the selfmenu_info form and that an unknown button type is refused.
 * Incoming event and text messages are parsed from platform XML built by one helper, and text and
 * news replies are written back as XML. None of these tests touch a server; each builds its input
 * inline.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sellaro.Weixin.Menu;
using Sellaro.Weixin.Messages;
using Xunit;

namespace Sellaro.Weixin.Tests
{
    public class MenuAndMessageTests
    {
        /// <summary>
        /// Fills three top-level slots: a click, a view and a group holding one mini-program
        /// button, so any further top-level add is a fourth.
        /// </summary>
        private static WeixinMenu SampleMenu()
        {
            var menu = WeixinMenu.Create();
            menu.AddMenuItem(new WeixinMenuClicked("V1001", "Today"));
            menu.AddMenuItem(new WeixinMenuView("https://example.com/", "Site"));
            var group = new WeixinMenuItem("More");
            group.AddMenuItem(new WeixinMenuMiniProgram("wxapp", "pages/index", "https://example.com/mp", "App"));
            menu.AddMenuItem(group);
            return menu;
        }

        [Fact]
        public void Menu_serializes_to_the_platform_button_form()
        {
            // Both sides are parsed into JToken trees and compared with DeepEquals, so property
            // order and whitespace in the expected text don't matter; the actual JSON is the
            // failure message.
            var json = JObject.Parse(JsonConvert.SerializeObject(SampleMenu()));
            var expected = JObject.Parse(@"{""button"":[
                {""type"":""click"",""name"":""Today"",""key"":""V1001""},
                {""type"":""view"",""name"":""Site"",""url"":""https://example.com/""},
                {""name"":""More"",""sub_button"":[{""type"":""miniprogram"",""name"":""App"",""url"":""https://example.com/mp"",""appid"":""wxapp"",""pagepath"":""pages/index""}]}]}");
            Assert.True(JToken.DeepEquals(expected, json), json.ToString());
        }

        [Fact]
        public void Menu_refuses_a_fourth_button_and_a_sixth_sub_button()
        {
            // xUnit's Throws matches the exact type, so this passes only if plain Exception is
            // thrown, not a subclass.
            Assert.Throws<Exception>(() => SampleMenu().AddMenuItem(new WeixinMenuClicked("k", "fourth")));
            var group = new WeixinMenuItem("group");
            // Five sub-buttons fill the group; the sixth add below must throw.
            for (var i = 0; i < 5; i++)
            {
                group.AddMenuItem(new WeixinMenuClicked("k" + i, "item"));
            }
            Assert.Throws<Exception>(() => group.AddMenuItem(new WeixinMenuClicked("k6", "sixth")));
        }

        [Fact]
        public void Menu_is_read_back_from_selfmenu_info_and_an_unknown_type_throws()
        {
            // In this read-back form sub_button is an object whose buttons sit under list, unlike
            // the bare array the serializer writes; scancode_push tests a type the sample menu
            // doesn't use.
            var text = @"{""is_menu_open"":1,""selfmenu_info"":{""button"":[
                {""type"":""click"",""name"":""Today"",""key"":""V1001""},
                {""name"":""More"",""sub_button"":{""list"":[{""type"":""view"",""name"":""Site"",""url"":""https://example.com/""},{""type"":""scancode_push"",""name"":""Scan"",""key"":""S1""}]}}]}}";
            var menu = WeixinMenu.Create(text);

            Assert.Equal("V1001", Assert.IsType<WeixinMenuClicked>(menu.Items[0]).Key);
            var group = Assert.IsType<WeixinMenuItem>(menu.Items[1]);
            Assert.Equal("https://example.com/", Assert.IsType<WeixinMenuView>(group.Items[0]).Url);
            Assert.Equal("S1", Assert.IsType<WeixinMenuScanCodePush>(group.Items[1]).Key);

            // Only the type name changes, so the failure comes from the unknown type, and it must
            // be exactly ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => WeixinMenu.Create(text.Replace("scancode_push", "teleport")));
        }

        private static XElement Incoming(string body)
        {
            // Wraps each body in the header fields every incoming message carries; CreateTime is
            // Unix seconds.
            return XElement.Parse($"<xml><ToUserName>gh_1</ToUserName><FromUserName>o_user</FromUserName><CreateTime>1700000000</CreateTime>{body}</xml>");
        }

        [Fact]
        public void Incoming_messages_are_read_from_the_platform_xml()
        {
            // Comparing with ToUniversalTime makes the check hold whether the parsed CreateTime
            // comes back as UTC or as local time.
            var moment = DateTimeOffset.FromUnixTimeSeconds(1700000000).UtcDateTime;
            var text = new TextMessage();
            text.FromXml(Incoming("<MsgType>text</MsgType><Content>hello</Content>"));
            Assert.Equal(("gh_1", "o_user", "hello"), (text.ToUserName, text.FromUserName, text.Content));

            var scan = new ScanEventMessage();
            scan.FromXml(Incoming("<Event>SCAN</Event><EventKey>42</EventKey><Ticket>TK</Ticket>"));
            Assert.Equal(("42", "TK"), (scan.EventKey, scan.Ticket));
            Assert.Equal(moment, scan.CreateTime.ToUniversalTime());

            var subscribe = new SubscribeEventMessage();
            // The event key arrives as qrscene_42 and is expected as 42, with the prefix removed.
            subscribe.FromXml(Incoming("<Event>subscribe</Event><EventKey>qrscene_42</EventKey>"));
            Assert.Equal("42", subscribe.EventKey);

            // The same body with two items is fed to both photo event types through their shared
            // base type, so both must parse PicList alike.
            var pictures = "<EventKey>6</EventKey><SendPicsInfo><Count>2</Count><PicList><item><PicMd5Sum>aaa</PicMd5Sum></item><item><PicMd5Sum>bbb</PicMd5Sum></item></PicList></SendPicsInfo>";
            PhotoEventMessageBase photo = new PhotoEventMessage(), album = new PhotoAlbumEventMessage();
            photo.FromXml(Incoming("<Event>pic_sysphoto</Event>" + pictures));
            album.FromXml(Incoming("<Event>pic_photo_or_album</Event>" + pictures));
            Assert.Equal(new[] { "aaa", "bbb" }, photo.PicList.Select(x => x.Md5));
            Assert.Equal(("6", moment), (album.EventKey, album.CreateTime.ToUniversalTime()));
            Assert.Equal(2, album.PicList.Count);
        }

        [Fact]
        public void Replies_are_written_as_platform_xml()
        {
            // One day and 250 ms after the epoch must be written as 86400: whole seconds, with the
            // milliseconds dropped.
            var text = new TextMessage { ToUserName = "o_user", FromUserName = "gh_1", Content = "hi", CreateTime = new DateTime(1970, 1, 2).AddMilliseconds(250) }.ToXml();
            Assert.Equal(("text", "o_user", "gh_1", "86400", "hi"), ((string)text.Element("MsgType"), (string)text.Element("ToUserName"), (string)text.Element("FromUserName"), (string)text.Element("CreateTime"), (string)text.Element("Content")));

            var news = new NewsMessage("gh_1", "o_user");
            news.Articles.Add(new NewMessageArticle("T1", "D1", "https://example.com/1.png", "https://example.com/1"));
            news.Articles.Add(new NewMessageArticle("T2", "D2", "https://example.com/2.png", "https://example.com/2"));
            var xml = news.ToXml();
            Assert.Equal("news", (string)xml.Element("MsgType"));
            // ArticleCount must equal the number of articles added, and the items keep the order
            // they were added in.
            Assert.Equal(2, (int)xml.Element("ArticleCount"));
            Assert.Equal(new[] { "T1", "T2" }, xml.Element("Articles").Elements("item").Select(x => (string)x.Element("Title")));
        }
    }
}
