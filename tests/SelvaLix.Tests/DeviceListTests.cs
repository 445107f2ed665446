using System.Collections.Generic;
using System.Linq;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class DeviceListTests
    {
        [Fact]
        public void Wi_Fi_off_clears_the_list_on_scans_it_and_a_confirmed_tap_joins_the_unit() => Phone.Run(async phone =>
        {
            // The phone starts on no network, with a home network and one unit in range.
            phone.Start(null, "HomeNet", "SOLSARA-9_0001");
            phone.WaitFor("page: SOLSARAListPage");
            var page = phone.OnMain(() => phone.App.MainPage);
            var list = phone.OnMain(() => page.FindByName<ListView>("listViewSOLSARA"));
            var wifi = phone.OnMain(() => page.FindByName<Switch>("switchWiFi"));
            phone.WaitUntil(() => list.ItemsSource != null);

            // Switching Wi-Fi off must both empty the list and turn off the radio.
            phone.OnMain(() => wifi.IsToggled = false);
            Assert.Null(phone.OnMain(() => list.ItemsSource));
            Assert.False(WiFi.Enabled);

            phone.OnMain(() => wifi.IsToggled = true);
            phone.WaitUntil(() => list.ItemsSource != null);
            // Only the unit is listed, because the home network in range is left out.
            Assert.Equal("SOLSARA-9_0001", phone.OnMain(() => ((IEnumerable<WiFiModel>)list.ItemsSource).Single().SSID));

            phone.TapRow(list, 0);
            phone.Answer("alert: Connect to this unit? | SOLSARA-9_0001", "accept");
            phone.WaitFor("page: LoginPage");
            phone.WaitFor("loading hidden");
            Assert.Equal("SOLSARA-9_0001", WiFi.Connected);
            // Joining leaves exactly one configured network, with id 0.
            Assert.Equal(0, WiFi.Configured.Single().NetworkId);
        });

        [Fact]
        public void Joining_over_a_weak_link_warns_and_closes() => Phone.Run(async phone =>
        {
            // The link speed is set before start so that the join already sees a weak link.
            WiFi.LinkSpeed = 6;
            phone.Start(null, "SOLSARA-5P_0002");
            phone.WaitFor("page: SOLSARAListPage");
            var list = phone.OnMain(() => phone.App.MainPage.FindByName<ListView>("listViewSOLSARA"));
            phone.WaitUntil(() => list.ItemsSource != null);

            phone.TapRow(list, 0);
            phone.Answer("alert: Connect to this unit?", "accept");
            phone.Answer("alert: Problem Connecting | The Wi-Fi link to the unit is too weak.", "accept");
            Assert.True(phone.Closed);
        });
    }
}
