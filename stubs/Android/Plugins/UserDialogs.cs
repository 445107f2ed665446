// Stand-in for Acr.UserDialogs (not served by the registry), called members only: the loading
// dialog and the text prompt, shown on the stand-in's screen; a prompt waits for the user's answer.
using System;
using System.Threading.Tasks;
using StandIn;

namespace Acr.UserDialogs
{
    public enum InputType
    {
        Name
    }

    public class PromptConfig
    {
        public InputType InputType { get; set; }
        public bool IsCancellable { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text)
        {
            Ok = ok;
            Text = text;
        }

        public bool Ok { get; }
        public string Text { get; }
    }

    public interface IUserDialogs
    {
        void ShowLoading(string title);
        void HideLoading();
        Task<PromptResult> PromptAsync(PromptConfig config);
    }

    public static class UserDialogs
    {
        static IUserDialogs _instance;

        public static IUserDialogs Instance =>
            _instance ?? throw new InvalidOperationException("UserDialogs.Init(activity) must be called first");

        public static void Init(Android.App.Activity activity) => _instance = new ScreenDialogs();

        class ScreenDialogs : IUserDialogs
        {
            public void ShowLoading(string title) => Screen.Show("loading: " + title);

            public void HideLoading() => Screen.Show("loading hidden");

            /// <summary>The answer is the text entered; no answer (null) cancels when the prompt allows it.</summary>
            public async Task<PromptResult> PromptAsync(PromptConfig config)
            {
                var answer = await Screen.Ask($"prompt: {config.Title} | {config.Text}");
                if (answer == null && config.IsCancellable)
                    return new PromptResult(false, config.Text);
                return new PromptResult(true, answer ?? "");
            }
        }
    }
}
