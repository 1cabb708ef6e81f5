/*
 * Immutable numbered point with float coordinates, set only through the constructor.
 */
namespace UC.Model.Sytazo
{
	public sealed class VideoFencePointInfo
	{
		public byte PointNo { get; }

		public float X { get; }

		public float Y { get; }

		public VideoFencePointInfo(byte pointNo, float x, float y)
		{
			this.PointNo = pointNo;
			this.X = x;
			this.Y = y;
		}
	}
}
