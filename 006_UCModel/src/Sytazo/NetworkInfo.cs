namespace UC.Model.Sytazo
{
	/// <summary>
	/// The network configuration of one NIC of a device.
	/// </summary>
	public sealed class NetworkInfo
	{
		public bool IsDhcpEnabled { get; set; }

		public string IpAddress { get; set; } = string.Empty;

		public string Mask { get; set; } = string.Empty;

		public string Gateway { get; set; } = string.Empty;
	}
}
