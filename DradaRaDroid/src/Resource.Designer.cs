#pragma warning disable 1591

namespace DradaRa.Droid {
	
	
	/// <summary>
	///  Fallback for when the Resource Designer does not produce a Resource class
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
		}
		
		public partial class Attribute {
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int facebook = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int icon = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int logo2 = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int search = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int shop = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int white_256 = 2130837509;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f080018
			public const int button1 = 2130968600;
			
			// aapt resource value: 0x7f080007
			public const int button2 = 2130968583;
			
			// aapt resource value: 0x7f080005
			public const int button3 = 2130968581;
			
			// aapt resource value: 0x7f080014
			public const int button4 = 2130968596;
			
			// aapt resource value: 0x7f080015
			public const int button5 = 2130968597;
			
			// aapt resource value: 0x7f08000d
			public const int editText1 = 2130968589;
			
			// aapt resource value: 0x7f080017
			public const int editText2 = 2130968599;
			
			// aapt resource value: 0x7f080003
			public const int imageView1 = 2130968579;
			
			// aapt resource value: 0x7f08001a
			public const int linearLayout1 = 2130968602;
			
			// aapt resource value: 0x7f080013
			public const int linearLayout10 = 2130968595;
			
			// aapt resource value: 0x7f080004
			public const int linearLayout2 = 2130968580;
			
			// aapt resource value: 0x7f080008
			public const int linearLayout3 = 2130968584;
			
			// aapt resource value: 0x7f08000b
			public const int linearLayout4 = 2130968587;
			
			// aapt resource value: 0x7f08000e
			public const int linearLayout5 = 2130968590;
			
			// aapt resource value: 0x7f080016
			public const int linearLayout6 = 2130968598;
			
			// aapt resource value: 0x7f08000f
			public const int linearLayout7 = 2130968591;
			
			// aapt resource value: 0x7f080019
			public const int linearLayout8 = 2130968601;
			
			// aapt resource value: 0x7f080002
			public const int linearLayout9 = 2130968578;
			
			// aapt resource value: 0x7f080012
			public const int progressBar1 = 2130968594;
			
			// aapt resource value: 0x7f080000
			public const int scrollView1 = 2130968576;
			
			// aapt resource value: 0x7f080006
			public const int space1 = 2130968582;
			
			// aapt resource value: 0x7f08000a
			public const int spinner1 = 2130968586;
			
			// aapt resource value: 0x7f08001b
			public const int spinnerTarget = 2130968603;
			
			// aapt resource value: 0x7f080001
			public const int textView1 = 2130968577;
			
			// aapt resource value: 0x7f080011
			public const int textView2 = 2130968593;
			
			// aapt resource value: 0x7f080009
			public const int textView3 = 2130968585;
			
			// aapt resource value: 0x7f08000c
			public const int textView4 = 2130968588;
			
			// aapt resource value: 0x7f080010
			public const int textView5 = 2130968592;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int DeviceNotFound = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Devices = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int login = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ScanLayout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int spinner_layout = 2130903044;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
	}
}
#pragma warning restore 1591
