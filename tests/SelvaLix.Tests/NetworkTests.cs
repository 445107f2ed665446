/*
 * Tests that losing the unit's network after login, by turning Wi-Fi off or by joining another
 * network, shows the lost-connection toast and closes the app.
 */
using StandIn;
using Xunit;

namespace SelvaLix.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void Leaving_the_units_network_after_login_toasts_and_closes() => Phone.Run(async phone =>
        {
            phone.LogIn();
            // Turning Wi-Fi off runs on the main thread so that the app sees the change there.
            phone.OnMain(() => WiFi.SetEnabled(false));
            phone.WaitFor("toast: The connection to the SOLSARA unit was lost.");
            Assert.True(phone.Closed);
        });

        [Fact]
        public void Joining_another_network_after_login_toasts_and_closes() => Phone.Run(async phone =>
        {
            phone.LogIn();
            // The home network must be in range before it can be joined.
            phone.OnMain(() => WiFi.AddInRange("HomeNet", "02:00:00:00:01:00", -40));
            phone.OnMain(() => WiFi.Join("HomeNet"));
            phone.WaitFor("toast: The connection to the SOLSARA unit was lost.");
            Assert.True(phone.Closed);
        });
    }
}
