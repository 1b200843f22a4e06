using Android.Graphics.Drawables;
using Android.Widget;

namespace Framework.Andro
{
	public static class ImageViewExtension
	{
		/// <summary>
		/// Sets an animation-list drawable as the background and starts it.
		/// </summary>
		public static void SetAnimatedBackgroundResource(this ImageView a_ImageView, int a_ResourceId)
		{
			a_ImageView.SetBackgroundResource(a_ResourceId);
			((AnimationDrawable)a_ImageView.Background).Start();
		}
	}
}
