/*
 * Immutable pair of start and end angles, set once by the constructor.
 */
namespace UC.Model.Sytazo
{
	public sealed class AudioFenceAngleRange
	{
		public int StartAngle { get; }

		public int EndAngle { get; }

		public AudioFenceAngleRange(int startAngle, int endAngle)
		{
			this.StartAngle = startAngle;
			this.EndAngle = endAngle;
		}
	}
}
