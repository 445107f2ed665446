/*
 * Tests the exit confirmation, reached both through Back and through the first toolbar item, and
 * the cleanup of the Wi-Fi configuration when the app closes.
 */
using StandIn;
using Xunit;

namespace SelvaLix.Tests
{
    public class ExitTests
    {
        [Fact]
        public void Back_asks_first_and_Exit_confirmed_closes_and_removes_the_hotspot_configuration() => Phone.Run(async phone =>
        {
            var category = phone.LogIn();
            phone.Back();
            // Cancel must leave the app running.
            phone.Answer("alert: Exit | Do you want to exit SOLSARA Settings?", "cancel");
            Assert.True(phone.Running);

            phone.Choose(phone.OnMain(() => category.ToolbarItems[0]));
            phone.Answer("alert: Exit | Do you want to exit SOLSARA Settings?", "accept");

            Assert.True(phone.Closed);
            // Closing removes the hotspot configuration.
            Assert.Empty(WiFi.Configured);
        });
    }
}
