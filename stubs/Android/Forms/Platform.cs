// Stand-in for Xamarin.Forms.Platform.Android: the activity that loads the Forms application,
// the page renderer base class, and the part that follows the pages shown (renderers,
// appearing and disappearing, navigation, alerts).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class PageRenderer : ViewGroup, IRegisterable
    {
        public PageRenderer(Context context) : base(context)
        {
        }

        public Page Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (Page)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<Page>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public class FormsAppCompatActivity : Activity
    {
        Platform _platform;

        /// <summary>
        /// These are only stored here; Xamarin.Forms inflates these layouts for its tab bar and
        /// toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected void LoadApplication(Application application)
        {
            _platform = new Platform(this);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, async (page, alert) =>
            {
                // Android shows a dialog; here the alert becomes one line asked on the screen, and
                // a reply of "accept" or of the accept button's own text counts as accepted. Any
                // other reply, including null, gives false.
                var buttons = alert.Accept == null ? alert.Cancel : alert.Accept + "/" + alert.Cancel;
                var answer = await Screen.Ask($"alert: {alert.Title} | {alert.Message} | {buttons}");
                alert.SetResult(answer == "accept" || (answer != null && answer == alert.Accept));
            });
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    _platform.SetPage(application.MainPage);
            };
            _platform.SetPage(application.MainPage);
        }

        /// <summary>The back button: the page decides, else the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (Application.Current?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }
    }

    /// <summary>Follows the pages shown: each gets IsPlatformEnabled, its registered renderer and appearing.</summary>
    public class Platform
    {
        static readonly Dictionary<VisualElement, PageRenderer> Renderers = new Dictionary<VisualElement, PageRenderer>();
        readonly Activity _activity;
        Page _root;

        internal Platform(Activity activity) => _activity = activity;

        public static PageRenderer GetRenderer(VisualElement element) =>
            Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        internal void SetPage(Page page)
        {
            if (_root != null)
                Hide(_root);
            _root = page;
            if (page != null)
                Show(page);
        }

        void Show(Page page)
        {
            page.IsPlatformEnabled = true;
            if (!Renderers.ContainsKey(page))
            {
                var renderer = Registrar.Registered.GetHandlerForObject<PageRenderer>(page, _activity);
                if (renderer != null)
                {
                    Renderers[page] = renderer;
                    renderer.SetElement(page);
                    // Each renderer is laid out once at the fixed 1080 by 1920 size, not at the
                    // size the activity's window gives it.
                    renderer.Layout(0, 0, 1080, 1920);
                }
                Follow(page);
            }
            Screen.Show($"page: {page.GetType().Name} \"{page.Title}\"");
            foreach (var child in Shown(page))
                Show(child);
            page.SendAppearing();
        }

        void Hide(Page page)
        {
            foreach (var child in Shown(page))
                Hide(child);
            page.SendDisappearing();
        }

        static IEnumerable<Page> Shown(Page page)
        {
            if (page is FlyoutPage flyout)
                return new[] { flyout.Flyout, flyout.Detail }.Where(p => p != null);
            if (page is IPageContainer<Page> container && container.CurrentPage != null)
                return new[] { container.CurrentPage };
            return Enumerable.Empty<Page>();
        }

        void Follow(Page page)
        {
            if (page is NavigationPage navigation)
            {
                var controller = (INavigationPageController)navigation;
                // Pushed: the page below leaves, the new one shows, before the push completes.
                controller.PushRequested += (sender, e) =>
                {
                    Hide(controller.Peek(1));
                    Show(e.Page);
                    // The push completes at once, without the animated transition Android plays.
                    e.Task = System.Threading.Tasks.Task.FromResult(true);
                };
                // Popped: the top page leaves and the one below shows before Popped is raised.
                controller.PopRequested += (sender, e) =>
                {
                    Hide(e.Page);
                    Show(controller.Peek(1));
                    // The pop also completes at once, with no animation.
                    e.Task = System.Threading.Tasks.Task.FromResult(true);
                };
            }
            else if (page is TabbedPage tabbed)
            {
                var current = tabbed.CurrentPage;
                tabbed.CurrentPageChanged += (sender, e) =>
                {
                    // Only the previous and the new current tab are hidden and shown; other tabs
                    // of the TabbedPage get no appearing here.
                    Hide(current);
                    current = tabbed.CurrentPage;
                    Show(current);
                };
            }
        }
    }
}
