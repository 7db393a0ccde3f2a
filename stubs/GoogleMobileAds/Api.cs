// Stand-in for the ad plug-in's missing API types: no ad is requested or served here.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}
}
