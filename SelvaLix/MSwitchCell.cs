/*
 * A Xamarin.Forms cell that shows a label on the left and a switch on the right. Text flows one
 * way from its bindable property into the label. The On state is kept in step both ways between
 * SwitchOnProperty and the Switch. User toggles go through switcher_Toggled, which updates the
 * property and raises OnChanged.
 */
using System;
using Xamarin.Forms;

namespace SelvaLix
{
	public class MSwitchCell : ViewCell
	{

        Label _label;
        Switch _switch;
		public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(MSwitchCell), default(string), BindingMode.OneWay, propertyChanged: OnLabelTextChanged);

		public static readonly BindableProperty SwitchOnProperty =
            BindableProperty.Create("On", typeof(bool), typeof(MSwitchCell), false, BindingMode.TwoWay, propertyChanged: OnSwitchOnChanged);

		public string Text {
			get => (string)GetValue (LabelTextProperty);
			set => SetValue (LabelTextProperty, value);
		}

		public bool On
		{
            // Reads the Switch directly; SwitchOnProperty follows it, so bindings to it follow the
            // toggle.
            get { return _switch.IsToggled; }
            set
            {
                // Unhooking the handler keeps switcher_Toggled from raising OnChanged a second
                // time during this assignment.
                _switch.Toggled -= switcher_Toggled;
                _switch.IsToggled = value;
                SetValue(SwitchOnProperty, value);
                // Here the sender is the Switch, while switcher_Toggled passes the cell.
                this.OnChanged?.Invoke(_switch, new ToggledEventArgs(_switch.IsToggled));
                _switch.Toggled += switcher_Toggled;
            }
		}

        public event EventHandler<ToggledEventArgs> OnChanged;

        public MSwitchCell()
		{
            _label = new Label { Text = "", TextColor = Color.Black, HorizontalOptions = LayoutOptions.StartAndExpand };
            _switch = new Switch { HorizontalOptions = LayoutOptions.EndAndExpand };
            _switch.Toggled += switcher_Toggled;
            View = new StackLayout
            {
                Padding = new Thickness(15, 10),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { _label, _switch }
            };
        }

        private void switcher_Toggled(object sender, ToggledEventArgs e)
        {
            // This fires OnSwitchOnChanged, which finds IsToggled already equal and stops, so no
            // loop occurs.
            SetValue(SwitchOnProperty, e.Value);
            this.OnChanged?.Invoke(this, e);
        }

        static void OnSwitchOnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = (MSwitchCell)bindable;
            // The values match when the switch itself caused the change, so only outside changes,
            // such as a binding update, reach the On setter.
            if (cell._switch.IsToggled != (bool)newValue)
                cell.On = (bool)newValue;
        }

		static void OnLabelTextChanged (BindableObject bindable, object oldValue, object newValue)
		{
			((MSwitchCell)bindable)._label.Text = (string)newValue;
		}
    }
}
