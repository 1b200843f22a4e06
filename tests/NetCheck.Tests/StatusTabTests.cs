/*
 * Drives the Status tab of the running app by setting wifi and mobile properties through device
 * commands, then polls the screen dump until the status text shows the expected value. The
 * constructor selects tab 0 before each test. Dispose sets mobile back to LTE and disconnected,
 * connects Wi-Fi and waits for all-available, so the next test starts from a working Wi-Fi
 * connection. WaitForStatus and Status read the dump text. The last test calls
 * BasicStatus.HasChange directly and does not use the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Stubs;
using Android.Widget;
using App.Resource;
using Common.App.Resource;
using Framework.Base;
using NetCheck.Andro;
using Xunit;

namespace NetCheck.Tests
{
    /// <summary>
    /// The Status tab on the booted app, with the stand-in internet of stubs/netns.sh.
    /// </summary>
    [Collection("Device")]
    public class StatusTabTests : IDisposable
    {
        private readonly DeviceFixture _Device;

        public StatusTabTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
            // xUnit builds a new instance for each test, so this runs before every test.
            _Device.Run("tab 0");
        }

        public void Dispose()
        {
            _Device.Run("set mobile.subtypeName LTE");
            _Device.Run("set mobile.networkType Lte");
            _Device.Run("set mobile.connected false");
            _Device.Run("set wifi.connected true");
            WaitForStatus(AppText.StatusAllAvailable);
        }

        /// <summary>
        /// Polls every 250 ms for up to 30 s. On timeout it returns the last dump instead of
        /// throwing, so the caller's assertions report the mismatch. With the default a_AlsoShown,
        /// only the status text is compared.
        /// </summary>
        private string WaitForStatus(string a_Status, string a_AlsoShown = "")
        {
            var l_Watch = Stopwatch.StartNew();
            string l_Dump;
            do
            {
                Thread.Sleep(250);
                l_Dump = _Device.Run("dump");
            }
            while ((Status(l_Dump) != a_Status || !l_Dump.Contains(a_AlsoShown)) && l_Watch.ElapsedMilliseconds < 30000);
            return l_Dump;
        }

        private static string Status(string a_Dump)
        {
            // If no TextViewStatus appears in the dump, the failed match gives an empty string,
            // which never equals a status text, so polling goes on.
            return Regex.Match(a_Dump, "id=TextViewStatus text=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void ConnectedWifiEndsAllAvailableWithTimesAndOwnIp()
        {
            // The own IP is asked for after the three checks.
            var l_Dump = WaitForStatus(AppText.StatusAllAvailable, "id=TextViewIpAdress text=\"127.0.0.1\"");

            Assert.Equal(AppText.StatusAllAvailable, Status(l_Dump));
            Assert.Contains("text=\"HomeNet\"", l_Dump);
            Assert.Matches("id=TextViewDnsSpeed text=\"\\d+ msec\"", l_Dump);
            Assert.Matches("id=TextViewHttpSpeed text=\"\\d+ msec\"", l_Dump);
            Assert.Matches("id=TextViewHttpsSpeed text=\"\\d+ msec\"", l_Dump);
            Assert.Contains("id=TextViewIpAdress text=\"127.0.0.1\"", l_Dump);
            Assert.Matches("id=TextViewOwnUrl selected text=\"[a-z.]+\"", l_Dump);
        }

        [Fact]
        public void NoWifiAndNoMobileEndsNoInternet()
        {
            // Waiting for the connected state first makes the later wait see a real change of
            // state instead of a leftover status.
            WaitForStatus(AppText.StatusAllAvailable);
            _Device.Run("set wifi.connected false");
            _Device.Run("set mobile.connected false");

            var l_Dump = WaitForStatus(AppText.StatusNoInternet);

            Assert.Equal(AppText.StatusNoInternet, Status(l_Dump));
            // With no link, the own IP field is cleared.
            Assert.Contains("id=TextViewIpAdress text=\"\"", l_Dump);
        }

        [Fact]
        public void MobileEdgeLinkEndsLowSpeed()
        {
            _Device.Run("set wifi.connected false");
            _Device.Run("set mobile.subtypeName EDGE");
            _Device.Run("set mobile.networkType Edge");
            _Device.Run("set mobile.connected true");

            var l_Dump = WaitForStatus(AppText.StatusLowSpeed);

            Assert.Equal(AppText.StatusLowSpeed, Status(l_Dump));
            // EDGE is shown as 2G: the TextView2G label gets the highlight background.
            Assert.Matches("id=TextView2G background=#FFFFFF00", l_Dump);
        }

        [Fact]
        public void ReopenedAppLeavesNothingOfTheClosedScreenBehind()
        {
            WaitForStatus(AppText.StatusAllAvailable);
            // Keeps the first ActivityMain so the checks at the end can show that, once closed, it
            // is neither updated nor still subscribed.
            var l_Closed = ActivityMain.Instance;
            // The second launch would show the rating reminder over the other tests' screens.
            SettingsTests.Popups.Hide(CommonText.AppRatingRemind);

            // Back closes ActivityMain, so l_Closed no longer has a running screen.
            _Device.Run("back");
            // With no screen running, a popup or list picker cannot show; later ones must still.
            l_Closed.ShowPopup(new PopupMessageParams { MessageText = "closed" });
            l_Closed.ShowListPicker(new ListPickerParams { ListItems = new List<Tuple<string, string>> { Tuple.Create("A", "") } });
            _Device.Run("wait 0");
            // Launches the app again from SplashActivity on the UI thread; this leads to a new
            // ActivityMain.Instance.
            UiThread.Run(() => Screen.Start(typeof(SplashActivity)));
            WaitForStatus(AppText.StatusAllAvailable);
            ActivityMain.Instance.ShowPopup(new PopupMessageParams { MessageText = "open" });
            Assert.Contains("text=\"open\"", _Device.Run("dump"));
            // Dismissing the popup and picking from the list clear both dialogs, so they cover
            // nothing in later tests.
            _Device.Run("tap button_message_ok");
            ActivityMain.Instance.ShowListPicker(new ListPickerParams { ListItems = new List<Tuple<string, string>> { Tuple.Create("A", "") } });
            Assert.Contains("id=ListViewPicker", _Device.Run("dump"));
            _Device.Run("pick 0");
            // Changing the network after the reopen makes the status update; the closed screen
            // must still show all-available.
            _Device.Run("set wifi.connected false");
            _Device.Run("set mobile.connected false");
            WaitForStatus(AppText.StatusNoInternet);
            // Extra time before the checks, so a late update to the closed screen would already
            // have happened.
            _Device.Run("wait 1500");

            Assert.NotSame(l_Closed, ActivityMain.Instance);
            Assert.Equal(AppText.StatusAllAvailable, l_Closed.FindViewById<TextView>(Resource.Id.TextViewStatus).Text);
            // Reads CommonText's non-public static OnLanguageChange field by reflection. No
            // handler may belong to the closed activity or to a FragmentTabStatus attached to it.
            var l_Handlers = ((Delegate)typeof(CommonText).GetField("OnLanguageChange", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).GetInvocationList();
            Assert.DoesNotContain(l_Handlers, h => h.Target == l_Closed || (h.Target is FragmentTabStatus l_Tab && l_Tab.Activity == l_Closed));
        }

        [Fact]
        public void HasChangeTellsServiceFromBasicChanges()
        {
            // Each call builds a new identical status, so changing one copy leaves the others and
            // l_Current as they were.
            Func<BasicStatus> l_Wifi = () => new BasicStatus { InternetSource = InternetSource.Wifi, WifiName = "HomeNet", WifiIp = "1", WifiSpeed = "72 mbit", MobileName = "Telco" };
            var l_Current = l_Wifi();

            Assert.Equal(ChangeStatus.NoChange, l_Current.HasChange(l_Wifi()));
            var l_OtherName = l_Wifi();
            l_OtherName.WifiName = "Cafe";
            // A different Wi-Fi name is a service change, but a different Wi-Fi speed below is
            // only a basic change.
            Assert.Equal(ChangeStatus.ServiceChange, l_Current.HasChange(l_OtherName));
            var l_OtherSpeed = l_Wifi();
            l_OtherSpeed.WifiSpeed = "54 mbit";
            Assert.Equal(ChangeStatus.BasicChange, l_Current.HasChange(l_OtherSpeed));
            // Off Wi-Fi, a mobile detail is a change of service and Wi-Fi details are ignored.
            l_Current.InternetSource = l_OtherName.InternetSource = InternetSource.Mobile;
            // l_OtherName still has WifiName Cafe, yet with both on mobile this now counts as no
            // change.
            Assert.Equal(ChangeStatus.NoChange, l_Current.HasChange(l_OtherName));
            l_OtherName.MobileName = "Other";
            Assert.Equal(ChangeStatus.ServiceChange, l_Current.HasChange(l_OtherName));
        }
    }
}
