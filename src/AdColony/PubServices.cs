using UnityEngine;
using System;

namespace AdColony {
	/// Pub services notification type.
	[Flags]
	public enum PubServicesNotificationType : int {
		None = 0,
		/// <summary>
		/// Bit flags, so Toast and Modal can be combined; None is the empty set.
		/// </summary>
		Toast = 1 << 0,
		Modal = 1 << 1
	}

	/// Pub services push notification type.
	[Flags]
	public enum PubServicesPushNotificationType : int {
		None = 0,
		Badge = 1,
		Sound = 2,
		/// <summary>
		/// Alert has a bit of its own, so it can be told apart from Badge | Sound and combined with
		/// them.
		/// </summary>
		Alert = 4
	}

	/// Pub services status type.
	public enum PubServicesStatusType : int {
		Unknown = 0,
		Unavailable = 1,
		Connecting = 2,
		Available = 3,
		Invisible = 4,
		Maintenance = 5,
		Disabled = 6,
		Banned = 7
	}
}
