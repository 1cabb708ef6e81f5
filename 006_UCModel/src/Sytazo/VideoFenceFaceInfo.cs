/*
 * Immutable record of one face: its number, whether it is in the fence, a box in short integers,
 * and two float look-down coordinates.
 */
namespace UC.Model.Sytazo
{
	public sealed class VideoFenceFaceInfo
	{
		public byte FaceNo { get; }

		public bool InFence { get; }

		public short X { get; }

		public short Y { get; }

		public short Width { get; }

		public short Height { get; }

		public float LookDownX { get; }

		public float LookDownY { get; }

		/// <summary>
		/// Each argument is copied straight into its read-only property, with no range checks.
		/// </summary>
		public VideoFenceFaceInfo(byte faceNo, bool inFence, short x, short y, short width, short height, float lookDownX, float lookDownY)
		{
			this.FaceNo = faceNo;
			this.InFence = inFence;
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
			this.LookDownX = lookDownX;
			this.LookDownY = lookDownY;
		}
	}
}
