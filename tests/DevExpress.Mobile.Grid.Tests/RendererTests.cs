using System;
using System.Linq;
using System.Reflection;
using Application = Android.App.Application;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Android;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Native;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Context = Android.Content.Context;
using RadioButton = Android.Widget.RadioButton;

namespace GridTests {
	public class RendererTests {
		[Fact]
		public void PlatformFindsEachRendererByItsElement() {
			// Scanning works because the mocked services return every loaded assembly.
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
			Type[][] pairs = { new[] { typeof(TextEditor), typeof(TextEditorRenderer) }, new[] { typeof(TouchLockView), typeof(TouchLockViewRenderer) }, new[] { typeof(DateEdit), typeof(DateEditRenderer) }, new[] { typeof(DXDateEditor), typeof(DXDateEditorRenderer) }, new[] { typeof(AdornerView), typeof(AdornerViewRenderer) }, new[] { typeof(PullToRefreshView), typeof(AndroidPullToRefreshViewRenderer) }, new[] { typeof(SegmentedButtonControl), typeof(DroidSegmentedButtonControlRenderer) } };
			Assert.All(pairs, pair => Assert.Equal(pair[1], Registrar.Registered.GetHandlerType(pair[0])));
		}
		[Fact]
		public void TextEditorPushesTheEditedTextWhenFocusIsLost() {
			string pushed = null;
			// CanExecute rejects null, so nothing is pushed before text exists.
			TextEditor editor = new TextEditor { HorizontalTextAlignment = TextAlignment.End, SingleLine = true, TextChangedCommand = new Command<string>(text => pushed = text, text => text != null) };
			TextEditorRenderer renderer = new TextEditorRenderer(Application.Context);
			renderer.SetElement(editor);
			InputMethodManager keyboard = (InputMethodManager)Application.Context.GetSystemService(Context.InputMethodService);
			// End alignment with SingleLine becomes End | Top gravity.
			Assert.Equal(GravityFlags.End | GravityFlags.Top, renderer.Control.Gravity);
			Assert.True(renderer.Control.IsSingleLine);
			renderer.Control.RequestFocus();
			Assert.True(keyboard.IsActive(renderer.Control));
			editor.Text = "edited";
			// The text is pushed only when focus leaves, so the check comes after ClearFocus.
			renderer.Control.ClearFocus();
			Assert.False(keyboard.IsActive(renderer.Control));
			Assert.Equal("edited", pushed);
		}
		[Fact]
		public void OverlaysTakeTouchesUnlessInputTransparent() {
			MotionEvent touch = MotionEvent.Obtain(MotionEventActions.Down, 0, 0);
			// TouchLockView consumes touches even without an element.
			Assert.True(new TouchLockViewRenderer(Application.Context).OnTouchEvent(touch));
			AdornerViewRenderer adorner = new AdornerViewRenderer(Application.Context);
			adorner.SetElement(new AdornerView());
			Assert.True(adorner.OnTouchEvent(touch));
			adorner.Element.InputTransparent = true;
			// An input-transparent adorner lets touches pass through.
			Assert.False(adorner.OnTouchEvent(touch));
		}
		[Fact]
		public void DateEditFieldFollowsColoursAndFont() {
			Application.Context.Resources.DisplayMetrics.Density = 2;
			DateEdit dateEdit = new DateEdit { FontColor = Color.Red };
			DateEditRenderer renderer = new DateEditRenderer(Application.Context);
			renderer.SetElement(dateEdit);
			// CurrentTextColor is an int, so the colour is compared as ARGB.
			Assert.Equal(Color.Red.ToAndroid().ToArgb(), renderer.Control.CurrentTextColor);
			dateEdit.BackgroundColor = Color.Blue;
			dateEdit.FontColor = Color.Green;
			dateEdit.Font = Font.SystemFontOfSize(12);
			Assert.Equal(Color.Blue.ToAndroid(), renderer.Control.BackgroundColor);
			Assert.Equal(Color.Green.ToAndroid().ToArgb(), renderer.Control.CurrentTextColor);
			// At density 2, a 12-unit font gives a TextSize of 24 px.
			Assert.Equal(24, renderer.Control.TextSize);
		}
		[Fact]
		public void DateEditorTapOpensAPickerThatSetsTheDate() {
			DXDateEditor editor = new DXDateEditor { Date = new DateTime(2020, 3, 5) };
			new DXDateEditorRenderer(Application.Context).SetElement(editor);
			TapGestureRecognizer tap = (TapGestureRecognizer)editor.GestureRecognizers.Single();
			// The picker prints the current date as [yyyy-MM-dd] and reads the new date from
			// standard input.
			string shown = ConsoleIO.Run("2021-12-24\n", () => tap.Command.Execute(null));
			Assert.Contains("[2020-03-05]", shown);
			Assert.Equal(new DateTime(2021, 12, 24), editor.Date);
		}
		[Fact]
		public void PullToRefreshBarFollowsItsView() {
			PullToRefreshView view = new PullToRefreshView { BarColor = Color.Red };
			AndroidPullToRefreshViewRenderer renderer = new AndroidPullToRefreshViewRenderer(Application.Context);
			renderer.SetElement(view);
			// The bar stays invisible until the view's Visibility is true.
			Assert.Equal(ViewStates.Invisible, renderer.Control.Visibility);
			Assert.Equal(Color.Red, renderer.Control.BarColor);
			view.Progress = 40;
			view.Visibility = true;
			view.BarColor = Color.Blue;
			Assert.Equal(40, renderer.Control.Progress);
			Assert.Equal(ViewStates.Visible, renderer.Control.Visibility);
			Assert.Equal(Color.Blue, renderer.Control.BarColor);
		}
		[Fact]
		public void SegmentedButtonsFollowTheControlAndTheTheme() {
			SegmentedButtonControl control = new SegmentedButtonControl();
			foreach(string text in new[] { "A", "B", "C", "D" })
				control.Buttons.Add(new SegmentedButton { Text = text });
			DroidSegmentedButtonControlRenderer renderer = new DroidSegmentedButtonControlRenderer(Application.Context);
			renderer.SetElement(control);
			RadioGroup group = renderer.Control;
			Func<int, int> background = index => group.GetChildAt(index).BackgroundResource;
			// The first button uses the left drawable, the last the right one, and those between
			// the middle one.
			Assert.Equal(new[] { Resource.Drawable.theme_default_segment_radio_left, Resource.Drawable.theme_default_segment_radio_middle, Resource.Drawable.theme_default_segment_radio_middle, Resource.Drawable.theme_default_segment_radio_right }, Enumerable.Range(0, 4).Select(background));
			// Checking a native button sets CheckedButtonIndex, and 702 tests the reverse
			// direction.
			group.Check(group.GetChildAt(2).Id);
			Assert.Equal(2, control.CheckedButtonIndex);
			control.CheckedButtonIndex = 1;
			Assert.True(((RadioButton)group.GetChildAt(1)).Checked);
			ThemeManager.ThemeName = "Dark";
			Assert.Equal(Resource.Drawable.theme_dark_segment_radio_left, background(0));
			// ThemeManager is static, so the theme is reset before other tests run.
			ThemeManager.ThemeName = "Default";
			control.Buttons.Add(new SegmentedButton { Text = "E" });
			group.Check(group.GetChildAt(4).Id);
			Delegate checkedChange = (Delegate)typeof(RadioGroup).GetField(nameof(RadioGroup.CheckedChange), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(group);
			// After the buttons are rebuilt, the group's CheckedChange must still hold a single
			// handler.
			Assert.Single(checkedChange.GetInvocationList());
		}
	}
}
