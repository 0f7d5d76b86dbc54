#pragma warning disable 1591

namespace TrackerMobile.Droid {
	
	
	public partial class Resource {
		
		public class Drawable {
			
			/// <summary>Drawable resource 'icon'.</summary>
			public const int icon = 2130837504;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Layout {
			
			/// <summary>Layout resource 'Tabbar'.</summary>
			public const int Tabbar = 2130903040;
			
			/// <summary>Layout resource 'Toolbar'.</summary>
			public const int Toolbar = 2130903041;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			/// <summary>String resource 'mr_button_content_description'.</summary>
			public const int mr_button_content_description = 2131099648;
			
			/// <summary>String resource 'mr_chooser_searching'.</summary>
			public const int mr_chooser_searching = 2131099649;
			
			/// <summary>String resource 'mr_chooser_title'.</summary>
			public const int mr_chooser_title = 2131099650;
			
			/// <summary>String resource 'mr_controller_casting_screen'.</summary>
			public const int mr_controller_casting_screen = 2131099651;
			
			/// <summary>String resource 'mr_controller_close_description'.</summary>
			public const int mr_controller_close_description = 2131099652;
			
			/// <summary>String resource 'mr_controller_collapse_group'.</summary>
			public const int mr_controller_collapse_group = 2131099653;
			
			/// <summary>String resource 'mr_controller_disconnect'.</summary>
			public const int mr_controller_disconnect = 2131099654;
			
			/// <summary>String resource 'mr_controller_expand_group'.</summary>
			public const int mr_controller_expand_group = 2131099655;
			
			/// <summary>String resource 'mr_controller_no_info_available'.</summary>
			public const int mr_controller_no_info_available = 2131099656;
			
			/// <summary>String resource 'mr_controller_no_media_selected'.</summary>
			public const int mr_controller_no_media_selected = 2131099657;
			
			/// <summary>String resource 'mr_controller_pause'.</summary>
			public const int mr_controller_pause = 2131099658;
			
			/// <summary>String resource 'mr_controller_play'.</summary>
			public const int mr_controller_play = 2131099659;
			
			/// <summary>String resource 'mr_controller_stop'.</summary>
			public const int mr_controller_stop = 2131099660;
			
			/// <summary>String resource 'mr_system_route_name'.</summary>
			public const int mr_system_route_name = 2131099661;
			
			/// <summary>String resource 'mr_user_route_category_name'.</summary>
			public const int mr_user_route_category_name = 2131099662;
			
			/// <summary>String resource 'appbar_scrolling_view_behavior'.</summary>
			public const int appbar_scrolling_view_behavior = 2131099663;
			
			/// <summary>String resource 'bottom_sheet_behavior'.</summary>
			public const int bottom_sheet_behavior = 2131099664;
			
			/// <summary>String resource 'character_counter_pattern'.</summary>
			public const int character_counter_pattern = 2131099665;
			
			/// <summary>String resource 'abc_action_bar_home_description'.</summary>
			public const int abc_action_bar_home_description = 2131099666;
			
			/// <summary>String resource 'abc_action_bar_home_description_format'.</summary>
			public const int abc_action_bar_home_description_format = 2131099667;
			
			/// <summary>String resource 'abc_action_bar_home_subtitle_description_format'.</summary>
			public const int abc_action_bar_home_subtitle_description_format = 2131099668;
			
			/// <summary>String resource 'abc_action_bar_up_description'.</summary>
			public const int abc_action_bar_up_description = 2131099669;
			
			/// <summary>String resource 'abc_action_menu_overflow_description'.</summary>
			public const int abc_action_menu_overflow_description = 2131099670;
			
			/// <summary>String resource 'abc_action_mode_done'.</summary>
			public const int abc_action_mode_done = 2131099671;
			
			/// <summary>String resource 'abc_activity_chooser_view_see_all'.</summary>
			public const int abc_activity_chooser_view_see_all = 2131099672;
			
			/// <summary>String resource 'abc_activitychooserview_choose_application'.</summary>
			public const int abc_activitychooserview_choose_application = 2131099673;
			
			/// <summary>String resource 'abc_capital_off'.</summary>
			public const int abc_capital_off = 2131099674;
			
			/// <summary>String resource 'abc_capital_on'.</summary>
			public const int abc_capital_on = 2131099675;
			
			/// <summary>String resource 'abc_search_hint'.</summary>
			public const int abc_search_hint = 2131099676;
			
			/// <summary>String resource 'abc_searchview_description_clear'.</summary>
			public const int abc_searchview_description_clear = 2131099677;
			
			/// <summary>String resource 'abc_searchview_description_query'.</summary>
			public const int abc_searchview_description_query = 2131099678;
			
			/// <summary>String resource 'abc_searchview_description_search'.</summary>
			public const int abc_searchview_description_search = 2131099679;
			
			/// <summary>String resource 'abc_searchview_description_submit'.</summary>
			public const int abc_searchview_description_submit = 2131099680;
			
			/// <summary>String resource 'abc_searchview_description_voice'.</summary>
			public const int abc_searchview_description_voice = 2131099681;
			
			/// <summary>String resource 'abc_shareactionprovider_share_with'.</summary>
			public const int abc_shareactionprovider_share_with = 2131099682;
			
			/// <summary>String resource 'abc_shareactionprovider_share_with_application'.</summary>
			public const int abc_shareactionprovider_share_with_application = 2131099683;
			
			/// <summary>String resource 'abc_toolbar_collapse_description'.</summary>
			public const int abc_toolbar_collapse_description = 2131099684;
			
			/// <summary>String resource 'day_name_format'.</summary>
			public const int day_name_format = 2131099687;
			
			/// <summary>String resource 'full_date_format'.</summary>
			public const int full_date_format = 2131099690;
			
			/// <summary>String resource 'invalid_date'.</summary>
			public const int invalid_date = 2131099688;
			
			/// <summary>String resource 'library_name'.</summary>
			public const int library_name = 2131099686;
			
			/// <summary>String resource 'month_name_format'.</summary>
			public const int month_name_format = 2131099689;
			
			/// <summary>String resource 'status_bar_notification_info_overflow'.</summary>
			public const int status_bar_notification_info_overflow = 2131099685;
			
			/// <summary>String resource 'ApplicationName'.</summary>
			public const int ApplicationName = 2131099692;
			
			/// <summary>String resource 'Hello'.</summary>
			public const int Hello = 2131099691;
			
			/// <summary>String resource 'mr_media_route_button_content_description'.</summary>
			public const int mr_media_route_button_content_description = -1;
			
			/// <summary>String resource 'mr_media_route_chooser_searching'.</summary>
			public const int mr_media_route_chooser_searching = -1;
			
			/// <summary>String resource 'mr_media_route_chooser_title'.</summary>
			public const int mr_media_route_chooser_title = -1;
			
			/// <summary>String resource 'mr_media_route_controller_disconnect'.</summary>
			public const int mr_media_route_controller_disconnect = -1;
			
			/// <summary>String resource 'mr_media_route_controller_no_info_available'.</summary>
			public const int mr_media_route_controller_no_info_available = -1;
			
			/// <summary>String resource 'mr_media_route_controller_pause'.</summary>
			public const int mr_media_route_controller_pause = -1;
			
			/// <summary>String resource 'mr_media_route_controller_play'.</summary>
			public const int mr_media_route_controller_play = -1;
			
			/// <summary>String resource 'mr_media_route_controller_settings_description'.</summary>
			public const int mr_media_route_controller_settings_description = -1;
			
			/// <summary>String resource 'mr_media_route_controller_stop'.</summary>
			public const int mr_media_route_controller_stop = -1;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			/// <summary>Style resource 'MyTheme'.</summary>
			public const int MyTheme = 2131165184;
			
			/// <summary>Style resource 'SplashTheme'.</summary>
			public const int SplashTheme = 2131165185;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
