/*
 * Checks which page the app starts on, given the network the phone is connected to or the networks
 * in range.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace SelvaLix.Tests
{
    public class StartTests
    {
        [Fact]
        public void On_a_SOLSARA_hotspot_the_app_starts_on_the_login_page() => Phone.Run(async phone =>
        {
            phone.Start(connected: "SOLSARA-9_0001");
            phone.WaitFor("page: LoginPage");
        });

        [Fact]
        public void Elsewhere_it_starts_on_the_device_list_of_the_SOLSARA_hotspots_in_range() => Phone.Run(async phone =>
        {
            phone.Start("HomeNet", "SOLSARA-9_0001", "Cafe", "SOLSARA-5P_0002");
            phone.WaitFor("page: SOLSARAListPage");
            var list = phone.OnMain(() => phone.App.MainPage.FindByName<ListView>("listViewSOLSARA"));
            // The list is filled after the page appears, so the test waits for ItemsSource; only
            // the SOLSARA names remain, in scan order.
            phone.WaitUntil(() => list.ItemsSource != null);
            var shown = phone.OnMain(() => ((IEnumerable<WiFiModel>)list.ItemsSource).Select(w => w.SSID).ToArray());
            Assert.Equal(new[] { "SOLSARA-9_0001", "SOLSARA-5P_0002" }, shown);
        });
    }
}
