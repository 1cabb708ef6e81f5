/*
 * Immutable numbered point with short integer coordinates, set only through the constructor.
 */
namespace UC.Model.Sytazo
{
	public sealed class VideoFenceProjectionInfo
	{
		public byte PointNo { get; }

		public short X { get; }

		public short Y { get; }

		public VideoFenceProjectionInfo(byte pointNo, short x, short y)
		{
			this.PointNo = pointNo;
			this.X = x;
			this.Y = y;
		}
	}
}
