#pragma warning disable 1591

namespace ObtaRel.Droid {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.1.0.5")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		/// <summary>
		///  Bütün xml tanımlayıcıları bulabilirsiniz.
		/// </summary>
		public class Xml {
			
			// aapt resource value: 2131820544
			public const int image_share_filepaths = 2131820544;
			
			// aapt resource value: 2131820545
			public const int standalone_badge = 2131820545;
			
			// aapt resource value: 2131820546
			public const int standalone_badge_gravity_bottom_end = 2131820546;
			
			// aapt resource value: 2131820547
			public const int standalone_badge_gravity_bottom_start = 2131820547;
			
			// aapt resource value: 2131820548
			public const int standalone_badge_gravity_top_start = 2131820548;
			
			// aapt resource value: 2131820549
			public const int standalone_badge_offset = 2131820549;
			
			// aapt resource value: 2131820550
			public const int xamarin_essentials_fileprovider_file_paths = 2131820550;
			
			// Constructor is defined, so that this type can be declared static
			static Xml() {
                  global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
    }
}
#pragma warning restore 1591
