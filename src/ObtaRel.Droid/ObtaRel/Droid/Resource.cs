/*
 * Holds a nested Style class that refreshes Android resource id values once, before its first use.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace ObtaRel.Droid
{
	public partial class Resource
	{
		public partial class Style
		{
			/// <summary>
			/// Runs once, before Style's first member access, so id values are updated before any
			/// are read.
			/// </summary>
			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private, so Style cannot be instantiated.
			/// </summary>
			private Style()
			{
			}
		}
	}
}
