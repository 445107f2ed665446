/*
 * Shows a list cell: one horizontal row with a key label on the left, a value label on the right,
 * a hidden done icon and a tap icon. The KeyName and ValueName bindable properties push each new
 * value into their labels through property-changed callbacks. Command is only stored, and it is
 * run through the static Execute helper.
 */
using Xamarin.Forms;
using System.Windows.Input;
using System.Windows;

namespace SelvaLix
{
    public class DeepCell : ViewCell
    {
        /// <summary>
        /// The default "key" never appears, because the callback runs only when the value changes
        /// and the label starts empty. Setting KeyName to "key" on a new cell therefore leaves the
        /// label blank.
        /// </summary>
        public static readonly BindableProperty KeyNameProperty =
            BindableProperty.Create("KeyName", typeof(string), typeof(DeepCell), "key", BindingMode.TwoWay,
                propertyChanged: OnKeyNameChanged);

        public static readonly BindableProperty ValueNameProperty =
            BindableProperty.Create("ValueName", typeof(string), typeof(DeepCell), "value", BindingMode.TwoWay,
                propertyChanged: OnValueNameChanged);

        public static readonly BindableProperty CommandProperty =
         BindableProperty.Create("Command", typeof(ICommand), typeof(DeepCell), null, BindingMode.TwoWay);



        public Label lalKeyName;
        public Label lalValueName;

        public string KeyName
        {
            get
            {
                return (string)GetValue(KeyNameProperty);
            }
            set
            {
                SetValue(KeyNameProperty, value);
            }
        }

        public string ValueName
        {
            get
            {
                return (string)GetValue(ValueNameProperty);
            }
            set
            {
                SetValue(ValueNameProperty, value);
            }
        }


        public ICommand Command
        {
            get
            {
                return (ICommand)GetValue(CommandProperty);
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        /// <summary>
        /// Does nothing for a null command or when CanExecute(null) is false. The cell never calls
        /// this helper itself.
        /// </summary>
        public static void Execute(ICommand command)
        {
            if (command == null)
            {
                return;
            }
            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }


        public DeepCell()
        {
        
            Image imgText = new Image ();            
            imgText.Source = ImageSource.FromFile("icon_done.png");
            // Nothing in the cell ever makes this icon visible.
            imgText.IsVisible = false;           
            imgText.VerticalOptions = LayoutOptions.Center;            

            lalKeyName = new Label() { Text = "", TextColor = Color.Gray };
            lalKeyName.HorizontalOptions = LayoutOptions.StartAndExpand;

            lalValueName = new Label() { Text = "", TextColor = Color.Gray };
            lalValueName.HorizontalOptions = LayoutOptions.EndAndExpand;

            var layout = new StackLayout
            {
                Padding = new Thickness(15, 10),
                Orientation = StackOrientation.Horizontal,

                VerticalOptions = LayoutOptions.Center,
                
                Children =
                    {
                        lalKeyName,
                        lalValueName,
                        imgText,
                        new Image {Source = ImageSource.FromFile("icon_tap.png"), VerticalOptions = LayoutOptions.Center},
                    },
            };


            View = layout;
        }

        /// <summary>
        /// Only fires after construction, so the labels created in the constructor already exist
        /// when it runs.
        /// </summary>
        private static void OnKeyNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DeepCell)bindable).lalKeyName.Text = (string)newValue;
        }

        private static void OnValueNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((DeepCell)bindable).lalValueName.Text = (string)newValue;
        }

    }
}
