/// <summary>
/// Seeded, repeatable random numbers (a 32-bit linear congruential generator): the same seed gives
/// the same sequence on every run and platform.
/// </summary>
public class RandomNumberGenerator
{
	private uint mState;

	public RandomNumberGenerator(int seed)
	{
		mState = (uint)seed;
	}

	private uint Next()
	{
		mState = unchecked(mState * 1664525u + 1013904223u);
		return mState;
	}

	/// <summary>
	/// An int in [min, maxExclusive).
	/// </summary>
	public int RandomIntFromRange(int min, int maxExclusive)
	{
		if (maxExclusive <= min) {
			return min;
		}
		// The high bits of an LCG are the most random.
		return min + (int)((ulong)(Next() >> 8) * (ulong)(maxExclusive - min) >> 24);
	}
}
