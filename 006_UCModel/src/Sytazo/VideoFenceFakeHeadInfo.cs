namespace UC.Model.Sytazo
{
	/// <summary>
	/// Immutable after construction. X, Y, Width and Height are short.
	/// </summary>
	public sealed class VideoFenceFakeHeadInfo
	{
		public byte HeadId { get; }

		public short X { get; }

		public short Y { get; }

		public short Width { get; }

		public short Height { get; }

		public VideoFenceFakeHeadInfo(byte headId, short x, short y, short width, short height)
		{
			this.HeadId = headId;
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
		}
	}
}
