namespace DevExpress.Mobile.DataGrid.Android {
	public partial class Resource {
		public partial class Color {
			public const int theme_dark_segmented_radio_button_text = 0x7f030000;
			public const int theme_default_segmented_radio_button_text = 0x7f030001;
		}
		public partial class Drawable {
			public const int theme_dark_segment_button = 0x7f020000;
			public const int theme_dark_segment_radio_left = 0x7f020001;
			public const int theme_dark_segment_radio_middle = 0x7f020002;
			public const int theme_dark_segment_radio_right = 0x7f020003;
			public const int theme_default_segment_button = 0x7f020004;
			public const int theme_default_segment_radio_left = 0x7f020005;
			public const int theme_default_segment_radio_middle = 0x7f020006;
			public const int theme_default_segment_radio_right = 0x7f020007;
		}
	}
}
