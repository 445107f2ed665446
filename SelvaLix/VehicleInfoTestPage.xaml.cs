/*
 * Shows live vehicle data read from the app's REST service and lets the user send modify requests
 * for speed, left and right signal, brake and RPM. Each appearance reads the speed and RPM
 * factors, then starts a one-second timer whose ticks call DoThread to poll vehicle data and fill
 * the test labels. _IsRunningTimer and _appearance are shared by OnAppearing, the timer callback
 * and OnDisappearing, so a timer from an earlier appearance or a hidden page stops itself. Each
 * button handler sends one setAsyncVehicleModify request, and some then re-read a factor into its
 * label.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelvaLix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VehicleInfoTestPage : ContentPage
	{
		// テストタイマー動作中フラグ
		private bool _IsRunningTimer = false;
		// 表示回数 (a timer runs only for the appearance that started it)
		private int _appearance = 0;

		public VehicleInfoTestPage()
		{
			// Builds the labels declared in XAML; every handler below writes to them, so this must
			// run first.
			InitializeComponent();
		}

		//--------------------------------------------------
		// onAppearing
		//--------------------------------------------------
		protected override async void OnAppearing()
		{
			base.OnAppearing();
			// The flag alone cannot tell an old timer from a new one, because hiding and showing
			// again sets it false and then true; the counter on the next line handles that case.
			_IsRunningTimer = true;
			// For example, show, hide, show: the first timer captured 1, _appearance is now 2, so
			// the first timer stops at its next tick while the second keeps running.
			int appearance = ++_appearance;

			// 各種倍率を取得
			App app = (App)Application.Current;
			// The two factors are read one after the other, so the RPM request starts only after
			// the speed label is set.
			int speed = await app._restServer.getAsyncFactor(RESTService.FactorType.Speed);
			labelSpeedFactor.Text = speed.ToString();
			int rpm = await app._restServer.getAsyncFactor(RESTService.FactorType.RPM);
			labelRPMFactor.Text = rpm.ToString();

			// リアルタイム更新用スレッドタイマーを起動
			var _TimeSpan = TimeSpan.FromMilliseconds(1000);
			// The timer starts only after both factor reads finish, so the live updates never start
			// until the two factor labels are filled.
			Device.StartTimer(_TimeSpan, () =>
			{
				// Every tick checks this flag, so clearing it in OnDisappearing (also while the
				// factors are read) ends the timer at the next tick, up to one second later, by
				// returning false; so does a later appearance, which starts its own timer.
				if (! _IsRunningTimer || appearance != _appearance)
				{
					// Returning false tells Device.StartTimer not to schedule this callback again.
					return false;
				}
				else
				{
					// DoThread is async void and not awaited, so the tick returns at once. A
					// request slower than one second can overlap the next tick's request, and the
					// labels then show whichever result arrives last.
					DoThread();
					// Returning true keeps the timer repeating every second.
					return true;
				}
			});
		}

		//--------------------------------------------------
		// OnDisappearing
		//--------------------------------------------------
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// _appearance is left unchanged here; only the next OnAppearing increments it.
			_IsRunningTimer = false;
		}

		//--------------------------------------------------
		// DoThread
		//--------------------------------------------------
		private async void DoThread()
		{
			// 車両データ取得
			App app = (App)Application.Current;
			// A null result skips the block below, so every label keeps its previous value.
			VehicleDataViewModel data = await app._restServer.getAsyncVehicleData();

			// 取得結果を画面へ反映
			if (data != null)
			{
				// 値データを表示
				labelTestSpeed.Text = data.Speed.ToString();
				// Each boolean signal is shown as the text "on" or "off", not as True or False.
				if (data.LeftSignal == false) labelTestLeftSignal.Text = "off";
				else                          labelTestLeftSignal.Text = "on";
				if (data.RightSignal == false) labelTestRightSignal.Text = "off";
				else                           labelTestRightSignal.Text = "on";
				if (data.Brake == false) labelTestBrake.Text = "off";
				else                     labelTestBrake.Text = "on";
				labelTestRPM.Text = data.RPM.ToString();
			}
		}

		//--------------------------------------------------
		// buttonTestSpeedToAnalog_Clicked
		//--------------------------------------------------
		private async void buttonTestSpeedToAnalog_Clicked(object sender, EventArgs e)
		{
			// サーバに現在値を反映するよう要求
			App app = (App)Application.Current;
			// Only sends the request; no label changes, and the speed factor is not re-read here.
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.Speed,RESTService.VehicleModifyItem.SetGPIO);
		}

		//--------------------------------------------------
		// buttonTestSpeedCalibration_Clicked
		//--------------------------------------------------
		private async void buttonTestSpeedCalibration_Clicked(object sender, EventArgs e)
		{
			// 校正開始をサーバへ要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.Speed,RESTService.VehicleModifyItem.SetAdjust);

			// 最新の倍率をサーバから取得
			int speed = await app._restServer.getAsyncFactor(RESTService.FactorType.Speed);
			// Re-reading after the request completes makes the label show the server's speed
			// factor as it stands after the calibration call.
			labelSpeedFactor.Text = speed.ToString();
		}

		//--------------------------------------------------
		// buttonTestLeftSignalToAnalog_Clicked
		//--------------------------------------------------
		private async void buttonTestLeftSignalToAnalog_Clicked(object sender, EventArgs e)
		{
			// サーバに現在値を反映するよう要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.SignalLeft,RESTService.VehicleModifyItem.SetGPIO);
		}

		//--------------------------------------------------
		// buttonTestLeftSignalCalibration_Clicked
		//--------------------------------------------------
		private async void buttonTestLeftSignalCalibration_Clicked(object sender, EventArgs e)
		{
			// 校正開始をサーバへ要求
			App app = (App)Application.Current;
			// This page shows no factor for the signals or the brake, so nothing is re-read after
			// their requests.
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.SignalLeft,RESTService.VehicleModifyItem.SetAdjust);
		}

		//--------------------------------------------------
		// buttonTestRightSignalToAnalog_Clicked
		//--------------------------------------------------
		private async void buttonTestRightSignalToAnalog_Clicked(object sender, EventArgs e)
		{
			// サーバに現在値を反映するよう要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.SignalRight,RESTService.VehicleModifyItem.SetGPIO);
		}

		//--------------------------------------------------
		// buttonTestRightSignalCalibration_Clicked
		//--------------------------------------------------
		private async void buttonTestRightSignalCalibration_Clicked(object sender, EventArgs e)
		{
			// 校正開始をサーバへ要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.SignalRight,RESTService.VehicleModifyItem.SetAdjust);
		}

		//--------------------------------------------------
		// buttonTestBrakeToAnalog_Clicked
		//--------------------------------------------------
		private async void buttonTestBrakeToAnalog_Clicked(object sender, EventArgs e)
		{
			// サーバに現在値を反映するよう要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.Brake,RESTService.VehicleModifyItem.SetGPIO);
		}

		//--------------------------------------------------
		// buttonTestBrakeCalibration_Clicked
		//--------------------------------------------------
		private async void buttonTestBrakeCalibration_Clicked(object sender, EventArgs e)
		{
			// 校正開始をサーバへ要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.Brake,RESTService.VehicleModifyItem.SetAdjust);
		}

		//--------------------------------------------------
		// buttonTestRPMToAnalog_Clicked
		//--------------------------------------------------
		private async void buttonTestRPMToAnalog_Clicked(object sender, EventArgs e)
		{
			// サーバに現在値を反映するよう要求
			App app = (App)Application.Current;
			// Unlike the speed button, the RPM button re-reads its factor after the request.
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.RPM,RESTService.VehicleModifyItem.SetGPIO);

			// 最新の倍率をサーバから取得
			int rpm = await app._restServer.getAsyncFactor(RESTService.FactorType.RPM);
			labelRPMFactor.Text = rpm.ToString();
		}

		//--------------------------------------------------
		// buttonTestRPMCalibration_Clicked
		//--------------------------------------------------
		private async void buttonTestRPMCalibration_Clicked(object sender, EventArgs e)
		{
			// 校正開始をサーバへ要求
			App app = (App)Application.Current;
			await app._restServer.setAsyncVehicleModify(RESTService.VehicleModifyType.RPM,RESTService.VehicleModifyItem.SetAdjust);

			// 最新の倍率をサーバから取得
			int rpm = await app._restServer.getAsyncFactor(RESTService.FactorType.RPM);
			// Same re-read as the RPM analog button, so both RPM buttons leave labelRPMFactor
			// holding the latest server value.
			labelRPMFactor.Text = rpm.ToString();
		}
	} //class
} //namespace
