using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PresetPage : ContentPage
    {
        //--------------------------------------
        // Property
        //--------------------------------------
        ObservableCollection<PresetViewModel> _preset { get; set; }

        VehicleInfoViewModel _vehicleInfo;

        SettingsViewModel _settings;

        //--------------------------------------
        // Variable
        //--------------------------------------
        App _app;

        //--------------------------------------
        // Constructor
        //--------------------------------------
        public PresetPage()
        {
            // Initializes
            InitializeComponent();
            // The page uses the App for the REST server and the category page, so it expects
            // Application.Current to be App.
            _app = (App)Application.Current;
            initPreset();
        }

        //--------------------------------------
        // Initializes
        //--------------------------------------
        void initPreset()
        {
            // Slots are fixed at five. Number is "Preset N", and later code takes the digit at
            // index 7 of it. FileNumber 0 marks an empty slot, and 1 to 5 marks a stored one.
            _preset = new ObservableCollection<PresetViewModel>();
            _preset.Add(new PresetViewModel { Number = "Preset 1", Title = Resx.AppResources.PresetPageTitleEmpty, FileNumber = 0 });
            _preset.Add(new PresetViewModel { Number = "Preset 2", Title = Resx.AppResources.PresetPageTitleEmpty, FileNumber = 0 });
            _preset.Add(new PresetViewModel { Number = "Preset 3", Title = Resx.AppResources.PresetPageTitleEmpty, FileNumber = 0 });
            _preset.Add(new PresetViewModel { Number = "Preset 4", Title = Resx.AppResources.PresetPageTitleEmpty, FileNumber = 0 });
            _preset.Add(new PresetViewModel { Number = "Preset 5", Title = Resx.AppResources.PresetPageTitleEmpty, FileNumber = 0 });

            // Load the file list.
            var file = SFileManager.GetFiles();
            // When no files exist, all five slots keep the empty title and FileNumber 0.
            if (file.Length != 0)
            {
                // Setting out the title of the file that exists.
                for (int j = 0; j < file.Length; j++)
                {
                    // The loop runs from 1 to 5, one value per slot, and stops at the first
                    // matching slot. A file whose prefix matches no slot is ignored.
                    for (int i = 1; i < 6; i++)
                    {
                        var fileName = System.IO.Path.GetFileNameWithoutExtension(file[j]);
                        // A file name such as "md@$3_Drive" matches slot 3. The five-character
                        // prefix is compared, and the slot number in it is a single digit from 1
                        // to 5.
                        if (fileName.Substring(0, 5) == SFileManager.HEADER + i)
                        {
                            // This skips the prefix and the separator at index 5. For example,
                            // "md@$3_Drive" gives the title "Drive".
                            var title = fileName.Substring(6, fileName.Length - 6);
                            _preset[i - 1].Title = title;
                            _preset[i - 1].FileNumber = i;
                            break;
                        }
                    }
                }
            }

            // Set the information to the list.
            lstPreset.ItemsSource = _preset;
        }
    
        //--------------------------------------
        /// Screen transition completion call processing.
        //--------------------------------------
        protected override void OnDisappearing()
        {
            // If you do not call base method, an error may occur.
            base.OnDisappearing();
        }

        //--------------------------------------
        /// List tap processing.
        //--------------------------------------
        async void lstPreset_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var view = sender as ListView;
            // Items in the list are always PresetViewModel, because ItemsSource is _preset.
            var item = e.Item as PresetViewModel;

            // When the item is not registered, display a warning.
            if (item.FileNumber == 0)
            {
                // Slots with FileNumber 0 have no file to load.
                await DisplayAlert(Resx.AppResources.PopupLoad, Resx.AppResources.PopupMessage23, Resx.AppResources.PopupOK);

            // Display a confirmation dialog if you registered the item.
            } else
            {
                // Cancelling the confirmation leaves the emulator and the menu unchanged.
                if (!await DisplayAlert(Resx.AppResources.PopupLoad, Resx.AppResources.PopupMessage24,
                    Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel))
                    return;

                // Load settings file
                var texts = SFileManager.LoadTxt(item.Number.Substring(7) + "_" + item.Title);
                // A stored preset is the vehicle info JSON, then '$', then the settings JSON, as
                // written in PresetDialog. The vehicle info is read up to its own end, so a '$'
                // inside a value (a file path, say) is not taken for the separator.
                var reader = new JsonTextReader(new System.IO.StringReader(texts));

                // These fields hold the last loaded preset and are handed to the category page
                // below.
                _vehicleInfo = JsonSerializer.CreateDefault().Deserialize<VehicleInfoViewModel>(reader);
                _settings = JsonConvert.DeserializeObject<SettingsViewModel>(texts.Substring(reader.LinePosition + 1));

                // When the emulation destination is Lorvitra Connect file set reflects.
                if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.LorvitraConnect)
                {
                    // If you have information about the Lorvitra Connect file.
                    if ((_vehicleInfo.InfoFilePath != null) && (_vehicleInfo.InfoFilePath != ""))
                    {
                        // Write to the Lorvitra Connect file.
                        if (await _app._restServer.setAsyncUpload(_vehicleInfo.InfoFileName, _vehicleInfo.InfoFilePath, _vehicleInfo.InfoFileArray)) 
                            SToast.ShortMessage(Resx.AppResources.PopupMessage25);

                    // When there is no information of Lorvitra Connect
                    } else
                    {
                        // Switching to Rarslim here lets the Rarslim block below run for the same
                        // load. That block must stay after this one.
                        _vehicleInfo.Type = VehicleInfoViewModel.EmulatorType.Rarslim;
                    }
                }

                // When the emulation destination is Rarslim set information.
                if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.Rarslim)
                {
                    // Issues a request to reflect the Rarslim information.
                    if (await _app._restServer.setAsyncGPIO(_vehicleInfo))
                        SToast.ShortMessage(Resx.AppResources.PopupMessage26);
                }

                // When the emulation destination is GPS set information.
                if (_vehicleInfo.Type == VehicleInfoViewModel.EmulatorType.GPS)
                {
                    // Issues a request to reflect the GPS information.
                    if (await _app._restServer.setAsyncGPS(_vehicleInfo))
                        SToast.ShortMessage(Resx.AppResources.PopupMessage27);
                }

                // Reflect the settings in the menu page.
                _app._categoryPage.SetSettings(_settings);
                // The settings are applied before the vehicle info, and both are applied before
                // the page is closed.
                _app._categoryPage.SetVehicleInfo(_vehicleInfo);

                // Leave the preset page only after the emulator requests and the menu update have
                // finished.
                await Navigation.PopAsync();
            }
        }

        //--------------------------------------
        /// Context menu processing save. 
        //--------------------------------------
        async void OnSave(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            var obj = mi.BindingContext as PresetViewModel;

            // In the case of the already recorded item. 
            bool result = true;
            // Only a slot that already holds a preset asks before it is overwritten. An empty slot
            // goes straight to the name prompt.
            if (obj.FileNumber > 0)
                result = await DisplayAlert(Resx.AppResources.PopupSave,
                    Resx.AppResources.PopupMessage28 + "\n" + Resx.AppResources.PopupMessage29,
                    Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel);

            // Save the item.
            if (result)
            {
                // Display a dialog.
                await PresetDialog(Resx.AppResources.PresetPageSave, obj);
            }
        }

        //--------------------------------------
        /// Context menu processing edit. 
        //--------------------------------------
        async void OnModify(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            var obj = mi.BindingContext as PresetViewModel;

            // Display a warning to select an item saved. 
            if (obj.FileNumber == 0)
                await DisplayAlert(Resx.AppResources.PopupModify, Resx.AppResources.PopupMessage30, Resx.AppResources.PopupOK);

            // Display a dialog.
            else
                await PresetDialog(Resx.AppResources.PresetPageModify, obj);
        }

        //--------------------------------------
        /// Context menu processing emptied. 
        //--------------------------------------
        async void OnEmpty(object sender, EventArgs e)
        {
            var mi = ((MenuItem)sender);
            var obj = mi.BindingContext as PresetViewModel;

            // Display a warning to select an item saved.
            if (obj.FileNumber == 0)
                await DisplayAlert(Resx.AppResources.PopupDelete, Resx.AppResources.PopupMessage30, Resx.AppResources.PopupOK);

            // Display the deletion confirmation dialog.
            else
            {
                if (await DisplayAlert(Resx.AppResources.PopupDelete, Resx.AppResources.PopupMessage31,
                                       Resx.AppResources.PopupOK, Resx.AppResources.PopupCancel))
                {
                    // Getting the index of the selected.
                    SFileManager.DeleteTxt(obj.FileNumber + "_" + obj.Title);
                    // IndexOf finds the slot by reference. The bound item is one of the five
                    // objects in _preset.
                    int i = _preset.IndexOf(obj);

                    // Revert to the initial state of the selected item. 
                    _preset.ElementAt(i).Title = Resx.AppResources.PresetPageTitleEmpty;
                    // A FileNumber of 0 makes Load, Modify and Empty treat this slot as
                    // unregistered.
                    _preset.ElementAt(i).FileNumber = 0;

                    // Reload to reflect the information on a list.
                    lstPreset.ItemsSource = null;
                    // This resets the list so the cleared slot shows the empty title again.
                    lstPreset.ItemsSource = _preset;
                }
            }
        }

        //--------------------------------------
        /// Register or edit the information of the preset.
        //--------------------------------------
        async System.Threading.Tasks.Task PresetDialog(string title, PresetViewModel item)
        {
            // Generate a dialog.
            var config = new Acr.UserDialogs.PromptConfig()
            {
                // Basic setting.
                InputType = Acr.UserDialogs.InputType.Name,
                IsCancellable = true,
                Title = title
            };

            // Default value in the case of the Edit.
            if (title == Resx.AppResources.PresetPageModify)
                config.Text = item.Title;

            // The dialog returns Ok false when cancelled, and then nothing is changed.
            var result = await Acr.UserDialogs.UserDialogs.Instance.PromptAsync(config);

            // If dialog do not be cancelled.
            if (result.Ok)
            {
                // The case of empty or no changes, display a warning.
                if ((result.Text == "") || (result.Text == Resx.AppResources.PresetPageTitleEmpty))
                {
                    // An empty name, or one equal to the empty-slot title, is rejected so that a
                    // stored slot never looks empty.
                    await DisplayAlert(Resx.AppResources.PopupOK, Resx.AppResources.PopupMessage32, Resx.AppResources.PopupOK);

                // Target file is saved. 
                } else
                {
                    // Get the index of the read.
                    var index = _preset.IndexOf(item);
                    // Number is "Preset N", so Substring(7) gives N. This makes the file name
                    // "N_title", the same form that loading uses.
                    string number = _preset.ElementAtOrDefault(index).Number.Substring(7);

                    // The dialog title string decides the action, so callers must pass exactly
                    // PresetPageSave or PresetPageModify.
                    if (title == Resx.AppResources.PresetPageSave)
                    {
                        // Delete the target file only once a name is given, then save the new file.
                        SFileManager.DeleteTxt(item.FileNumber + "_" + item.Title);
                        string name = number + "_" + result.Text;
                        // This produces the two JSON parts joined by '$', the form that
                        // lstPreset_ItemTapped splits apart.
                        string text = JsonConvert.SerializeObject(_app._categoryPage.GetVehicleInfo())
                                     + "$" + JsonConvert.SerializeObject(_app._categoryPage.GetSettings());
                        SFileManager.SaveTxt(name, text);
                    }
                    else if (title == Resx.AppResources.PresetPageModify)
                    {
                        // Rename the file.
                        var oldName = number + "_" + _preset.ElementAtOrDefault(index).Title;
                        // Only the title part changes. The slot number stays the same, so the file
                        // stays with this slot.
                        var newName = number + "_" + result.Text;

                        // Renaming moves the existing file, so the stored vehicle info and
                        // settings are kept.
                        SFileManager.MoveTxt(oldName, newName);
                    }

                    // Stores the new title and number.
                    _preset.ElementAtOrDefault(index).Title = result.Text;
                    // The slot index is zero-based and FileNumber is one-based. For example, index
                    // 2 gives FileNumber 3, which marks the slot as stored.
                    _preset.ElementAtOrDefault(index).FileNumber = index + 1;

                    // Reload to reflect the information on a list.
                    lstPreset.ItemsSource = null;
                    // Setting ItemsSource to null and then back makes the ListView rebuild its
                    // rows from the changed items.
                    lstPreset.ItemsSource = _preset;
                }
            }
        }
    }
}
