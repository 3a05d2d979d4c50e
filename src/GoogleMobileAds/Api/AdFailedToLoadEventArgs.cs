using System;

namespace GoogleMobileAds.Api {
	/// <summary>
	/// Holds the failure text for a banner that did not load.
	/// </summary>
	public class AdFailedToLoadEventArgs : EventArgs {
		public AdFailedToLoadEventArgs() {}

		// The message describing the reason for failure.
		public string Message { get; set; }
	}
}
