// Stand-in for Android's broadcast delivery: receivers registered by the app get the
// intents whose action their filter names, on the main thread.
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace StandIn
{
    public static class Broadcasts
    {
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();

        public static void Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            // Unlike Android, registering here replays no sticky connectivity broadcast.
            lock (_receivers)
                _receivers.Add((receiver, filter));
        }

        public static void Unregister(BroadcastReceiver receiver)
        {
            lock (_receivers)
                _receivers.RemoveAll(r => r.receiver == receiver);
        }

        public static void Send(Intent intent)
        {
            MainThread.Post(() =>
            {
                List<BroadcastReceiver> receivers;
                lock (_receivers)
                    receivers = _receivers.Where(r => r.filter.Actions.Contains(intent.Action)).Select(r => r.receiver).ToList();
                foreach (var receiver in receivers)
                    receiver.OnReceive(Android.App.Application.Context, intent);
            });
        }
    }
}
