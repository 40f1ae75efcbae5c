/*
 * Wraps the connectivity plugin so that state reads and change callbacks work only where the
 * plugin is supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DravaLix.Mobile.Framework.Enums;
using DravaLix.Mobile.Framework.Services.Contracts;
using Plugin.Connectivity;

namespace DravaLix.Mobile.Services
{
	public class ConnectivityManager : IConnectivityManager
	{
		protected Action connectivityChanged;
		protected Action connectivityTypeChanged;

		/// <summary>
		/// Plugin events are wired once here; they call whichever callback is stored when they
		/// fire, so callbacks set later still run.
		/// </summary>
		public ConnectivityManager()
		{
			if (Enabled)
			{
				CrossConnectivity.Current.ConnectivityChanged += (sender, args) =>
				{
					connectivityChanged?.Invoke();
				};

				CrossConnectivity.Current.ConnectivityTypeChanged += (sender, args) =>
				{
					connectivityTypeChanged?.Invoke();
				};
			}
		}

		#region Public properties

		public bool Enabled => CrossConnectivity.IsSupported;

		public bool IsConnected
		{
			get
			{
				// On an unsupported platform IsConnected is false and the two list properties are
				// null rather than empty.
				if (!Enabled)
					return false;

				return CrossConnectivity.Current.IsConnected;
			}
		}

		public List<ulong> Bandwidths
		{
			get
			{
				if (!Enabled)
					return null;

				return CrossConnectivity.Current.Bandwidths.ToList();
			}
		}

		public List<ConnectionType> ConnectionTypes
		{
			get
			{
				if (!Enabled)
					return null;

				// Plugin connection types are cast to the app's ConnectionType by numeric value.
				return CrossConnectivity.Current.ConnectionTypes.Select(x => (ConnectionType)x).ToList();
			}
		}

		#endregion

		#region Actions

		public Action ConnectivityChanged
		{
			set
			{
				if (Enabled)
					connectivityChanged = value;
			}
		}

		public Action ConnectivityTypeChanged
		{
			set
			{
				if (Enabled)
					connectivityTypeChanged = value;
			}
		}

		#endregion

	}
}
